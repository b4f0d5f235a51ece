/*
 * Tile for one upgrade, chosen by UpgradeNumber. Start reads its saved level to keep either the
 * lock icon or the upgrade icon and marker. Update removes the availability marker once the next
 * level costs more than the player's coins or the upgrade is maxed, and at level 3 switches to the
 * maxed texture and a MAX label. A click makes this tile the ListOfUpgrades selection, or sets it
 * to 0 when locked.
 */
using UnityEngine;

[System.Serializable]
public class Button_Upgrade : MonoBehaviour {
	public int UpgradeNumber = 1;
	private float defaultScale;
	private bool UpgradeUnlocked;
	private bool UpgradeMaxed;
	public GameObject LevelTxt;
	public GameObject UpgradeIcon;
	public GameObject LockIcon;
	public GameObject AvailableMarker;
	
	public virtual void Start () {
		if (PlayerPrefs.GetInt("Upgrade" + UpgradeNumber) > 0)
		{
			UpgradeUnlocked = true;
			Destroy(LockIcon, 0f);
		}
		else
		{
			Destroy(UpgradeIcon, 0f);
			Destroy(AvailableMarker, 0f);
		}
		defaultScale = transform.localScale.x;
		if (!UpgradeUnlocked)
			renderer.material.mainTextureOffset = new Vector2(0.75f,1);
	}
	
	public virtual void Update () {
		// The next price uses the same indexing as ListOfUpgrades.ListInt, two entries per upgrade
		// plus the level; e.g. upgrade 3 at level 2 reads index 6, 5000 coins. The level < 3 test
		// keeps the index inside the table.
		if (UpgradeUnlocked && (PlayerPrefs.GetInt("Upgrade" + UpgradeNumber) < 3) && (ListOfUpgrades.UpgradePrices[(2 * (UpgradeNumber - 1)) + PlayerPrefs.GetInt("Upgrade" + UpgradeNumber)] > PlayerPrefs.GetInt("Coins")))
			Destroy(AvailableMarker, 0f);
		if (UpgradeMaxed)
			Destroy(AvailableMarker, 0f);
		if ((PlayerPrefs.GetInt("Upgrade" + UpgradeNumber) == 3) && !UpgradeMaxed)
		{
			UpgradeMaxed = true;
			renderer.material.mainTextureOffset = new Vector2(0.375f,1);
			LevelTxt.GetComponent<TextMesh>().text = "MAX";
		}
	}
	
	public virtual void OnMouseOver () {
		Vector3 scale = transform.localScale;
		scale.x = defaultScale * 1.1f;
		scale.y = defaultScale * 1.1f;
		transform.localScale = scale;
		if (UpgradeUnlocked && !UpgradeMaxed)
			renderer.material.mainTextureOffset = new Vector2(0.125f,1);
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("over");
	}
	
	public virtual void OnMouseExit () {
		Vector3 scale = transform.localScale;
		scale.x = defaultScale;
		scale.y = defaultScale;
		transform.localScale = scale;
		if (UpgradeUnlocked && !UpgradeMaxed)
			renderer.material.mainTextureOffset = new Vector2(0,1);
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("out");
	}
	
	public virtual void OnMouseDown () {
		if (UpgradeUnlocked)
			ListOfUpgrades.SelectedUpgrade = UpgradeNumber;
		else
			ListOfUpgrades.SelectedUpgrade = 0;
	}
	
	public virtual void Main () {
	}
}
