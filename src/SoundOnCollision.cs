/*
 * Plays the attached audio at a random pitch near 1 whenever something enters the trigger.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource), typeof(SphereCollider), typeof(Rigidbody))]
public class SoundOnCollision : MonoBehaviour
{
	public float baseFootAudioVolume = 1f;

	public float soundEffectPitchRandomness = 0.05f;

	public virtual void OnTriggerEnter(Collider other)
	{
		// The default 0.05 gives a pitch between 0.95 and 1.05.
		audio.pitch = UnityEngine.Random.Range(1f - soundEffectPitchRandomness, 1f + soundEffectPitchRandomness);
		audio.Play();
	}

	/// <summary>
	/// Reset runs when the component is added or reset in the editor and sets up a kinematic
	/// trigger.
	/// </summary>
	public virtual void Reset()
	{
		rigidbody.isKinematic = true;
		collider.isTrigger = true;
	}
}
