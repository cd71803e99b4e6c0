// Stand-in for the third-person orbit camera (ThirdPersonOrbitCamBasic): stays behind the player
// and looks at it.
using UnityEngine;

public class ThirdPersonOrbitCamBasic : MonoBehaviour
{
    public Transform player;

    void LateUpdate()
    {
        if (player == null) return;
        transform.position = player.position + player.rotation * new Vector3(0, 2.5f, -4);
        transform.LookAt(player.position + Vector3.up);
    }
}
