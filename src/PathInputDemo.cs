/*
 * Lets the arrow keys scrub a paused splineMove tween forward and back. It sets the animator's
 * Speed while scrubbing and turns the model around while rewinding.
 */
using UnityEngine;
using DG.Tweening;

public class PathInputDemo : MonoBehaviour 
{
	public float progress = 0;
	
	private SWS.splineMove move;
	private Animator animator;
	public float speedMultiplier = 10;
	
	
	void Start ()
	{
		animator = GetComponent<Animator>();
		move = this.GetComponent<SWS.splineMove>();
		move.StartMove();
		move.Pause();
		
		progress = 0;
	}
	
	void Update () 
	{
		// With the default speedMultiplier of 10, the modifier is 0.1. Each frame progress then
		// changes by deltaTime*10*0.1 = deltaTime, so a held key scrubs at real-time speed.
		float modifier = speedMultiplier / 100;
		
		float duration = move.tween.Duration();
		
		//Fast-forward/Rewind
		if (Input.GetKey("right"))
		{
			progress += (Time.deltaTime * 10) * modifier;
			// Clamping to 0..duration keeps fullPosition inside the tween.
			progress = Mathf.Clamp(progress, 0, duration);
			move.tween.fullPosition = progress;
		}
		if (Input.GetKey("left"))
		{
			progress -= (Time.deltaTime * 10) * modifier;
			progress = Mathf.Clamp(progress, 0, duration);
			move.tween.fullPosition = progress;
		}
		
		//Update Animator only if not in Pause or Moving
		if ((Input.GetKey("right") || Input.GetKey("left")) && progress != 0 && progress != duration)
			animator.SetFloat("Speed", move.speed);
		else
			animator.SetFloat("Speed", 0);
	}
	
	void LateUpdate()
	{
		//costume adaption
		if (Input.GetKey("left"))
		{
			//Rotate 180° on Y axis
			Vector3 angles = transform.localEulerAngles;
			angles.y += 180;
			transform.localEulerAngles = angles;
		}
	}
}
