/*
 * Makes the texture tiling wobble over time around half the object's scale on each axis.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/FX/LiquidFX")]
public class Liquid_fx : MonoBehaviour
{
	public float speed = 1f;

	public virtual void Start()
	{
		// Start divides speed by 10 once, so the default 1 gives a swing of plus or minus 10%.
		speed /= 10;
	}

	public virtual void Update()
	{
		float Xvalue = transform.localScale.x / 2;
		float Yvalue = transform.localScale.y / 2;
		// Cosine and sine of time/3 repeat every 6π seconds and keep X and Y out of phase.
		float textureScaleX = (Mathf.Cos(Time.time / 3) * speed + 1) * Xvalue;
		float textureScaleY = (Mathf.Sin(Time.time / 3) * speed + 1) * Yvalue;
		renderer.material.mainTextureScale = new Vector2(textureScaleX, textureScaleY);
	}
}
