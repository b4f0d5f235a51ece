/*
 * Every frame, shows the name, description and price of the booster on the shop's active tab in
 * three text labels, so the labels follow tab switches.
 */
using UnityEngine;

[System.Serializable]
public class BoosterText : MonoBehaviour
{
	public GameObject TitleText;
	public GameObject DescriptionText;
	public GameObject TitlePriceText;
	
	public void Update ()
	{
		(TitleText.GetComponent(typeof (TextMesh)) as TextMesh).text=shop.BoosterNames[booster_tab.ActiveTab];
		(DescriptionText.GetComponent(typeof (TextMesh)) as TextMesh).text=shop.BoosterInfo[booster_tab.ActiveTab];
		(TitlePriceText.GetComponent(typeof (TextMesh)) as TextMesh).text=shop.BoosterPrice[booster_tab.ActiveTab]+"";
	}
}
