/*
 * Marks at start whether the shop's booster with this ID is active.
 */
using UnityEngine;


[System.Serializable]
public class Display_ActivatedBoosters : MonoBehaviour
{
public int ID;



public Display_ActivatedBoosters()
{
	ID = 1;
}


public virtual void Start ()
{
// An active booster keeps offset zero, and an inactive one is shifted down half the texture; IDs
// outside 1 to 3 change nothing.
if (ID == 1 && shop.Booster1 == true) renderer.material.mainTextureOffset = new Vector2 (0, 0); 
        	else if(ID == 1) renderer.material.mainTextureOffset = new Vector2 (0, -.5f); 
        	
if (ID == 2 && shop.Booster2 == true) renderer.material.mainTextureOffset = new Vector2 (0, 0); 
 	else if(ID == 2) renderer.material.mainTextureOffset = new Vector2 (0, -.5f);
 	
if (ID == 3 && shop.Booster3 == true) renderer.material.mainTextureOffset = new Vector2 (0, 0); 
    else if(ID == 3) renderer.material.mainTextureOffset = new Vector2 (0, -.5f);		
}
}
