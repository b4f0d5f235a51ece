/*
 * Once at startup, shows the object only if its parent sits at world height zero.
 */
using UnityEngine;

[System.Serializable]
public class toggle_object : MonoBehaviour
{
	public void Start ()
	{
		if (transform.parent.position.y != 0)gameObject.active = false;
		else gameObject.active = true;
	}
	
	public void Update ()
	{
	}
}
