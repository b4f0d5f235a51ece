/*
 * Door that opens when the player arrives holding the level key. It plays the lock's animation,
 * destroys the lock once that ends, spawns key fx, plays "open" and consumes the key. Update
 * separately reacts to any start of the "open" animation, shaking the main camera for 0.5 s and
 * playing the door sound once per play.
 */
using UnityEngine;
using System.Collections;

public class door : MonoBehaviour {
	private bool closed = true;
	public bool KeyLocked = true;
	public static bool Paused = false;
	public AudioClip DoorSound;
	private bool shake = false;
	public GameObject Lock;
	public GameObject KeyFX;
	void Start() {
		// Unlocked doors drop their lock object immediately.
		if(!KeyLocked)
		Destroy(Lock,0);
	}
	IEnumerator OnTriggerEnter (Collider hit) {
		if(hit.gameObject.tag == "Player") {
			if(levelAttributes.HaveKey && closed == true && KeyLocked == true) {
			Lock.animation.Play();
			var animationLength = Lock.animation["lock"].length;
			Destroy(Lock,animationLength);
			Instantiate(KeyFX,Lock.transform.position, Quaternion.Euler(90,0,0));
			animation.Play("open");
			levelAttributes.HaveKey = false;
			closed = false;
			var MCamera = GameObject.Find("MainCamera");
            var smoothFollow = MCamera.gameObject.GetComponent(typeof(SmoothFollow)) as SmoothFollow;
            smoothFollow.Shake = true;
            yield return new WaitForSeconds(0.5f);
            smoothFollow.Shake = false;
			}
		}
	}
	void Update() {
		if(animation.IsPlaying("open") == true && shake == false) {
			closed = false;
			StartCoroutine(TriggeredShake());
			AudioSource.PlayClipAtPoint(DoorSound, transform.position, levelAttributes.VolSound);
			shake = true;
		}
	}
	IEnumerator TriggeredShake () {
		var MCamera = GameObject.Find("MainCamera");
        var smoothFollow = MCamera.gameObject.GetComponent(typeof(SmoothFollow)) as SmoothFollow;
        smoothFollow.Shake = true;
        yield return new WaitForSeconds(0.5f);
        smoothFollow.Shake = false;
        while (animation.IsPlaying("open"))
            yield return null;
        // Clearing shake only after "open" stops lets the next play of it shake and sound again.
        shake = false;
	}
}
