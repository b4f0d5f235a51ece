/*
 * Clicking this object sets the saved coins to 100000, replacing rather than adding to them.
 */
using UnityEngine;


//check it out http://docs.unity3d.com/Documentation/Components/script-MouseClick.html

[System.Serializable]
public class fake_add_coins : MonoBehaviour
{
	public virtual void OnMouseDown()
	{
			PlayerPrefs.SetInt("Coins", 100000);
			print ("coins Added");
	}
}
