/*
 * Shows the saved high score once, when the object starts.
 */
using UnityEngine;


[System.Serializable]
public class DisplayUserScore : MonoBehaviour {
	
	public virtual void Start () {
		((GetComponent(typeof(TextMesh))) as TextMesh).text = "" + PlayerPrefs.GetInt("HighScore");
	}
}
