/*
 * Hides its object, then after 0.3 s, longer than the 0.2 s wait in GetAvailableUpgrades, shows it
 * if AvailableUpgrades is set or destroys it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RemoveUpgradeMarker : MonoBehaviour {
	
	public virtual void Start () {
		renderer.enabled = false;
		StartCoroutine_Auto(Check());
	}
	
	public virtual IEnumerator Check () {
		yield return new WaitForSeconds(0.3f);
		if (ListOfUpgrades.AvailableUpgrades)
			renderer.enabled = true;
		else
			Destroy(gameObject, 0f);
	}
	
	public virtual void Main () {
	}
}
