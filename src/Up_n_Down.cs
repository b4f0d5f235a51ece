using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/Level/Up_n_Down")]
public class Up_n_Down : MonoBehaviour
{
	public float Speed = 1f;

	public float depth = 2f;

	private bool GoDown;

	private float posY;

	public string Tag = "Player";

	/// <summary>
	/// Speed is multiplied once here, so an Inspector value of 1 means 5 units per second.
	/// </summary>
	public virtual void Start()
	{
		posY = transform.position.y;
		Speed *= 5;
	}

	/// <summary>
	/// posY is rebased on entry only when the platform is not below it, so an entry while it rises
	/// back keeps its rest height.
	/// </summary>
	public virtual void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.tag == Tag && transform.position.y >= posY)
		{
			posY = transform.position.y;
		}
	}

	public virtual void Update()
	{
		if (GoDown)
		{
			if (transform.position.y > (posY - depth))
			{
				Vector3 pos = transform.position;
				pos.y -= Speed * Time.deltaTime;
				transform.position = pos;
			}
		}

		if (!GoDown)
		{
			if (transform.position.y < posY)
			{
				Vector3 pos = transform.position;
				pos.y += Speed * Time.deltaTime;
				transform.position = pos;
			}
		}
	}

	/// <summary>
	/// Parenting the player makes them ride the platform down, and exiting detaches them and lets
	/// it rise back to posY.
	/// </summary>
	public virtual void OnTriggerStay(Collider hit)
	{
		if (hit.gameObject.tag == Tag)
		{
			GoDown = true;
			hit.transform.parent = gameObject.transform;
		}
	}

	public virtual void OnTriggerExit(Collider hit)
	{
		if (hit.gameObject.tag == Tag)
		{
			GoDown = false;
			hit.transform.parent = null;
		}
	}
}
