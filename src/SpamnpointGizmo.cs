/*
 * Draws a half-transparent yellow unit cube at this object's position in the editor.
 */
using System;
using UnityEngine;

[Serializable]
public class SpamnpointGizmo : MonoBehaviour
{
	public virtual void OnDrawGizmos()
	{
		Gizmos.color = new Color(1, 1, 0, 0.5f);
		Gizmos.DrawCube(transform.position, new Vector3(1, 1, 1));
	}
}
