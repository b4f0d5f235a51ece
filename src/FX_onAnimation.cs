/*
 * While this object's animation plays, spawns the effect after 0.3 seconds and plays the optional
 * sound, then blocks any new trigger for three seconds.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Scripts/FX/FXonAnimation")]
public class FX_onAnimation : MonoBehaviour
{
    public GameObject fx;
    bool allowFX;
    public AudioClip Sound_fx;

    public FX_onAnimation()
    {
        allowFX = true;
    }


    public void Update() // We wait unit animation if activated and play the FX
    {
        if (animation.isPlaying && allowFX)
        {
            StartCoroutine(spawnFX());

            if (Sound_fx != null)
                AudioSource.PlayClipAtPoint(Sound_fx, transform.position, levelAttributes.VolSound);

            // Cleared before resetFX starts, so the frames that follow don't fire again until
            // resetFX sets it back after 3 seconds.
            allowFX = false;
            StartCoroutine(resetFX());
        }
    }

    public IEnumerator resetFX() // We pause the process
    {
        yield return new WaitForSeconds(3);
        allowFX = true;
    }

    public IEnumerator spawnFX()
    {
        yield return new WaitForSeconds(0.3f);
        Instantiate(fx, transform.position, Quaternion.Euler(0, 0, 0));
    }

}
