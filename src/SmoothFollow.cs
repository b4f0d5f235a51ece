/*
 * Camera follow. Start sets the camera at SpawnPoint, waits two seconds and then finds
 * "Character", and Update does nothing until then. Each frame it moves so the character appears at
 * viewport (0.5, 0.33), leads by the player's movement, and adds a drifting xOffset plus optional
 * shake. It then smooths x and y at different rates.
 */
using UnityEngine;
using System.Collections;

public class SmoothFollow : MonoBehaviour
{
	
	public float distance = 21;
	
	private float dampTime = 0.5f;
	private float dampTimeCoef = 100.05f;
	public float shift = 0.8f;
	
	private Vector3 velocity = Vector3.zero;
	
	private float ShakeAmpl;
	
	private Transform target;
	
	public bool Shake;
	private GameObject character;
	private Vector3 newPosHorizontal;
	private Vector3 newPosVertical;
	private float xOffset = 0;
	
	private GameObject SpawnPoint;
	
	public IEnumerator Start ()
	{
		SpawnPoint = GameObject.Find("SpawnPoint");

		transform.position = new Vector3(SpawnPoint.transform.position.x,SpawnPoint.transform.position.y+2.5f,-distance);
		
		yield return new WaitForSeconds(2);
		
		character = GameObject.Find("Character");
		target = character.transform;
	}
	
	public void Update ()
	{
		if(character!=null) {
			distance = module.cameraDistance;
			// The upper position is used when SpawnCount is 0 or within two above
			// groundLevelCount. There xOffset drifts down toward 1 at 0.5 per second, and
			// otherwise it rises toward 5.
			if((module.SpawnCount == module.groundLevelCount) || (module.SpawnCount == (module.groundLevelCount + 1)) || (module.SpawnCount == (module.groundLevelCount + 2)) || (module.SpawnCount == 0))
			{
				
				//Upper camera position
				if(xOffset > 1) xOffset -= 0.5f*Time.deltaTime;


			} else {
				
				//Lower camera position
				
				if(xOffset < 5) xOffset += 0.5f*Time.deltaTime;
			}
			
			//ShakeAmpl amplitude of shake on collisions
			if(Shake) ShakeAmpl = 0.1f; else ShakeAmpl = 0;
        
	        Vector3 shake = new Vector3(Random.Range(-ShakeAmpl,ShakeAmpl),Random.Range(-ShakeAmpl,ShakeAmpl), 0);
	        
	        Vector3 point = camera.WorldToViewportPoint(target.position);
			// Adding this world offset to the camera places the target at the chosen viewport
			// point, measured at the target's own depth.
			Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.33f, point.z));
			Vector3 destination = transform.position + delta;
			
			destination.x = destination.x+(PlatformerController.moveDirection.x*0.15f+xOffset);
			// Compresses and raises the height, e.g. 10 becomes 9.4.
			destination.y = destination.y*shift;
			destination.y = destination.y+1.4f;
			destination.z = character.transform.position.z - distance;
			
			// Large vertical gaps shorten the damping. A gap of 4 gives 0.25, so the smooth times
			// become 0.1 and 0.025.
			if(Mathf.Abs(destination.y - transform.position.y) > 1) dampTimeCoef = 1/Mathf.Abs(destination.y - transform.position.y); else dampTimeCoef = 1;
			
			// Both calls share one velocity, and only x is taken from this slower call.
			newPosHorizontal = Vector3.SmoothDamp(transform.position+shake, destination, ref velocity, 0.4f*dampTimeCoef);
			newPosVertical = Vector3.SmoothDamp(transform.position+shake, destination, ref velocity, 0.1f*dampTimeCoef);
			
			Vector3 pos = transform.position;
			pos.x = newPosHorizontal.x;
			pos.y = newPosVertical.y;
			pos.z = newPosVertical.z;
			transform.position = pos;
		}
	}
}
