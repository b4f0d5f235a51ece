/*
 * One heart icon that trails the character with smoothing and is shown only while the character's
 * Health.health is at least heartID.
 */
using System;
using UnityEngine;

[Serializable]
public class HeartsDisplay : MonoBehaviour
{
	private Vector3 newPos;

	private Vector3 destination;

	public int heartID = 3;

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
		// The smoothing time is dampTime times deltaTime, so it shrinks as the frame rate rises.
		newPos = Vector3.SmoothDamp(transform.position, destination, ref velocity, (dampTime * Time.deltaTime));
		transform.position = newPos;

		// With heartID 3, health 2 hides this icon and health 3 or more shows it.
		if (((Health)Char.GetComponent(typeof(Health))).health >= heartID)
		{
			renderer.enabled = true;
		}
		else
		{
			renderer.enabled = false;
		}
	}
}
