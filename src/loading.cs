/*
 * Resets the time scale, reads the level name saved in PlayerPrefs, swaps Level_04 for Level_02,
 * waits one second, then loads it asynchronously.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class loading : MonoBehaviour
{

	public loading()
	{
		}

	public virtual	IEnumerator Start ()
	{
		Time.timeScale = 1;
		string levelToLoad = PlayerPrefs.GetString("levelToLoad");
		if (levelToLoad == ( "Level_04" ))
						{
							levelToLoad = "Level_02";
							}
		yield return new WaitForSeconds( 1 );

			var async = Application.LoadLevelAsync(levelToLoad);
			yield return async;

				}
	}
