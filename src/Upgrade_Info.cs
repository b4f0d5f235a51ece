using System;
using UnityEngine;

[Serializable]
public class Upgrade_Info : MonoBehaviour
{
	public GameObject Price;

	public GameObject Title;

	public GameObject Description;

	public string PriceTxt;

	public string TitleTxt;

	public string DescriptionTxt;

	public virtual void Update()
	{
		// The texts change only when ListInt is above 0; otherwise the last values stay. A maxed
		// Upgrade6 is past the price table, so the price is read only within it, as Button_Buy does.
		if (ListOfUpgrades.ListInt > 0)
		{
			if (ListOfUpgrades.ListInt < ListOfUpgrades.UpgradePrices.Length)
				PriceTxt = ListOfUpgrades.UpgradePrices[ListOfUpgrades.ListInt].ToString();
			TitleTxt = ListOfUpgrades.UpgradeNames[ListOfUpgrades.SelectedUpgrade];
			DescriptionTxt = ListOfUpgrades.UpgradeInfo[ListOfUpgrades.ListDescriptionInt];
		}
		// At level 3 the price is hidden, as nothing more can be bought.
		if (PlayerPrefs.GetInt("Upgrade" + ListOfUpgrades.SelectedUpgrade) == 3)
		{
			((TextMesh)Price.GetComponent(typeof(TextMesh))).text = string.Empty;
			((TextMesh)Title.GetComponent(typeof(TextMesh))).text = TitleTxt;
			((TextMesh)Description.GetComponent(typeof(TextMesh))).text = DescriptionTxt;
		}
		else
		{
			((TextMesh)Price.GetComponent(typeof(TextMesh))).text = PriceTxt;
			((TextMesh)Title.GetComponent(typeof(TextMesh))).text = TitleTxt;
			((TextMesh)Description.GetComponent(typeof(TextMesh))).text = DescriptionTxt;
		}
		// Upgrade 0 overrides everything above with the locked notice, so it must stay last.
		if (ListOfUpgrades.SelectedUpgrade == 0)
		{
			((TextMesh)Price.GetComponent(typeof(TextMesh))).text = string.Empty;
			((TextMesh)Title.GetComponent(typeof(TextMesh))).text = "LOCKED";
			((TextMesh)Description.GetComponent(typeof(TextMesh))).text = "FIND IT IN A GAME TO UNLOCK";
		}
	}

	public virtual void Main()
	{
	}
}
