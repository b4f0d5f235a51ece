/*
 * Each star records its collection per level in PlayerPrefs, removes itself on later loads and
 * adds one to a cross-level count when first picked up.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/LevelcollectibleStars")]
public class collctibleStars : MonoBehaviour
{
    public bool notCollected = true;

    public int StarID;

    public GameObject fx_collect;

    public AudioClip Sound_fx;

    private string thisItemName;

    public virtual void Start()
    {
        thisItemName = Application.loadedLevelName;
        // For StarID 3 in a level named Forest the key is Level_Forest_Star_3, so IDs must be
        // unique within a level.
        thisItemName = "Level_" + thisItemName + "_Star_" + StarID;
        // A star already collected in this level vanishes on load, so it counts once.
        if (PlayerPrefs.GetInt(thisItemName) > 0)
            UnityEngine.Object.Destroy(gameObject, 0);
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player" && notCollected)
        {
            // Cleared first so a second contact before the deferred Destroy takes effect cannot
            // count the star twice.
            notCollected = false;
            AudioSource.PlayClipAtPoint(Sound_fx,
                        transform.position, levelAttributes.VolSound);
            UnityEngine.Object.Instantiate(fx_collect,
                        transform.position, Quaternion.Euler(0, 180, 0));
            UnityEngine.Object.Destroy(gameObject, 0);
            PlayerPrefs.SetInt(thisItemName, 1);
            // Running total across all levels.
            PlayerPrefs.SetInt("AllStars",
                        PlayerPrefs.GetInt("AllStars") + 1);
        }
    }

    public virtual void Main()
    {
    }
}
