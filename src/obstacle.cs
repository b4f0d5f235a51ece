/*
 * Sets a static flag, shared by all instances and read by movingPlatformCollider, while a
 * Player-tagged collider stays in this trigger, and clears it on exit.
 */
using UnityEngine;

public class obstacle : MonoBehaviour {

	 public static bool hitObstacle = false;

	void OnTriggerStay(Collider hit){
				if (hit.gameObject.tag == "Player") {
						hitObstacle = true;
				}
		}

	void OnTriggerExit(Collider hit){
			if (hit.gameObject.tag == "Player") {
								hitObstacle = false;
						}
	}
	void OnDrawGizmos(){
		Gizmos.color = new Color(0.5F, 0.5F, 0.5F, 0.5F);
		Gizmos.DrawCube(transform.position, new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z));
		
	}
}
