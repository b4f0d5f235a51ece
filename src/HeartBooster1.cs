/*
 * Destroys this object once the character passes x = -600 while shop.Booster1 is off.
 */
using System;
using UnityEngine;

[Serializable]
public class HeartBooster1 : MonoBehaviour
{
	public GameObject Character;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Character.transform.position.x > -600)
		{
			if (!shop.Booster1)
			{
				UnityEngine.Object.Destroy(gameObject, 0);
			}
		}
	}
}
