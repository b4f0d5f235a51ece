/*
 * Keeps a Player-tagged collider parented to this trigger's object while inside, so it follows it,
 * detaching on exit or while obstacle.hitObstacle is true.
 */
using UnityEngine;

public class movingPlatformCollider : MonoBehaviour {

	void OnTriggerStay(Collider other){
		if (other.gameObject.tag == "Player" && !obstacle.hitObstacle)
			other.transform.parent = this.gameObject.transform;
		else if (other.gameObject.tag == "Player")
			other.transform.parent = null;
	}
	
	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "Player")
			other.transform.parent = null;
	}
}
