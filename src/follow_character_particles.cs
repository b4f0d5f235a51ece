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
		if (LifeTime > 0)
		{
			UnityEngine.Object.Destroy(gameObject, LifeTime);
		}
	}

	/// <summary>
	/// The character position and offsets are applied first, and ZeroPos then overrides z after the
	/// offset.
	/// </summary>
	public virtual void Update()
	{
		gameObject.transform.position = character.transform.position;
		var x = gameObject.transform.position.x + xoffset;
		var tempVec3 = gameObject.transform.position;
		tempVec3.x = x;
		gameObject.transform.position = tempVec3;
		var y = gameObject.transform.position.y + yoffset;
		tempVec3 = gameObject.transform.position;
		tempVec3.y = y;
		gameObject.transform.position = tempVec3;
		var z = gameObject.transform.position.z + zoffset;
		tempVec3 = gameObject.transform.position;
		tempVec3.z = z;
		gameObject.transform.position = tempVec3;
		if (ZeroPos)
		{
			z = 0;
			tempVec3 = gameObject.transform.position;
			tempVec3.z = z;
			gameObject.transform.position = tempVec3;
		}

		// Slerp at deltaTime*5 lets the rotation lag slightly behind the character.
		if (Rotate)
		{
			objectRotation = Quaternion.Slerp(gameObject.transform.rotation, character.transform.rotation, Time.deltaTime * 5);
			gameObject.transform.rotation = objectRotation;
		}
	}
}
