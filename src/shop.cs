/*
 * Handles the shop trigger and boosters: entering shows the shop screen after 0.3 seconds, while
 * Update dims volumes and eases PlatformerController.direction toward direction. Leaving restores
 * volumes and applies stored boosters; each stored count b1 to b3 above zero is spent by one and
 * sets its static flag. Booster2 adds 0.2 to the score multiplier and Booster3 sets time scale and
 * its cap lower. The booster arrays are indexed from 1, with index 0 a blank placeholder.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class shop : MonoBehaviour
{
	static public string[] BoosterNames = new string[]{ " ", "START AHEAD", "EXTRA METRES", "BALANCED SPEED" , };

	static public string[] BoosterInfo = new string[]{ " ", "SKIP FIRST 600m", "SCORE WILL GROW FASTER", "RUN ON HIGHER, BUT STABLE SPEED" , };

	static public int[] BoosterPrice = new int[]{ 0, 4500, 5000, 7000};


	public GameObject ShopScreen;
	public GameObject DisplayBoosters;
	public bool showScreen;


	private bool  enterShop;


	static public float animTime;
	static public float direction;

	static public bool Booster1;
	static public bool Booster2;
	static public bool Booster3;

	public shop()
	{
			showScreen = true;
			}

	public virtual	void Start ()
	{
		// Each run starts with no booster flags and booster1 to booster3 cleared in PlayerPrefs;
		// OnTriggerExit sets them to 1 for boosters in use.
		direction = 0;
		Booster1 = false;

		Booster2 = false;

		Booster3 = false;

			PlayerPrefs.SetInt( "booster3", 0 );
					PlayerPrefs.SetInt( "booster2", 0 );
					PlayerPrefs.SetInt( "booster1", 0 );

					}

	public virtual	void Update ()
	{
		if ( enterShop )
			{
				// Stored volumes are divided by 4 while inside the shop; OnTriggerExit ends this and
				// restores the undivided values.
				levelAttributes.VolMusic = PlayerPrefs.GetInt( "VolMusic" ) / 4f;
				levelAttributes.VolSound = PlayerPrefs.GetInt( "VolSound" ) / 4f;


				// animTime reaches 1 after 0.2 seconds of scaled time and is clamped there;
				// nothing here resets it.
				animTime += Time.deltaTime * 5 ;
				if ( animTime > 1 )
				animTime = 1 ;

				PlatformerController.direction = Mathf.Lerp( PlatformerController.direction, direction, animTime ) ;
				}
	}

	public virtual	 IEnumerator OnTriggerEnter ()
	{
		if ( showScreen )
		{
			enterShop = true;
			yield return new WaitForSeconds( 0.3f );
			GameObject.Instantiate( ShopScreen, transform.position, Quaternion.Euler( 0, 0, 0 ) );
		}

	}



	public virtual	void OnTriggerExit ()
	{
		enterShop = false;
		levelAttributes.VolMusic = PlayerPrefs.GetInt( "VolMusic" );
			levelAttributes.VolSound = PlayerPrefs.GetInt( "VolSound" );

		// b1 to b3 are counts of owned boosters; each exit spends one of every count above zero.
		if ( PlayerPrefs.GetInt( "b1", 0 ) > 0 )
				{
				Booster1 = true ;
				PlayerPrefs.SetInt( "b1", PlayerPrefs.GetInt( "b1" ) - 1 ) ;
				}

		if ( PlayerPrefs.GetInt( "b2", 0 ) > 0 )
				{
				Booster2 = true ;
				PlayerPrefs.SetInt( "b2", PlayerPrefs.GetInt( "b2" ) - 1 ) ;
					}

		if ( PlayerPrefs.GetInt( "b3", 0 ) > 0 )
				{
				Booster3 = true ;
				PlayerPrefs.SetInt( "b3", PlayerPrefs.GetInt( "b3" ) - 1 ) ;
				}

		if ( Booster2 )
			{
			PlayerPrefs.SetInt( "booster2", 1 ) ;
				levelAttributes.ScoreMultiplier += 0.2f;
				}

		if ( Booster3 )
			{
				PlayerPrefs.SetInt( "booster3", 1 ) ;
				// Booster3 sets speed to 1.2, or 1.15 and 1.1 for Upgrade4 levels 2 and 3, below
				// module's usual caps of 1.5, 1.4 and 1.3.
				module.MaxTimeScale = 1.2f;

				Time.timeScale = 1.2f;
				if ( PlayerPrefs.GetInt( "Upgrade4" ) == 2  )
						{
								module.MaxTimeScale = 1.15f;
								Time.timeScale = 1.15f;
								}
				if ( PlayerPrefs.GetInt( "Upgrade4" ) == 3 )
						{
								module.MaxTimeScale = 1.1f;
								Time.timeScale = 1.1f;
								}
				}

		if ( Booster1 || Booster2 || Booster3 )
			GameObject.Instantiate( DisplayBoosters, transform.position, Quaternion.Euler( 0, 0, 0 ) ) ;

		// The shop removes itself only once direction is 1 and the controller's direction equals
		// it exactly.
		if ( direction == 1  )
		if ( PlatformerController.direction == direction )
		Destroy( gameObject, 0  );
	}
}
