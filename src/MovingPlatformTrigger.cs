/*
 * Sets launched on the linked platform's movingPlatform component when an object tagged Player
 * enters this trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class MovingPlatformTrigger : MonoBehaviour
{
	public GameObject Platform;

	public virtual void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.tag == "Player")
		{
			((movingPlatform)Platform.GetComponent(typeof(movingPlatform))).launched = true;
		}
	}
}
