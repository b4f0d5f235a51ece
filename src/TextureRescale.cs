using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/FX/TextureRescale")]
public class TextureRescale : MonoBehaviour
{
	public bool RescaleY = true;

	public bool RescaleX = true;

	public float ScaleCoeff = 1f;

	private float CurentScaleX;

	private float CurentScaleY;

	/// <summary>
	/// Scaling the tiling with the object keeps texel size constant. A localScale.x of 6 with
	/// ScaleCoeff 2 gives 3 repeats.
	/// </summary>
	public virtual void Start()
	{
		if (RescaleX)
		{
			CurentScaleX = transform.localScale.x / ScaleCoeff;
		}
		else
		{
			CurentScaleX = 1;
		}

		if (RescaleY)
		{
			CurentScaleY = transform.localScale.y / ScaleCoeff;
		}
		else
		{
			CurentScaleY = 1;
		}

		renderer.material.mainTextureScale = new Vector2(CurentScaleX, CurentScaleY);
	}
}
