/*
 * Marks the tutorial complete when the player enters this trigger.
 */
using UnityEngine;


[System.Serializable]
public class SetCompleteTutorial : MonoBehaviour {
public virtual void OnTriggerEnter(Collider hit)
{
if (hit.gameObject.tag == "Player")
{
PlayerPrefs.SetInt("Tutorial", 1);
}
}
}
