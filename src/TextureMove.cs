/*
 * Scrolls the main texture offset linearly with elapsed time at the two set speeds.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/FX/TextureMove")]
public class TextureMove : MonoBehaviour
{
	public float SpeedVertical = 1;

	public float SpeedHorizontal;

	public virtual void Update()
	{
		// The defaults scroll only vertically, one texture unit per second.
		float TextureOffsetHor = Time.time * SpeedHorizontal;
		float TextureOffsetVer = Time.time * SpeedVertical;
		renderer.material.mainTextureOffset = new Vector2(TextureOffsetHor, TextureOffsetVer);
	}
}
