/*
 * Sets texture tiling once at start from the object's scale divided by ScaleCoeff, so stretched
 * objects keep their texture density.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/FX/TextureRescale")]
public class TextureRescale : MonoBehaviour
{
	public bool RescaleY = true;

	public bool RescaleX = true;

	public float ScaleCoeff = 1f;

	private float CurrentScaleX;

	private float CurrentScaleY;

	public virtual void Start()
	{
		if (RescaleX)
		{
			// E.g. a scale of 4 with ScaleCoeff 2 tiles twice; an axis that is turned off tiles
			// once.
			CurrentScaleX = transform.localScale.x / ScaleCoeff;
		}
		else
		{
			CurrentScaleX = 1;
		}

		if (RescaleY)
		{
			CurrentScaleY = transform.localScale.y / ScaleCoeff;
		}
		else
		{
			CurrentScaleY = 1;
		}

		renderer.material.mainTextureScale = new Vector2(CurrentScaleX, CurrentScaleY);
	}
}
