using System;
using UnityEngine;

/// <summary>
/// Plain settings holder serialized inline in the inspector, with no logic of its own.
/// </summary>
[Serializable]
public class CameraSmoothFollowSettings
{
	public float distance = 10.0f;							
	public float height = 5.0f;								
	public float viewHeightRatio = .5f;

	[Space(5)]
	public float heightDamping = 2.0f;						// Height dampening power
	public float rotationDamping = 3.0f;					// Rotation damping power

	[Space(5)]
	public bool followVelocity = true;						// Enabled or disable velocity following
	public float velocityDamping = 5.0f;					// velocity damping power
}
