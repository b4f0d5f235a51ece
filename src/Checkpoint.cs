/*
 * Moves the respawn point to this flag the first time the player enters its trigger. It spawns a
 * text effect, replaces the object named SpawnPoint with a new one here and plays a sound. Then it
 * runs the flag's start animation and switches to the idle loop once that clip ends.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Scripts/Level/Checkpoint")]
public class Checkpoint : MonoBehaviour {
	

     public GameObject NewPoint;
     public GameObject AnimatedMesh;
     public GameObject TextFX;
     public AudioClip Sound_fx;
     /// <summary>
     /// Set on the first activation, so later entries by the player do nothing.
     /// </summary>
     bool activated;


    public IEnumerator OnTriggerEnter(Collider hit) // When checkpoint is reached
    {
        if (hit.gameObject.tag == "Player" && !activated) 
        {
            Instantiate(TextFX, transform.position, Quaternion.Euler(-90, 0, 0)); 

			// Runs before the new point is created, so Find returns the old one, which is removed
			// one second later.
			GameObject OldPoint = GameObject.Find("SpawnPoint"); // Deleting previous checkpoint
			Destroy(OldPoint, 1);

            // Keeps this flag's x and y but always puts the spawn point at z = 0.
            var NewPos = new Vector3(transform.position.x, transform.position.y, 0);

			var SpawnPoint = (GameObject)Instantiate(NewPoint, NewPos, Quaternion.Euler(0, 180, 0)); // Spawning new checkpoint
		    SpawnPoint.name = "SpawnPoint";

            activated = true;
            AnimatedMesh.animation.Play("flag_start");
            AudioSource.PlayClipAtPoint(Sound_fx, transform.position, levelAttributes.VolSound);

            yield return new WaitForSeconds(AnimatedMesh.animation["flag_start"].length);
            AnimatedMesh.animation.Play("flag_idle");
        }

    }

}
