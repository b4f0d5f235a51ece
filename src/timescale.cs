/*
 * Resets game time to normal speed when this object starts.
 */
using UnityEngine;


[System.Serializable]
public class timescale : MonoBehaviour 
{
	public virtual void Start () 
	{
		Time.timeScale = 1;	
	}
	
	public virtual void Update () 
	{
	}
}
