/*
 * Every LateUpdate, forces the local z rotation to 90 degrees and keeps x and y.
 */
using UnityEngine;

public class SplineStraighter : MonoBehaviour
{
    void LateUpdate ()
    {
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 90.0f);
    }
}
