/*
 * Shows the running score or coins each frame, then blanks and removes itself once the level
 * finishes.
 */
using UnityEngine;


[System.Serializable]
public class DisplayLevelScore : MonoBehaviour 
{
public bool displayScore;
public bool displayCoins;
	public DisplayLevelScore()
	{ //defaults
		this.displayScore = true;
		
	}
	public virtual void Update () 
	{
		if (!levelAttributes.levelFinished)
		{
		// Shows score plus transferred score; if both flags are set, coins overwrite it.
		if (displayScore == true)((GetComponent(typeof(TextMesh))) as TextMesh).text = "" + (levelAttributes.score + levelAttributes.TransferScore);
		if (displayCoins == true)((GetComponent(typeof(TextMesh))) as TextMesh).text = "" + levelAttributes.coins;	
		}
		else
		{
		((GetComponent(typeof(TextMesh))) as TextMesh).text = " ";
		Destroy(gameObject);
		}
	}
}
