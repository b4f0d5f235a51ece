/*
 * Runs a timed switch that opens up to ten target objects and later closes them. Staying in the
 * trigger plays the switch animation and then each target's "open" clip in turn, pauseTime apart.
 * Once the first target's clip has run its full length, timerStart is set. After the player has
 * left the trigger, Update starts Action. Action winds the switch animation back over timer
 * seconds with a sound, plays every "open" clip in reverse, and clears switched so the switch can
 * fire again. OnDrawGizmos draws lines to the targets in the editor.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class switch_timed : MonoBehaviour
{
	/// <summary>
	/// Must be assigned, because the open and close sequences and the gizmo lines use it without a
	/// null check, and its clip length sets every wait. Targets 2 to 10 are optional and are
	/// skipped when null.
	/// </summary>
	public GameObject targetObject;
	public GameObject targetObject2;
	public GameObject targetObject3;
	public GameObject targetObject4;
	public GameObject targetObject5;
	public GameObject targetObject6;
	public GameObject targetObject7;
	public GameObject targetObject8;
	public GameObject targetObject9;
	public GameObject targetObject10;

	public AudioClip Sound_fx;
	public GameObject switchObject;
	private bool switched;
	private bool inUse   ; 
	private bool timerStart ; 

	/// <summary>
	/// Seconds the targets stay open once Action starts, before they close. It is also the running
	/// time of the rewound switch animation.
	/// </summary>
	public float timer;
	/// <summary>
	/// Set true by OnTriggerExit and false on every OnTriggerStay, so Action only starts while
	/// nothing is in the trigger.
	/// </summary>
	public bool leftTrigger;
	public float pauseTime;

	public switch_timed()
	{
		timer = 5;
		pauseTime =0.2f;
	}

	public virtual void Start ()
	{
		switched = false;
		inUse = false;
	}

	public virtual void Update ()
	{
		// Action clears timerStart first, so this starts Action only once per opening even though
		// Update runs every frame.
		if (timerStart &&  leftTrigger)
			StartCoroutine(Action());
	}

	/// <summary>
	/// Runs as a coroutine on each physics step that something stays in the trigger. The switched
	/// flag stops a second sequence from starting until Action resets it.
	/// </summary>
	public virtual IEnumerator OnTriggerStay ()
	{
		leftTrigger = false;
		if (!switched)
		{
			inUse = true;
			switched = true;
			{
				switchObject.animation["switch_timed_animation"].speed = 1;
				switchObject.animation["switch_timed_animation"].time = 0;
				switchObject.animation.Play("switch_timed_animation");
				targetObject.animation["open"].speed = 1;
				targetObject.animation["open"].time = 0;
				targetObject.animation.Play("open");
				// Each further target waits pauseTime before opening. With the default 0.2 s and
				// all ten targets assigned, the last one starts 1.8 s after the first.
				if (targetObject2!=null)
				{
					yield return new WaitForSeconds(pauseTime);
					targetObject2.animation["open"].speed = 1;
					targetObject2.animation["open"].time = 0;
					targetObject2.animation.Play("open");
				}
				if (targetObject3!=null)
				{
					yield return new WaitForSeconds(pauseTime);
					targetObject3.animation["open"].speed = 1;
					targetObject3.animation["open"].time = 0;
					targetObject3.animation.Play("open");
				}
				if (targetObject4!=null)
				{
					yield return new WaitForSeconds(pauseTime);
					targetObject4.animation["open"].speed = 1;
					targetObject4.animation["open"].time = 0;
					targetObject4.animation.Play("open");
				}
				if (targetObject5!=null)
				{
					yield return new WaitForSeconds(pauseTime);
					targetObject5.animation["open"].speed = 1;
					targetObject5.animation["open"].time = 0;
					targetObject5.animation.Play("open");
				}
				if (targetObject6!=null)
				{
					yield return new WaitForSeconds(pauseTime);
					targetObject6.animation["open"].speed = 1;
					targetObject6.animation["open"].time = 0;
					targetObject6.animation.Play("open");
				}
				if (targetObject7!=null)
				{
					yield return new WaitForSeconds(pauseTime);
					targetObject7.animation["open"].speed = 1;
					targetObject7.animation["open"].time = 0;
					targetObject7.animation.Play("open");
				}
				if (targetObject8!=null)
				{
					yield return new WaitForSeconds(pauseTime);
					targetObject8.animation["open"].speed = 1;
					targetObject8.animation["open"].time = 0;
					targetObject8.animation.Play("open");
				}
				if (targetObject9!=null)
				{
					yield return new WaitForSeconds(pauseTime);
					targetObject9.animation["open"].speed = 1;
					targetObject9.animation["open"].time = 0;
					targetObject9.animation.Play("open");
				}
				if (targetObject10!=null)
				{
					yield return new WaitForSeconds(pauseTime);
					targetObject10.animation["open"].speed = 1;
					targetObject10.animation["open"].time = 0;
					targetObject10.animation.Play("open");
				}

				// The sound plays at 60% of the first target's clip length and timerStart follows
				// at 100%. With a 1 s clip, the sound comes 0.6 s after the last target starts and
				// the flag is set at 1.0 s.
				yield return new WaitForSeconds(targetObject.animation["open"].length*0.6f);
				AudioSource.PlayClipAtPoint(Sound_fx,transform.position,levelAttributes.VolSound);
				yield return new WaitForSeconds(targetObject.animation["open"].length*0.4f);
				timerStart = true;
			}
		}
	}

	public virtual void OnTriggerExit ()
	{
		leftTrigger = true;
	}

	/// <summary>
	/// Needs an AudioSource on this object, whose clip plays at levelAttributes.VolSound during the
	/// countdown.
	/// </summary>
	public virtual IEnumerator Action () 
	{
		audio.volume = levelAttributes.VolSound;
		audio.Play();
		timerStart = false;
		// Dividing the clip length by timer makes the reversed playback last exactly timer
		// seconds. A 2 s clip with timer 5 gives speed -0.4, running from 2 s back to 0 in 5 s.
		float stretchSpeed = switchObject.animation["switch_timed_animation"].length / timer;
		switchObject.animation["switch_timed_animation"].speed = -stretchSpeed;
		switchObject.animation["switch_timed_animation"].time = switchObject.animation["switch_timed_animation"].length;
		switchObject.animation.Play("switch_timed_animation");
		yield return new WaitForSeconds(timer);
		audio.Stop();

		AudioSource.PlayClipAtPoint(Sound_fx,transform.position,levelAttributes.VolSound);
		targetObject.animation["open"].speed = -1;
		// Starting at the clip's end with speed -1 plays the opening backwards. Every later target
		// also starts from the first target's clip length.
		targetObject.animation["open"].time = targetObject.animation["open"].length;
		targetObject.animation.Play("open");
		if (targetObject2!=null)
		{
			yield return new WaitForSeconds(pauseTime);
			targetObject2.animation["open"].speed = -1;
			targetObject2.animation["open"].time = targetObject.animation["open"].length;
			targetObject2.animation.Play("open");
		}
		if (targetObject3!=null)
		{
			yield return new WaitForSeconds(pauseTime);
			targetObject3.animation["open"].speed = -1;
			targetObject3.animation["open"].time = targetObject.animation["open"].length;
			targetObject3.animation.Play("open");
		}
		if (targetObject4!=null)
		{
			yield return new WaitForSeconds(pauseTime);
			targetObject4.animation["open"].speed = -1;
			targetObject4.animation["open"].time = targetObject.animation["open"].length;
			targetObject4.animation.Play("open");
		}
		if (targetObject5!=null)
		{
			yield return new WaitForSeconds(pauseTime);
			targetObject5.animation["open"].speed = -1;
			targetObject5.animation["open"].time = targetObject.animation["open"].length;
			targetObject5.animation.Play("open");
		}
		if (targetObject6!=null)
		{
			yield return new WaitForSeconds(pauseTime);
			targetObject6.animation["open"].speed = -1;
			targetObject6.animation["open"].time = targetObject.animation["open"].length;
			targetObject6.animation.Play("open");
		}
		if (targetObject7!=null)
		{
			yield return new WaitForSeconds(pauseTime);
			targetObject7.animation["open"].speed = -1;
			targetObject7.animation["open"].time = targetObject.animation["open"].length;
			targetObject7.animation.Play("open");
		}
		if (targetObject8!=null)
		{
			yield return new WaitForSeconds(pauseTime);
			targetObject8.animation["open"].speed = -1;
			targetObject8.animation["open"].time = targetObject.animation["open"].length;
			targetObject8.animation.Play("open");
		}
		if (targetObject9!=null)
		{
			yield return new WaitForSeconds(pauseTime);
			targetObject9.animation["open"].speed = -1;
			targetObject9.animation["open"].time = targetObject.animation["open"].length;
			targetObject9.animation.Play("open");
		}
		if (targetObject10!=null)
		{
			yield return new WaitForSeconds(pauseTime);
			targetObject10.animation["open"].speed = -1;
			targetObject10.animation["open"].time = targetObject.animation["open"].length;
			targetObject10.animation.Play("open");
		}
		// Waiting one full clip after the last close starts lets the targets finish before
		// switched is cleared and the switch can be used again.
		yield return new WaitForSeconds(targetObject.animation["open"].length);
		inUse = false;
		switched = false;
	}

	public virtual void OnDrawGizmos ()
	{
		// Draws yellow lines in the Scene view joining the switch to each assigned target.
		Gizmos.color = new Color(1, 1, 0, 1);
		Gizmos.DrawLine(transform.position,targetObject.transform.position);
		if (targetObject2!=null)
			Gizmos.DrawLine(transform.position,targetObject2.transform.position);
		if (targetObject3!=null)
			Gizmos.DrawLine(transform.position,targetObject3.transform.position);
		if (targetObject4!=null)
			Gizmos.DrawLine(transform.position,targetObject4.transform.position);
		if (targetObject5!=null)
			Gizmos.DrawLine(transform.position,targetObject5.transform.position);
		if (targetObject6!=null)
			Gizmos.DrawLine(transform.position,targetObject6.transform.position);
		if (targetObject7!=null)
			Gizmos.DrawLine(transform.position,targetObject7.transform.position);
		if (targetObject8!=null)
			Gizmos.DrawLine(transform.position,targetObject8.transform.position);
		if (targetObject9!=null)
			Gizmos.DrawLine(transform.position,targetObject9.transform.position);
		if (targetObject10!=null)
			Gizmos.DrawLine(transform.position,targetObject10.transform.position);
	}

}
