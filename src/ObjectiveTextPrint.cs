/*
 * Types the objective for the current Global.Level into a UI Text, one character at a time. Typing
 * runs only when the Text holds the marker "O" on enable. On disable the full objective is written
 * back, so later enables show it whole without replaying.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ObjectiveTextPrint : MonoBehaviour 
{
	private Text text1;

	string[] ObjectiveDialogues = new string[]
	{
		"Provide Fuel Services In City.",
		"A Flight Needs Refill. Provide Refueling Service.\nHint: Flight Location is Shown In Map.",
		"A Navy Ship in Sea Needs Two Fuel Barrels. Fuel Barrel are Lying in Navy Headquarter. Provide Your Services.\nHint: Barrels Location is Shown In Map.",
		"City Goes Under Petrolium Strike. You Are to Porvide Refueling Services To People.",
		"An Air Force Fighter Jet Needs Refuel. Provide Your Service So That He Can Return to His Mission As Quickly As Possible.",
		"Each Navy Ship In Sea Around City Needs A Fuel Barrel Collection. Provide Your Service.\nHint: Barrels Location is Shown In Map.",
		"Provide Refueling Services In City.",
		"Two Planes Need Refueling. Refuel Both Planes One By One.\nHint: Use Map To Track There Locations.",
		"Pick Barrels From Navy HeadQuarter And  Provide One Collection Of Fuel Barrels On Each Ship In Sea Around Sea. \nHint: Barrels Location is Shown In Map.",
		"Provide Refueling Services In City.",
		"Level 11 Objective.",
		"Plane engines have stopped workin",
		"Level Objectives\n1: Take Off.\n2: Pass Through The Rings.\n 3: Landing.",
		"Level Objectives\n1: Take Off.\n2: Stunt.\n3: Landing.",
		"Level Objectives\n1: Take Off.\n2: Hijack.\n3: Landing.",
		"Level Objectives\n1: Take Off.\n2: Engine Failure.\n3: Eject.",
		"Level Objectives\n1: Control Plane.\n2: Weather Situation.\n3: Safe Landing."
	};


	void Start () 
	{
	
	}

	private void OnEnable() 
	{
		text1 = GetComponent<Text>();
		// "O" marks a Text that has not been typed yet. Any other content is left as it is.
		if(text1.text.Equals("O"))
		{
			text1.text = string.Empty;
			GetString(Global.Level);
		}
	}


	public void GetString(int strIndex) 
	{
		// Levels count from 1, so level 1 reads the first entry. Any level outside 1 to 17 indexes
		// past the array and throws.
		StartCoroutine(PrintText(ObjectiveDialogues[strIndex - 1], text1));
	}

	IEnumerator PrintText(string str, Text text1)
	{
		for(var i=0; i < str.Length; i++) 
		{
			// A zero-second wait still suspends until a later frame, so about one character
			// appears per frame.
			yield return new WaitForSeconds(0.0f);
			text1.text += str[i];
		}
	}


	private void OnDisable() 
	{
		text1.text = string.Empty;
		// Leaving the whole objective here also makes the "O" check in OnEnable fail on the next
		// enable.
		text1.text = ObjectiveDialogues[Global.Level - 1];
	}
}
