using UnityEngine;

/// <summary>
/// Classroom camera: while enabled it holds the camera at Position, looking at Target.
/// </summary>
public class ClassCameraController : MonoBehaviour
{
    public Transform Target;
    public Transform Position;

    void LateUpdate()
    {
        transform.position = Position.position;
        transform.LookAt(Target);
    }
}
