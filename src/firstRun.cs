using UnityEngine;


[System.Serializable]
public class firstRun : MonoBehaviour
{
public virtual void Start()
{
		//testing for first run
		PlayerPrefs.DeleteAll();
}
}
