/*
 * A heart pickup exists only when Upgrade1 is at least 2, and it gives one health to the touching
 * Player or coins instead.
 */
using System;
using UnityEngine;

[Serializable]
public class item_heart : MonoBehaviour
{
    public bool notCollected = true;

    public GameObject fx_collect;

    public GameObject fx_extra;

    public AudioClip Sound_collect;

    public virtual void Start()
    {
        if (PlayerPrefs.GetInt("Upgrade1") < 2)
            UnityEngine.Object.Destroy(gameObject, 0);
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player" && notCollected)
        {
            AudioSource.PlayClipAtPoint(Sound_collect, transform.position, levelAttributes.VolSound);
            notCollected = false;
            // Health is read from the colliding object, so the Player-tagged collider must carry
            // the Health component.
            Health health = (Health)hit.gameObject.GetComponent(typeof(Health));
            // When HealthUp(1) returns false, 10 coins and the extra effect are given instead.
            if (!health.HealthUp(1))
            {
                levelAttributes.coins += 10;
                UnityEngine.Object.Instantiate(fx_extra, transform.position, Quaternion.Euler(-90, 0, 0));
            }
            UnityEngine.Object.Instantiate(fx_collect, transform.position, 
                        Quaternion.Euler(0, 180, 0));
            UnityEngine.Object.Destroy(gameObject, 0);
        }
    }

    public virtual void Main()
    {
    }
}
