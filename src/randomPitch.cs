/*
 * Picks a new random audio pitch between Low and High every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class randomPitch : MonoBehaviour
{
	public float Low;

	public float High;

	public virtual void Update()
	{
		audio.pitch = UnityEngine.Random.Range(Low, High);
	}
}
