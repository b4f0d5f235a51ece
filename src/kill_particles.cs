/*
 * Destroys its object LifeTime seconds after start; at 0 it is removed at the end of that frame.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/FX/KillParticles")]
public class kill_particles : MonoBehaviour
{
	public float LifeTime;

	public virtual void Start()
	{
		UnityEngine.Object.Destroy(gameObject, LifeTime);
	}
}
