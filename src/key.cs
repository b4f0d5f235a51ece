/*
 * Touching the Player plays a sound and effect, sets the static levelAttributes.HaveKey and
 * removes the key after 0.1 s.
 */
using System;
using UnityEngine;

[Serializable]
public class key : MonoBehaviour
{
    public GameObject fx_collect;

    public AudioClip Sound_collect;

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            AudioSource.PlayClipAtPoint(Sound_collect, transform.position, levelAttributes.VolSound);
            levelAttributes.HaveKey = true;
            UnityEngine.Object.Instantiate(fx_collect, transform.position, Quaternion.Euler(0, 180, 0));
            // Without a collected flag, contacts before removal replay the sound and effect.
            UnityEngine.Object.Destroy(gameObject, 0.1f);
        }
    }

    public virtual void Main()
    {
    }
}
