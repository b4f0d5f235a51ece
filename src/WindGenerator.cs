/*
 * Spawns wind objects near this point while the character is within 50 units on both x and y, one
 * at a time, with Pause seconds between spawns.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class WindGenerator : MonoBehaviour
{
    public GameObject  Wind;
     GameObject  character;
    public bool CanSpawn;
    public float Pause;
     Vector3 WindPos;
     float DeltaX;
     float DeltaY;

   	public WindGenerator(){
		CanSpawn = true ;
	}

    public void Start() // Player hook-up
    {
        character = GameObject.Find("Character");
    }
   
    
    public void Update() // Calculating the distance from player to this point
    {
        DeltaX = Mathf.Abs(transform.position.x - character.transform.position.x);
        DeltaY = Mathf.Abs(transform.position.y - character.transform.position.y);
        if (CanSpawn && DeltaX < 50 && DeltaY < 50) // If spawn is allowed and player is near
        {
            // Cleared before the coroutine starts, so Update starts no new spawn until SpawnWind
            // sets it back after Pause.
            CanSpawn = false;
            StartCoroutine(SpawnWind());
        }
    }

    public IEnumerator SpawnWind()
    {
        WindPos = transform.position;
        // The integer Random.Range leaves out its maximum, so x offsets run from -30 to -1, y from
        // -8 to 7 and z from 2 to 9.
        WindPos.x += Random.Range(-30, 0); // Calculate the spread
        WindPos.y += Random.Range(-8, 8);
        WindPos.z += Random.Range(2, 10);
        Instantiate(Wind, WindPos, Quaternion.Euler(0, 0, 0));

        yield return new WaitForSeconds(Pause); //pause
        CanSpawn = true;
    }
}
