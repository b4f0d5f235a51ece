/*
 * Holds a mastery value and a reached-animation object, and its update method is empty.
 */
using UnityEngine;

[System.Serializable]
public class scoreMastery : MonoBehaviour 
{
	public int DisplayMastery;
	public GameObject ReachedAnimation;
	
	private bool CheckScore = true;

	public virtual void Update()
	{
	}
	
	public virtual void Main (){}
}
