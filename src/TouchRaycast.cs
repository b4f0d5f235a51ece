using UnityEngine;


[System.Serializable]
public class TouchRaycast : MonoBehaviour {
    public TouchRaycast()
    {
	
    }

public virtual void Update () {
	RaycastHit hit = new RaycastHit();
	
	// Each touch is handled separately, so several fingers that begin on the same frame can each
	// hit a different object.
	for (int i = 0; i < Input.touchCount; ++i) 
	{
		
		if (Input.GetTouch(i).phase == TouchPhase.Began) 
		{
			// Construct a ray from the current touch coordinates
			Ray ray = camera.ScreenPointToRay (Input.GetTouch(i).position);
			// Only the nearest collider receives OnMouseDown; a hit object without that method
			// makes SendMessage log an error.
			if (Physics.Raycast (ray, out hit)) 
				//send message is looking for a function in the game object and calls it.
				hit.transform.gameObject.SendMessage("OnMouseDown"); 
		}
		
	}

}
}
