/*
 * Breaks once when a PlatformerController enters without dblJumped and then, while still inside,
 * has dblJumped set; it plays AnimationName and spawns SoundFx.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/Level/Obstacle_Destructable")]
public class Obstacle_destructable : MonoBehaviour
{
	public string AnimationName;

	private Component Controller;

	/// <summary>
	/// CorrectEnter arms the break; Freeze stays true after the first break, so later entries never
	/// arm it again.
	/// </summary>
	private bool CorrectEnter;

	private bool Freeze;

	public GameObject SoundFx;

	public virtual void OnTriggerEnter(Collider hit)
	{
		Controller = (PlatformerController)hit.gameObject.GetComponent(typeof(PlatformerController));
		// Entering after a double jump has already started does not arm the obstacle.
		if ((Controller != null) && (!((PlatformerController)hit.gameObject.GetComponent(typeof(PlatformerController))).dblJumped))
		{
			if (!Freeze)
			{
				CorrectEnter = true;
			}
		}
	}

	public virtual void OnTriggerStay(Collider hit)
	{
		Controller = (PlatformerController)hit.gameObject.GetComponent(typeof(PlatformerController));
		if ((Controller != null) && (((PlatformerController)hit.gameObject.GetComponent(typeof(PlatformerController))).dblJumped))
		{
			// Clearing CorrectEnter here keeps the animation and sound from repeating on later
			// stay calls.
			if (CorrectEnter)
			{
				animation.Play(AnimationName);
				CorrectEnter = false;
				Freeze = true;
				UnityEngine.Object.Instantiate(SoundFx, (transform.position), (Quaternion.Euler(0, 0, 0)));
			}
		}
	}
}
