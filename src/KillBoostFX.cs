/*
 * Plays the background's appear clip at start, asks for its disappear clip within 30 units before
 * x reaches Distance, and destroys the object past Distance.
 */
using System;
using UnityEngine;

[Serializable]
public class KillBoostFX : MonoBehaviour
{
	public int Distance = -466;

	public GameObject ScaleBg;

	public virtual void Start()
	{
		ScaleBg.animation.Play("boost_appear");
	}

	public virtual void Update()
	{
		// With the default -466 this fires once x exceeds -496.
		if (transform.position.x > (Distance - 30))
		{
			ScaleBg.animation.Play("boost_dissappear");
		}

		if (transform.position.x > Distance)
		{
			UnityEngine.Object.Destroy(gameObject, 0);
		}
	}
}
