/*
 * Builds the track ahead of the character: when the player enters a segment's trigger, that
 * segment spawns the next piece 20 units further along x, following a cycle kept in static
 * counters that all segments share. A cycle places ground segments, then moves a named door module
 * ahead, then an air start piece, air pieces and an air end piece, after which the counters grow
 * by step. Backgrounds are placed separately from the shared BgCoord cursor. Update destroys
 * pieces that end up too far from the character on x.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Scripts/Runner/Module")]
public class module : MonoBehaviour
{
	/// <summary>
	/// Set for each cycle phase in OnTriggerEnter: 21 on ground and door spawns, 24 at the air
	/// start, 22 for the first air piece.
	/// </summary>
	static public float cameraDistance = 21;

	/// <summary>
	/// Ground spawns per cycle; this and airLevelCount both grow by step when a cycle completes.
	/// </summary>
	static public int groundLevelCount = 1;

	static public int airLevelCount= 1;

	
	/// <summary>
	/// Position within the current spawn cycle, shared by every segment; only incremented by one
	/// and reset to 0.
	/// </summary>
	static public float SpawnCount;

	static public int step;

	public bool ThisIsDoorModule;
	
	private bool Spawned;
	
	private float Distance;
	
	private GameObject Character;
	
	private string DoorModuleToLoad;
	
	/// <summary>
	/// Suffix of the next door module's scene object name, e.g. Module101; reset to 101 when no
	/// object with the current name exists.
	/// </summary>
	static public int DoorModuleNumber;
	
	private GameObject DoorModule;
	
	public GameObject SpawnThisBG;
	
	/// <summary>
	/// The zero vector means unset, so the first player trigger seeds it at that segment's position
	/// plus 50 on x.
	/// </summary>
	static public Vector3 BgCoord = new Vector3( 0, 0, 0 ) ;

	/// <summary>
	/// Cap for Time.timeScale, which rises 0.1 per completed air section; lowered by Upgrade4 level
	/// in Start and by the shop's Booster3.
	/// </summary>
	static public float MaxTimeScale = 1.5f;

	public virtual void Start ()
	{
		Character = GameObject.Find( "Character" ) ;
		
		// Segments at height 0 that are not backgrounds lose their tag, so the branch below shows
		// their children.
		if ( transform.position.y == 0 )
		if ( gameObject.tag != "BGModule" )
		gameObject.tag = "Untagged" ;
		
		// Tagged segments other than backgrounds start with their children hidden; all others show
		// them.
		if ( !transform.position.Equals( 0 ) && gameObject.tag != "Untagged" && gameObject.tag != "BGModule" )
		{
		for( int child = 0; child < transform.childCount; child++ )
			transform.GetChild( child ).gameObject.active = false ;
			}
		else
		{
		for( int child = 0; child < transform.childCount; child++ )
			transform.GetChild( child ).gameObject.active = true ;
			}
		// Upgrade4 levels 2 and 3 lower the time-scale cap to 1.4 and 1.3.
		if (PlayerPrefs.GetInt("Upgrade4") == 2)
			MaxTimeScale = 1.4f;
			if (PlayerPrefs.GetInt("Upgrade4") == 3)
			MaxTimeScale = 1.3f;

	}

	public virtual void Update ()
	{
		 // Only the x distance counts, in either direction.
		 Distance = Mathf.Abs(
		Character.transform.position.x - transform.position.x ) ;
		
		// Ground segments are destroyed beyond 65 units from the character, backgrounds beyond
		// 120. Door modules stay, to be moved ahead again.
		if ( Distance > 65 )
		if ( transform.position.y == 0 )
		if ( gameObject.tag != "BGModule" && !ThisIsDoorModule )
		{
		Destroy( gameObject, 0 ) ;
			}
			
			if ( Distance > 120 )
		if ( transform.position.y == 0 )
		if ( gameObject.tag == "BGModule" )
		{
		Destroy( gameObject, 0 ) ;
			
			}
	}

	public virtual	 IEnumerator OnTriggerEnter ( Collider hit )
	{
		if ( BgCoord == new Vector3( 0, 0, 0 ) )
		if ( hit.gameObject.tag == "Player" )
		{
			BgCoord = transform.position ;

			BgCoord.x += 50 ;
			}


		Character = GameObject.Find( "Character" ) ;


		// Spawned lets each segment spawn its successor only once; a door module moved ahead
		// spawns again.
		if ( Spawned == false )
		if ( hit.gameObject.tag == "Player" )
		{


			// The next segment sits 20 units ahead on x, on the ground line.
			Vector3 SpawnCoord = transform.position;
			SpawnCoord.x = transform.position.x + 20;
			SpawnCoord.y = 0;
			SpawnCoord.z = 0;
			
			GameObject SpawnThis = levelAttributes.SpawnWhat[Random.Range( 0, levelAttributes.SpawnWhat.Length )];
			GameObject SpawnThisAir = levelAttributes.SpawnWhatAir[Random.Range( 0, levelAttributes.SpawnWhatAir.Length )];
			
			GameObject SpawnThisAirAtStart = levelAttributes.SpawnWhatAirStart[Random.Range( 0, levelAttributes.SpawnWhatAirStart.Length )];
			GameObject SpawnThisAirAtEnd = levelAttributes.SpawnWhatAirEnd[Random.Range( 0, levelAttributes.SpawnWhatAirEnd.Length )];
			
			SpawnThisBG = levelAttributes.SpawnWhatBG[Random.Range( 0, levelAttributes.SpawnWhatBG.Length )];
			
			// Door modules are existing scene objects found by name; when the numbered one is
			// missing, the lookup falls back to Module101.
			DoorModuleToLoad = "Module" + DoorModuleNumber;
			
			DoorModule = GameObject.Find( DoorModuleToLoad ) ;
			
			if ( DoorModule == null )
			{
				DoorModuleNumber = 101 ; 
				
				DoorModuleToLoad = "Module" + DoorModuleNumber;
				
				DoorModule = GameObject.Find( DoorModuleToLoad );
				}
			
			
			// Trace with groundLevelCount 1 and airLevelCount 1: count 0 spawns ground, 1 moves
			// the door 40 ahead, 2 places the air start, 3 an air piece, 4 the air end and raises
			// time scale; the count then becomes 5, exceeds 4 and resets to 0.
			if ( SpawnCount < groundLevelCount )
			{
				cameraDistance = 21;
				
				Instantiate ( SpawnThis, SpawnCoord, Quaternion.Euler ( 0, 0, 0 ));
				}
			
			if ( SpawnCount == groundLevelCount )
			{
				cameraDistance = 21 ;
				
				// The door module is reused, not instantiated: moved 40 units ahead with Spawned
				// cleared so its own trigger spawns again, and the next cycle looks up the next
				// number.
				DoorModule.transform.position = SpawnCoord + new Vector3( 20, 0, 0 ) ;
				DoorModule.GetComponent<module>().Spawned = false;
				
				DoorModuleNumber++;
				}
			
			if ( SpawnCount == groundLevelCount + 1 )
			{
				cameraDistance = 24;
				
				Instantiate ( SpawnThisAirAtStart, SpawnCoord + new Vector3( 20, 0, 0 ), Quaternion.Euler ( 0, 0, 0 ));
				}
			
			if ( SpawnCount == groundLevelCount + 2 )
			{
				cameraDistance = 22;
				
				Instantiate ( SpawnThisAir, SpawnCoord + new Vector3( 20, 0, 0 ), Quaternion.Euler ( 0, 0, 0 ));
			}
			
			
			if ( SpawnCount > groundLevelCount + 2 )
			if ( SpawnCount < ( groundLevelCount + airLevelCount + 2 ) )
			{
				Instantiate ( SpawnThisAir, SpawnCoord, Quaternion.Euler ( 0, 0, 0 ));
				}
			
			
			if ( SpawnCount == groundLevelCount + airLevelCount + 2 )
			{
				Instantiate ( SpawnThisAirAtEnd, SpawnCoord, Quaternion.Euler ( 0, 0, 0 ));
				
				// Time scale climbs in 0.1 steps; a step taken just below MaxTimeScale can land up
				// to 0.1 above it.
				if ( Time.timeScale < MaxTimeScale )
			Time.timeScale += 0.1f ;
				}
			
			SpawnCount++;
			
			if ( SpawnCount > ( groundLevelCount + airLevelCount + 2 ) )
			{
				SpawnCount = 0;


				groundLevelCount += step;
				airLevelCount += step;
				
				}
			Spawned = true ;

			}


		// Background placement runs on every trigger, including non-player ones, and again two
		// seconds later.
		SpawnBgModule();

		yield return new WaitForSeconds (2);
		
		SpawnBgModule();

		yield return null;
		}
	
	public virtual void SpawnBgModule ()
	{
			// A background is placed only while the cursor is within 81 units of the character,
			// and the cursor then advances 40 units, so each call adds at most one.
			if ( Mathf.Abs( Character.transform.position.x - BgCoord.x ) < 81 )
			{


				SpawnThisBG = levelAttributes.SpawnWhatBG[Random.Range( 0, levelAttributes.SpawnWhatBG.Length )] ;

				Instantiate ( SpawnThisBG, BgCoord, Quaternion.Euler ( 0, 0, 0 ) ) ;
				
				BgCoord.x = BgCoord.x + 40;


				}
		
		}


	public virtual	void OnDrawGizmos ()
	{
		Gizmos.color = new Color(0.5f, 0.5f, 0, 0.5f);
		// Outlines the 20-unit segment length in the editor.
		Gizmos.DrawCube( transform.position, new Vector3( 20, 1, 2 ) ) ;
		
		}

}
