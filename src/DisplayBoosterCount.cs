/*
 * Shows, each frame, the saved count of one booster, or zero if none is saved.
 */
using UnityEngine;


[System.Serializable]
public class DisplayBoosterCount : MonoBehaviour {
	
	public int BoosterID;
	private string boosterString;
	
	
public DisplayBoosterCount()
{
	BoosterID = 1;
}
	
	public virtual void Start () {
		// ID 2 reads the key "b2".
		boosterString = "b" + BoosterID;
	}
	
	public virtual void Update () {
		((GetComponent(typeof(TextMesh))) as TextMesh).text = PlayerPrefs.GetInt(boosterString, 0) + "";
	}
}
