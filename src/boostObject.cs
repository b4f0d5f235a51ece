/*
 * When the player touches it with shop.Booster1 set, disables the character's
 * PlatformerController, spawns FX and carries the character up to y = 2 and along x at 75 units
 * per second until x reaches -466, then restores control and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class boostObject : MonoBehaviour
{
	public bool StartBoost;

	public GameObject Character;

	public GameObject FX;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (StartBoost)
		{
			if (transform.position.y < 2)
			{
				Vector3 pos = transform.position;
				pos.y += Time.deltaTime;
				transform.position = pos;
			}
		}

		if (StartBoost)
		{
			// z is -3 during the carry and set back to 0 before control returns.
			if (transform.position.x < -466)
			{
				Vector3 pos = transform.position;
				pos.z = -3;
				pos.x += Time.deltaTime * 75;
				transform.position = pos;
			}
			else
			{
				Vector3 pos = transform.position;
				pos.z = 0;
				transform.position = pos;
				((PlatformerController)Character.GetComponent(typeof(PlatformerController))).enabled = true;
				UnityEngine.Object.Destroy(gameObject, 0);
			}
		}

		if (StartBoost)
		{
			// This runs after the move, so the character snaps to the new position, and it still
			// runs in the frame the booster is destroyed.
			Character.transform.position = transform.position;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if ((other.gameObject.tag == "Player") && (shop.Booster1))
		{
			// StartBoost keeps a second contact from spawning FX again.
			if (!StartBoost)
			{
				((PlatformerController)Character.GetComponent(typeof(PlatformerController))).enabled = false;
				StartBoost = true;
				UnityEngine.Object.Instantiate(FX, (Character.transform.position), (Quaternion.Euler(0, 0, 0)));
			}
		}
	}
}
