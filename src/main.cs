/*
 * At start, stores the first level as the one to load.
 */
using UnityEngine;


[System.Serializable]
public class main : MonoBehaviour {

public virtual void Start ()
{	
		PlayerPrefs.SetString("levelToLoad", "Level_01");
}
}
