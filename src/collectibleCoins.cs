/*
 * A coin adds its Price to the static levelAttributes.coins on Player contact, scaled by the
 * stored Upgrade2 level.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/Level/collectibleCoins")]
public class collectibleCoins : MonoBehaviour
{
    public int Price = 1;

    public bool notCollected = true;

    public GameObject fx_collect;

    public AudioClip Sound_collect;

    public virtual void Start()
    {
        // Upgrade2 of 2 doubles and 3 triples Price, so a Price of 5 becomes 10 or 15; any other
        // value leaves it unchanged.
        if (PlayerPrefs.GetInt("Upgrade2") == 2)
            Price *= 2;
        if (PlayerPrefs.GetInt("Upgrade2") == 3)
            Price *= 3;
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player" && notCollected)
        {
            AudioSource.PlayClipAtPoint(Sound_collect, transform.position, levelAttributes.VolSound);
            notCollected = false;
            levelAttributes.coins += Price;
            this.GetComponent<Animation>().Play("collected");
            UnityEngine.Object.Instantiate(fx_collect, transform.position, Quaternion.Euler(0, 180, 0));
            // The coin stays one second for its animation, and notCollected blocks re-adding
            // during that time.
            UnityEngine.Object.Destroy(gameObject, 1);
        }
    }
    public virtual void Main()
    {
    }
}
