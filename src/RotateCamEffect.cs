/*
 * Each physics step, turns toward the target and moves sideways along local x, circling the
 * target; without a target it does nothing.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RotateCamEffect : MonoBehaviour
{
    public Transform target;
    public float speed;



    private void FixedUpdate()
    {
        if(target == null){
            return;
        }
       transform.LookAt(target);
       transform.Translate(speed*Time.deltaTime,0,0);
    }
}
