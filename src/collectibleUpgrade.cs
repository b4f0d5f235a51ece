/*
 * An upgrade pickup sets its PlayerPrefs flag, named Upgrade plus UpgradeNumber, to 1, marks
 * levelAttributes.UpgradeCollected, shows a tooltip and disappears.
 */
using System;
using UnityEngine;

[Serializable]
public class collectibleUpgrade : MonoBehaviour
{
    private bool notCollected = true;

    public int UpgradeNumber = 1;

    public GameObject fx_collect;

    public AudioClip Sound_collect;

    public GameObject ToolTip;

    public virtual void Start()
    {
        // Any stored value above zero, not only 1, removes the pickup; an unset key reads 0 and
        // keeps it.
        if (PlayerPrefs.GetInt("Upgrade" + UpgradeNumber) > 0)
            UnityEngine.Object.Destroy(gameObject, 0);
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player" && notCollected)
        {
            AudioSource.PlayClipAtPoint(Sound_collect, transform.position, levelAttributes.VolSound);
            notCollected = false;
            // Writing 1 here is what hides this pickup on later loads through the Start check.
            PlayerPrefs.SetInt("Upgrade" + UpgradeNumber, 1);
            UnityEngine.Object.Instantiate(fx_collect, transform.position,
                        Quaternion.Euler(0, 180, 0));
            levelAttributes.UpgradeCollected = true;
            UnityEngine.Object.Instantiate(ToolTip, transform.position, Quaternion.Euler(0, 0, 0));
            UnityEngine.Object.Destroy(gameObject, 0);
        }
    }

    public virtual void Main()
    {
    }
}
