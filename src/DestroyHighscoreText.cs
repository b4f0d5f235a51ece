/*
 * Removes this object on start unless the current score equals the saved high score.
 */
using UnityEngine;


[System.Serializable]
public class DestroyHighscoreText : MonoBehaviour 
{
	
	public virtual void Start () {
		if (PlayerPrefs.GetInt("HighScore") != PlayerPrefs.GetInt("CurrentScore"))
		{
			Destroy(gameObject);
		}
	}
}
