/*
 * Holds the static upgrade tables and selection shared by the upgrade buttons. Update turns the
 * selected upgrade and its saved level into ListInt, an index into UpgradePrices, and
 * ListDescriptionInt, an index into UpgradeInfo. A coroutine started in Start sets
 * AvailableUpgrades when the player can afford the cheapest next level of any unlocked upgrade
 * that is not maxed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ListOfUpgrades : MonoBehaviour {
	[System.NonSerialized]
	public static int SelectedUpgrade = 1;
	[System.NonSerialized]
	public static string[] UpgradeNames = new string[]{" ","EXTRA HEART","MORE COINS","BUBLE CONTROL","SLOW DOWN","BUS BONUS","SCORE MULTIPLYER"};
	[System.NonSerialized]
	public static string[] UpgradeInfo = new string[]{" ","CAN FIND ONE EXTRA HEART","NEED SPACE FOR TWO"," ","MORE MONEY FROM COINS","MORE MONEY FROM COINS"," ","FASTER STEERING","STEER LIKE A PRO"," ","LOWER THE MAXIMUM SPEED","LOWER THE MAXIMUM SPEED"," ","EXTRA SCORE FOR USING A BUS","EXTRA SCORE FOR USING A BUS"," ","SCORE GROW FASTER","SCORE GROW FASTER"," "};
	[System.NonSerialized]
	public static int[] UpgradePrices = new int[]{0,100,5000,1000,6000,2000,5000,6000,8000,7000,12000,16000,25000};
	[System.NonSerialized]
	public static int SelectedUpgradePrice;
	[System.NonSerialized]
	public static int ListInt;
	[System.NonSerialized]
	public static int ListDescriptionInt;
	[System.NonSerialized]
	public static bool AvailableUpgrades;
	private int AvailableCounter;
	
	public virtual void Start () {
		if (PlayerPrefs.GetInt("Upgrade1") == 0)
			SelectedUpgrade = 0;
		StartCoroutine_Auto(GetAvailableUpgrades());
	}
	
	public virtual void Update () {
		// Each upgrade has two prices and three texts; e.g. upgrade 2 at level 1 gives ListInt 3
		// and ListDescriptionInt 4. Selection 0 gives negative values, which are clamped to 0.
		ListInt = (2 * (SelectedUpgrade - 1)) + PlayerPrefs.GetInt("Upgrade" + SelectedUpgrade);
		ListDescriptionInt = (3 * (SelectedUpgrade - 1)) + PlayerPrefs.GetInt("Upgrade" + SelectedUpgrade);
		if (ListInt < 0)
			ListInt = 0;
		if (ListDescriptionInt < 0)
			ListDescriptionInt = 0;
	}
	
	public virtual IEnumerator GetAvailableUpgrades () {
		yield return new WaitForSeconds(0.2f);
		AvailableUpgrades = false;
		UnityScript.Lang.Array PriceArray = new UnityScript.Lang.Array(new object[] {999992,99999991});
		AvailableCounter = 1;
		while (AvailableCounter < 7)
		{
			if ((PlayerPrefs.GetInt("Upgrade" + AvailableCounter) > 0) && (PlayerPrefs.GetInt("Upgrade" + AvailableCounter) < 3))
			{
				int PriceToAdd = UpgradePrices[(2 * (AvailableCounter - 1)) + PlayerPrefs.GetInt("Upgrade" + AvailableCounter)];
				PriceArray.Add(PriceToAdd);
			}
			AvailableCounter++;
		}
		PriceArray.Sort();
		// After the ascending sort, Pop drops the largest entry and index 0 holds the smallest,
		// which is compared with Coins strictly.
		PriceArray.Pop();
		int ArrayFirst = (int)PriceArray[0];
		if (PlayerPrefs.GetInt("Coins") > ArrayFirst && ArrayFirst != 0)
			AvailableUpgrades = true;
	}
	
	public virtual void Main () {
	}
}
