/*
 * Copies levelAttributes.VolSound into the attached audio source's volume every frame.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/FX/AdjustVolume")]
public class AjustVolume : MonoBehaviour
{
	public virtual void Update()
	{
		audio.volume = levelAttributes.VolSound;
	}
}
