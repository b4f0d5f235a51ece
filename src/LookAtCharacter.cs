/*
 * Every frame turns this object smoothly toward the object named "Character", which Start looks up
 * once.
 */
using UnityEngine;

public class LookAtCharacter : MonoBehaviour 
{
	private GameObject character;
	private Vector3 characterPos;
	
	public void Start () 
	{
		character = GameObject.Find("Character");
	}
	
	public void Update () 
	{	
		characterPos = character.transform.position;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(characterPos - transform.position), Time.deltaTime*6);
	}
}
