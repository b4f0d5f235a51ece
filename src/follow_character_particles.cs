/*
 * Pins this object to a named character's position plus offsets each frame, optionally with z set
 * to 0 and rotation eased toward the character's, and destroys it after a positive LifeTime.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/FX/FollowCharacterParticles")]
public class follow_character_particles : MonoBehaviour
{
	public float xoffset;

	public float yoffset;

	public float zoffset;

	public float LifeTime;

	private GameObject character;

	public string CharacterName = "Character";

	public bool ZeroPos;

	public bool Rotate;

	private Quaternion objectRotation;

	public virtual void Start()
	{
		character = GameObject.Find(CharacterName);
		// A LifeTime of 0 or less keeps the object alive.
		if (LifeTime > 0)
		{
			UnityEngine.Object.Destroy(gameObject, LifeTime);
		}
	}

	public virtual void Update()
	{
		Vector3 pos = character.transform.position;
		pos.x += xoffset;
		pos.y += yoffset;
		pos.z += zoffset;
		if (ZeroPos)
		{
			pos.z = 0;
		}
		gameObject.transform.position = pos;

		if (Rotate)
		{
			// A factor of deltaTime*5 closes about five times deltaTime of the remaining angle
			// each frame.
			objectRotation = Quaternion.Slerp(gameObject.transform.rotation, character.transform.rotation, Time.deltaTime * 5);
			gameObject.transform.rotation = objectRotation;
		}
	}
}
