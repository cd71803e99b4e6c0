/*
 * Drives a splineMove path as a series of stops. The move starts and is paused at once. While its
 * tween is paused, a box shows infoText and the Up arrow resumes it.
 */
using UnityEngine;
using SWS;
using DG.Tweening;

public class CameraInputDemo : MonoBehaviour 
{
	private splineMove myMove;
	public string infoText = "Welcome to this customized input example";
	
	
	void Start()
	{
		myMove = gameObject.GetComponent<splineMove>();
		// Starting and then pausing creates the tween, so Update and OnGUI can check it before the
		// object has moved.
		myMove.StartMove();
		myMove.Pause();
	}
	
	void Update()
	{
		//Check for Up-Key between pausing intervals
		if (myMove.tween == null || myMove.tween.IsPlaying())
			return;
			
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			//resume move
			myMove.Resume();
		}
	}
	
	void OnGUI()
	{
		//Show some Info between pausing intervals
		if (myMove.tween != null && myMove.tween.IsPlaying())
				return;
		
		GUI.Box(new Rect(Screen.width - 150, Screen.height/2, 150, 100), string.Empty);
		
		Rect textRect = new Rect(Screen.width - 130, Screen.height/2 + 10, 110, 90);
		GUI.Label(textRect, infoText);
	}
	
	
	public void ShowInformation(string text)
	{
		infoText = text;
	}
}
