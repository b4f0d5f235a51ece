/*
 * Renames its object at start, then plays its animation once, on the first frame the level reports
 * finished.
 */
using UnityEngine;

[System.Serializable]
public class scoreScreen : MonoBehaviour 
{
	private bool finished;
	
	public virtual void Start()
	{
		gameObject.name = "ScoreScreen";
	}

	public virtual void Update()
	{
		if (levelAttributes.levelFinished == true && !finished)
		{
			animation.Play();
			finished = true;
		}		
	}

	public virtual void Main (){}
}
