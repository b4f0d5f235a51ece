/*
 * Launch pad that, when the player enters, puts the character's PlatformerController into a forced
 * jump using force as the jump coefficient, marks it jumped and double-jumped, and plays the pad's
 * push animation and sound. On exit it restores the controller's trigger state, falling
 * coefficient and vertical force and spawns fx. After force/10 seconds it clears dblJumped and
 * queues idle.
 */
using UnityEngine;
using System.Collections;

public class jumpPlatform : MonoBehaviour {
	public float force;
	private GameObject character;
	public GameObject AnimatedMesh;
	public GameObject fx;
	public AudioClip Sound_fx;
	void Start () {
		// The character is looked up once by name; the trigger checks the Player tag but always
		// drives this found object.
		character = GameObject.Find("Character");
	}
	void OnTriggerEnter (Collider hit) {
		if(hit.gameObject.tag == "Player") {
			(character.GetComponent(typeof(PlatformerController)) as PlatformerController).verticalForce = (character.GetComponent(typeof(PlatformerController)) as PlatformerController).verticalNormalForce;
            (character.GetComponent(typeof(PlatformerController)) as PlatformerController).notInTrigger = false;
            (character.GetComponent(typeof(PlatformerController)) as PlatformerController).DoJump();
            (character.GetComponent(typeof(PlatformerController)) as PlatformerController).additiveCoeff = 0;
            (character.GetComponent(typeof(PlatformerController)) as PlatformerController).additiveNormalCoeff = force;
            (character.GetComponent(typeof(PlatformerController)) as PlatformerController).StartCoroutine(((character.GetComponent(typeof(PlatformerController)) as PlatformerController).CheckJump()));
            (character.GetComponent(typeof(PlatformerController)) as PlatformerController).jumped = true;
            (character.GetComponent(typeof(PlatformerController)) as PlatformerController).dblJumped = true;
			(character.GetComponent(typeof(PlatformerController)) as PlatformerController).onJumpPlatform = true;
			AnimatedMesh.animation.Stop();
			AnimatedMesh.animation.CrossFade("push");
			AudioSource.PlayClipAtPoint(Sound_fx, transform.position, levelAttributes.VolSound);
		}
	}
	/// <summary>
	/// This runs only when the player leaves.
	/// </summary>
	IEnumerator OnTriggerExit (Collider hit) {
		if(hit.gameObject.tag != "Player")
			yield break;
		(character.GetComponent(typeof(PlatformerController)) as PlatformerController).notInTrigger = true;
        (character.GetComponent(typeof(PlatformerController)) as PlatformerController).fallcoeff = 0.8f;
        (character.GetComponent(typeof(PlatformerController)) as PlatformerController).verticalForce = (character.GetComponent(typeof(PlatformerController)) as PlatformerController).verticalNormalForce;
        Instantiate(fx, transform.position, Quaternion.Euler(0,180,0));
        // The delay scales with force, so force 8 keeps dblJumped set for 0.8 s after leaving.
        yield return new WaitForSeconds(force/10);
        (character.GetComponent(typeof(PlatformerController)) as PlatformerController).dblJumped = false;
        // Idle waits until the other playing animations, such as push, have finished before it
        // starts.
        AnimatedMesh.animation.CrossFadeQueued("idle", 0, QueueMode.CompleteOthers);
	}
}
