using UnityEngine;

/// <summary>
/// Arrow that points at the current spot every frame.
/// </summary>
public class DirectionArrow : MonoBehaviour
{
    public static DirectionArrow arrow;
    public Transform target;

    void Awake()
    {
        arrow = this;
    }

    void Update()
    {
        if (target != null)
        {
            transform.LookAt(target);
        }
    }
}
