/*
 * While the player's object stays inside, sets the LightIntensity targets to this area's
 * brightness and color and restores the recorded defaults on exit; in the editor it draws a tinted
 * cube for the area.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/FX/LightIntensityArea")]
public class LightIntensityArea : MonoBehaviour
{
	public float AreaBrightness;

	public Color NewColor = new Color(1, 1, 1, 1);

	public virtual void Start()
	{
	}

	public virtual void OnTriggerStay(Collider hit)
	{
		if (hit.gameObject == Player.@object)
		{
			LightIntensity.IntensityTarget = AreaBrightness;
			LightIntensity.ColorTarget = NewColor;
		}
	}

	public virtual void OnTriggerExit(Collider hit)
	{
		if (hit.gameObject == Player.@object)
		{
			LightIntensity.IntensityTarget = LightIntensity.IntensityDefault;
			LightIntensity.ColorTarget = LightIntensity.ColorDefault;
		}
	}

	public virtual void OnDrawGizmos()
	{
		if (AreaBrightness > 1)
		{
			// Areas brighter than 1 use the full color with alpha from the excess, e.g. 1.5 gives
			// 0.4.
			Gizmos.color = new Color(NewColor.r, NewColor.g, NewColor.b, (Mathf.Abs(1 - AreaBrightness) * 0.8f));
		}
		else
		{
			// Dimmer areas darken the color to 20% and grow more opaque as brightness falls, e.g.
			// 0.25 gives alpha 0.6.
			Gizmos.color = new Color((NewColor.r * 0.2f), (NewColor.g * 0.2f), (NewColor.b * 0.2f), ((1 - AreaBrightness) * 0.8f));
		}

		// The cube is sized by local scale, not by the collider's bounds.
		Gizmos.DrawCube(transform.position, new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z));
	}
}
