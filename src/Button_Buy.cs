/*
 * Purchase button for the upgrade selected in ListOfUpgrades. Each frame it compares Coins with
 * the price at ListOfUpgrades.ListInt and checks the selected upgrade's saved level, then picks a
 * texture offset for disabled, buyable or maxed. Hover effects stop at level 3. A click raises the
 * stored level by one and subtracts the price.
 */
using UnityEngine;

[System.Serializable]
public class Button_Buy : MonoBehaviour {
	private float defaultScale;
	private bool Enabled;
	private bool MaxLevel;
	
	public virtual void Start () {
		defaultScale = transform.localScale.x;
	}
	
	public virtual void Update () {
		// Enabled needs ListInt inside the price table, coins at least equal to the price, and a
		// nonzero selection; e.g. upgrade 2 at level 1 gives ListInt 3, a price of 1000.
		if ((ListOfUpgrades.ListInt < ListOfUpgrades.UpgradePrices.Length) && (PlayerPrefs.GetInt("Coins") >= ListOfUpgrades.UpgradePrices[ListOfUpgrades.ListInt]) && (ListOfUpgrades.SelectedUpgrade != 0))
			Enabled = true;
		else
			Enabled = false;
		if (PlayerPrefs.GetInt("Upgrade" + ListOfUpgrades.SelectedUpgrade) == 3)
			MaxLevel = true;
		else
			MaxLevel = false;
		if (!Enabled)
			renderer.material.mainTextureOffset = new Vector2(0.75f,1);
		else
		{
			renderer.material.mainTextureOffset = new Vector2(0,1);
			if (MaxLevel)
				renderer.material.mainTextureOffset = new Vector2(0.375f,1);
		}
	}
	
	public virtual void OnMouseOver () {
		if (!MaxLevel)
		{
			Vector3 scale = transform.localScale;
			scale.x = defaultScale * 1.1f;
			scale.y = defaultScale * 1.1f;
			transform.localScale = scale;
			if (Enabled && !MaxLevel)
				renderer.material.mainTextureOffset = new Vector2(0.125f,1);
			if (GetComponent(typeof(Animation)) != null)
				animation.Play("over");
		}
	}
	
	public virtual void OnMouseExit () {
		if (!MaxLevel)
		{
			Vector3 scale = transform.localScale;
			scale.x = defaultScale;
			scale.y = defaultScale;
			transform.localScale = scale;
			if (Enabled && !MaxLevel)
				renderer.material.mainTextureOffset = new Vector2(0,1);
			if (GetComponent(typeof(Animation)) != null)
				animation.Play("out");
		}
	}
	
	public virtual void OnMouseDown () {
		if (!MaxLevel && Enabled)
		{
			PlayerPrefs.SetInt("Upgrade" + ListOfUpgrades.SelectedUpgrade, PlayerPrefs.GetInt("Upgrade" + ListOfUpgrades.SelectedUpgrade) + 1);
			// ListInt was computed by ListOfUpgrades.Update from the level before this click, so
			// the price charged is that of the level just bought.
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - ListOfUpgrades.UpgradePrices[ListOfUpgrades.ListInt]);
		}
	}
	
	public virtual void Main () {
	}
}
