/*
 * When the player enters the trigger, waits pause seconds, then plays the named animation and any
 * attached AudioSource. If destructable is set, it removes the object once the clip has run.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Scripts/FX/StartAnimationOnTrigger")]
public class StartAnimationOnTrigger : MonoBehaviour
{
    public float pause;
    public string AnimationName;
    public bool destructable;

    public StartAnimationOnTrigger()
    {
        destructable = true;
    }


    public IEnumerator OnTriggerEnter(Collider hit) // Collision with object, starting it's animation and destroying it if needed.
    {
        if (hit.gameObject.tag == "Player")
        {
            yield return new WaitForSeconds(pause);
            this.animation.Play(AnimationName);

            if (gameObject.GetComponent(typeof(AudioSource)) != null)
                this.audio.Play();

            // The destroy delay is the length of the clip, counted from after the pause.
            if (destructable)
                Destroy(this.gameObject, this.animation[AnimationName].length);
        }
    }

}
