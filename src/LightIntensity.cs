/*
 * Eases one light toward shared static target intensity and color; Awake records the light's
 * starting values as both default and target, and trigger areas change the targets.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/FX/LightIntensity")]
public class LightIntensity : MonoBehaviour
{
	[NonSerialized]
	public static float IntensityDefault;

	[NonSerialized]
	public static float IntensityTarget;

	[NonSerialized]
	public static Color ColorDefault;

	[NonSerialized]
	public static Color ColorTarget;

	[NonSerialized]
	private static Light _TargetLight;

	/// <summary>
	/// The fields are static, so the last instance to run Awake sets the defaults and the target
	/// light for all.
	/// </summary>
	private static void InitLightIntensity(Light light)
	{
		IntensityDefault = light.intensity;
		IntensityTarget = light.intensity;
		ColorDefault = light.color;
		ColorTarget = light.color;
		_TargetLight = light;
	}

	public virtual void Awake()
	{
		InitLightIntensity(light);
	}

	public virtual void Update()
	{
		// Lerping from the current value by deltaTime/2 closes a small share of the gap each
		// frame, so the light slows as it nears the target.
		light.intensity = Mathf.Lerp(light.intensity, IntensityTarget, Time.deltaTime / 2);
		light.color = Color.Lerp(light.color, ColorTarget, Time.deltaTime / 2);
	}
}
