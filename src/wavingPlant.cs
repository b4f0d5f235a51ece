/*
 * Speeds up a plant's idle animation when touched, then slows it back down.
 */
using UnityEngine;

[System.Serializable]
public class wavingPlant : MonoBehaviour
{
	public float animSpeed = 2;
	public float timeToStart = 25;
	
	public void Start ()
	{
		animSpeed = 2;
	}
	
	public void Update ()
	{
		// Drops 0.005 per frame toward 0.1, so from 2 it takes about 380 frames to settle.
		if (animSpeed > 0.1f)
			animSpeed -= 0.005f;
		else animSpeed = 0.1f;
		
		animation["idle"].speed = animSpeed;
	}
	
	public void OnTriggerEnter (Collider hit)
	{
		if (hit.gameObject.tag == "Player")
			animSpeed = 2;
	}
	
	public void OnTriggerExit (Collider hit)
	{
		animSpeed = 2;
	}
}
