/*
 * Trigger volume that hurts the player in one of two modes. With kill set, entering deals one
 * damage. If the player survives, it launches them upward through the same PlatformerController
 * fields a jump platform sets, then restores them over two 0.4 s waits. With kill cleared, each
 * physics step the player stays inside while PlatformerController.canHurt is true and health is
 * above zero deals one damage, crossfades to "act" if an Animation exists, and spawns fx at most
 * once per two-second cooldown. Draws a half-transparent red box gizmo in the editor.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Level/DeathObject")]
public class deathObject : MonoBehaviour {
	private bool canHurt;
	private bool inTrigger = false;
	public GameObject fx;
	private bool cooldown = false;
	public bool kill = true;
	IEnumerator OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Player" && kill) {
			(other.gameObject.GetComponent(typeof(Health)) as Health).StartCoroutine((other.gameObject.GetComponent(typeof(Health)) as Health).Damage(1));
			// The bounce only runs while Player.CurHealth() is still above zero after the damage
			// coroutine has been started.
			if(Player.CurHealth() > 0) {
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).verticalForce = (other.GetComponent(typeof(PlatformerController)) as PlatformerController).verticalNormalForce;
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).notInTrigger = false;
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).DoJump();
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).additiveCoeff = 0;
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).additiveNormalCoeff = 5.7f;
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).StartCoroutine(((other.GetComponent(typeof(PlatformerController)) as PlatformerController).CheckJump()));
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).jumped = true;
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).dblJumped = true;
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).onJumpPlatform = true;
            // After 0.4 s the controller gets back its normal trigger state, falling coefficient
            // and vertical force, and after another 0.4 s dblJumped is cleared.
            yield return new WaitForSeconds(0.4f);
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).notInTrigger = true;
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).fallcoeff = 0.8f;
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).verticalForce = (other.GetComponent(typeof(PlatformerController)) as PlatformerController).verticalNormalForce;
            yield return new WaitForSeconds(0.4f);
            (other.GetComponent(typeof(PlatformerController)) as PlatformerController).dblJumped = false;
			}
		}
	}
	void OnTriggerStay (Collider hit) {
		if(PlatformerController.canHurt == true && Player.CurHealth() > 0) {
			if(kill == false && hit.gameObject.tag == "Player") {
			if(GetComponent(typeof(Animation)) != null)
			animation.CrossFade("act");
			(hit.gameObject.GetComponent(typeof(Health)) as Health).StartCoroutine((hit.gameObject.GetComponent(typeof(Health)) as Health).Damage(1));
			// Damage repeats on each stay call, but the fx spawn is gated by the cooldown flag,
			// which CoolDown clears two seconds later.
			if(cooldown == false) {
			Instantiate(fx, hit.transform.position, Quaternion.Euler(0,180,0));
			cooldown = true;
			StartCoroutine(CoolDown());
			}
			}
		}
	}
	
	IEnumerator CoolDown () {
		if(cooldown == true) {
		yield return new WaitForSeconds(2);
		cooldown = false;
		}
	}
	
	void OnDrawGizmos () {
		Gizmos.color = new Color( 1,  0,  0, 0.5f);
		Gizmos.DrawCube(transform.position, new Vector3(transform.lossyScale.x,transform.lossyScale.y,transform.lossyScale.z / 3));
	}
}
