/*
 * One second of game time after the scene starts, applies stored boosters. booster2 adds 0.2 to
 * levelAttributes.ScoreMultiplier. booster3 sets both module.MaxTimeScale and Time.timeScale
 * according to the level name, with lower values at Upgrade4 levels 2 and 3.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class transferBoosters : MonoBehaviour
{

	public transferBoosters()
	{
	}

	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds(1);
		if (PlayerPrefs.GetInt("booster2",0)==1)
		{
			levelAttributes.ScoreMultiplier += 0.2f;
		}
		if (PlayerPrefs.GetInt("booster3",0)==1 && Application.loadedLevelName == "Level_02")
		{
			module.MaxTimeScale = 1.2f;
			Time.timeScale = 1.2f;
			// On Level_02 the speed is 1.2, or 1.15 at Upgrade4 level 2 and 1.1 at level 3.
			// Level_03 uses 1.25, 1.225 and 1.2 in the same way.
			if (PlayerPrefs.GetInt("Upgrade4") == 2)
			{
				module.MaxTimeScale = 1.15f;
				Time.timeScale = 1.15f;
			}
			if (PlayerPrefs.GetInt("Upgrade4") == 3)
			{
				module.MaxTimeScale = 1.1f;
				Time.timeScale = 1.1f;
			}
		}
		if (PlayerPrefs.GetInt("booster3",0)==1 && Application.loadedLevelName == "Level_03")
		{
			module.MaxTimeScale = 1.25f;
			Time.timeScale = 1.25f;
		
			if (PlayerPrefs.GetInt("Upgrade4") == 2)
			{
				module.MaxTimeScale = 1.225f;
				Time.timeScale =1.225f;
			}
			if (PlayerPrefs.GetInt("Upgrade4") == 3)
			{
				module.MaxTimeScale = 1.2f;
				Time.timeScale = 1.2f;
			}
		}
	}

	public virtual void Update ()
	{
	}

}
