/*
 * When anything enters the trigger, plays the opening animation, spawns the effect once the
 * open_chest clip ends, and destroys the chest one second later.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Scripts/Level/Chest")]
public class Chest : MonoBehaviour {
	

	public GameObject fx;


	public void OnTriggerEnter() // Openning chest application
	{
		animation.Play();
		StartCoroutine(PlayFX());
		Destroy(this.gameObject, this.animation["open_chest"].length + 1);		
	}

	public IEnumerator PlayFX()
	{
		yield return new WaitForSeconds(this.animation["open_chest"].length);
		Instantiate(fx, transform.position, Quaternion.Euler(0, 0, 0));
		
	}
}
