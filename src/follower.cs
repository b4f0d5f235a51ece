/*
 * Trails the object named Character by offset with SmoothDamp, the same motion HeartsDisplay uses
 * but without its health check.
 */
using System;
using UnityEngine;

[Serializable]
public class follower : MonoBehaviour
{
	private Vector3 newPos;

	private Vector3 destination;

	public float dampTime = 2;

	public Vector3 offset;

	private Vector3 velocity = Vector3.zero;

	private GameObject Char;

	public virtual void Start()
	{
		Char = GameObject.Find("Character");
	}

	public virtual void Update()
	{
		destination = Char.transform.position + offset;
		// Smooth time is dampTime*deltaTime, e.g. 2 at 60 fps gives about 0.033 s, so the lag
		// stays short.
		newPos = Vector3.SmoothDamp(transform.position, destination, ref velocity, (dampTime * Time.deltaTime));
		transform.position = newPos;
	}
}
