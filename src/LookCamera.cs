/*
 * Turns this object to face the main camera on every physics step.
 */
using UnityEngine;

public class LookCamera : MonoBehaviour
{
    Transform mainCam;
    void Start()
    {
        mainCam = Camera.main.transform;
    }

    private void FixedUpdate() {
        transform.LookAt(mainCam);
    }
}
