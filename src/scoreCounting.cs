/*
 * Shows a score on the attached TextMesh, seeded at start from shared level values. When the level
 * finishes and TotalScore is set, each frame raises the shown value toward score plus coins plus
 * transfer, then settles on that exact total.
 */
using UnityEngine;

[System.Serializable]
public class scoreCounting : MonoBehaviour
{
	private float finalScore;
	
	public bool TotalScore = true;
	public bool CountCoins;
	public bool CountScore;

	private float countSpeed = 3;	
	
	
	public virtual void Start ()
	{
		if (TotalScore)
			finalScore = 0;
		
		if (CountCoins)
			finalScore = levelAttributes.coins;
		
		// Checked last, so if several flags are set, this mode wins.
		if (CountScore)
			finalScore = levelAttributes.score + levelAttributes.TransferScore;
			
		((TextMesh)GetComponent(typeof(TextMesh))).text = Mathf.Round(finalScore).ToString();
	}
	
	
	public virtual void Update ()
	{
		if (levelAttributes.levelFinished == true && TotalScore == true)
		{
			if (finalScore < levelAttributes.score + levelAttributes.coins + levelAttributes.TransferScore)
			{
				if (levelAttributes.score + levelAttributes.coins + levelAttributes.TransferScore < 500)
					finalScore += 1 * countSpeed;
				
				// The thresholds stack: a total of 1200 passes the 500 and 1000 checks and adds
				// (2+3)*3 = 15 per frame.
				if (levelAttributes.score + levelAttributes.coins + levelAttributes.TransferScore >= 500)
					finalScore += 2 * countSpeed;
				
				if (levelAttributes.score + levelAttributes.coins + levelAttributes.TransferScore >= 1000)
					finalScore += 3 * countSpeed;
				
				if (levelAttributes.score + levelAttributes.coins + levelAttributes.TransferScore >= 2000)
					finalScore += 6 * countSpeed;
				
				if (levelAttributes.score + levelAttributes.coins + levelAttributes.TransferScore >= 5000)
					finalScore += 9 * countSpeed;
			}
			else
			{
				// Corrects any overshoot from the last step.
				finalScore = levelAttributes.score + levelAttributes.coins + levelAttributes.TransferScore;
			}
			((TextMesh)GetComponent(typeof(TextMesh))).text = Mathf.Round(finalScore).ToString();
		}
	}
	
	public virtual void Main (){}
}
