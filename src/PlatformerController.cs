/*
 * Moves the player with a CharacterController in a side-on plane: x comes from the static
 * direction, z is pinned to the SpawnPoint's z, and y is built from jump and fall terms. Update
 * runs one of two branches, a jump and double-jump branch or, when airMode is set, a branch where
 * holding jump raises gravityForce; neither runs once the level is finished or its end is reached.
 * Start parks the player 50 units above the spawn, waits 2 s, then Spawn starts the run. Many
 * fields are static and shared with other scripts, and the class answers Health's listener
 * callbacks.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(Health))]
[AddComponentMenu("Scripts/Character/PlatformerController")]
public class PlatformerController : MonoBehaviour, IHealthListener
{
	public PlatformerPlayerAnimation animations;
	float speed = 7;
	float boost = 1;
	public float verticalNormalForce = 4.2F;
	public float additiveNormalCoeff = 4;
	public float additiveCoeff;
	public float verticalForce;
	[System.NonSerialized]
	public static float direction = 1;
	Transform spawnPoint;
	CharacterController controller;
	[System.NonSerialized]
	public static Vector3 moveDirection = Vector3.forward;
	Vector3 currentMove = Vector3.forward;
	public bool jumped;
	public bool dblJumped;
	public static bool grounded = false;
	public static float jump;
	public static bool falling = true;
	
	public bool groundCollision;
	public static bool canHurt = true;
	public bool notInTrigger = true;
	private Quaternion characterRotation;
	public float fallcoeff = 0.8F;
	public GameObject mesh;
	public GameObject animatedMesh;
	public static float friction = 1;
	
	/// <summary>
	/// Flips between 0 and 1 each frame to nudge moveDirection.x by plus or minus 0.0001.
	/// </summary>
	int move;
	Vector3 lookDirection = Vector3.forward;
	public bool wantToJump;
	public bool onJumpPlatform;
	public AudioClip Sound_jump1;
	public AudioClip Sound_jump2;
	public AudioClip Sound_walk;
	public AudioClip Sound_damage;
	public AudioClip Sound_death;

	public void  Awake()
	{
		// With the forces at their normal values the jump terms in Update are 0, so no upward push
		// exists before a jump.
		additiveCoeff = additiveNormalCoeff;
		verticalForce = verticalNormalForce;
	}

	public IEnumerator  Start()
	{
		// Both flags start set, so no jump is possible until the first landing clears them.
		jumped = true;
		dblJumped = true;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		spawnPoint = GameObject.Find("SpawnPoint").transform;
		
		direction = 0;
		Vector3 position = transform.position;
		position.x = spawnPoint.position.x;
		transform.position = position;
		position = transform.position;
		position.y = spawnPoint.position.y + 50;
		transform.position = position;
		// Only indices 0 to 3 exist; a missing key reads 0 and gives 0.6.
		VerticalSpeed = VerticalSpeedLevels[PlayerPrefs.GetInt("Upgrade3")];
		yield return new WaitForSeconds(2F);
		StartCoroutine(Spawn());
	}
	
	public void  Checkpoint()
	{
		spawnPoint = GameObject.Find("SpawnPoint").transform;
	}
	
	public static bool airMode = false;
	
	public IEnumerator  Spawn()
	{
		levelAttributes.HaveKey = false;
		airMode = false;
		Player.health.Reset();
		transform.position = spawnPoint.position;
		moveDirection = new Vector3 (0,0,0);
		moveDirection = transform.TransformDirection(moveDirection);
		Quaternion meshRotation = mesh.transform.rotation;
		meshRotation.y = 2;
		mesh.transform.rotation = meshRotation;
		yield return new WaitForSeconds(0.2F);
		// Horizontal motion stays at 0 until this point, 0.2 s after respawning.
		PlatformerController.direction = 1;
	}
	
	public float gravityForce = 0F;
	int switcher;
	public void  Update()
	{
		// touchJump holds "null", "touched", "still_touched" or "untouched". Downgrading "touched"
		// before reading new touches makes a fresh touch count as a press for exactly one frame.
		if(touchJump == "touched") touchJump = "still_touched";
		foreach (Touch touch in Input.touches)
		{
		if (touch.phase == TouchPhase.Began) touchJump = "touched";
		if (touch.phase == TouchPhase.Ended) touchJump = "untouched";
		}
		
		if(spawnPoint == null) spawnPoint = GameObject.Find("SpawnPoint").transform;
		
		// Pins z to the spawn point each frame.
		Vector3 position = transform.position;
		position.z = spawnPoint.position.z;
		transform.position = position;
		
		
		if(!airMode && !levelAttributes.levelFinished && !levelAttributes.reachedEnd)
		{
			
		if(Mathf.Abs(moveDirection.x) > 0.4F && Mathf.Abs(moveDirection.x) < 0.6F && grounded)
		{
				animations.StartWalk();
		}

		// Grounded needs all three: the controller's own flag, a surface normal above 0.4 from
		// OnControllerColliderHit, and notInTrigger. DidLand plays only if fallcoeff has grown
		// past 0.85 during a fall.
		if (controller.isGrounded && groundCollision && notInTrigger) 
		{
			if(fallcoeff > 0.85F) animations.DidLand();
			jumped = false;
			dblJumped = false;
			grounded = true;
			fallcoeff = 0.8F;
			verticalForce = verticalNormalForce;
			additiveCoeff = additiveNormalCoeff;
			}
		else
		{
			grounded = false;
		}
		
		// With an unrotated transform, direction 1 gives x = 7 after scaling by speed.
		moveDirection = new Vector3(direction, 0,spawnPoint.transform.position.z);
		moveDirection = transform.TransformDirection(moveDirection);
		moveDirection *= speed;
		if(move == 0)
		{
			moveDirection.x += 0.0001F;
			move = 1;
		}
		else
		{
			move = 0;
			moveDirection.x -= 0.0001F;
		}
		
		if(jumped) {moveDirection.x *= 1.1F;}

		if (Input.GetButtonDown("Jump") || touchJump == "touched") {
			
			// A ground jump. Setting verticalForce to 0 makes the jump term 4.2² − 0 = 17.6, so y
			// starts at −8.8 + 17.6 = 8.8. On ice, friction goes from 0.2 to 0.4.
			if (jumped == false && !falling) {
				if(Mathf.Abs(friction) < 1)
				{
					friction = 0.4F;
				}
				
				AudioSource.PlayClipAtPoint(Sound_jump1, transform.position, levelAttributes.VolSound);
				
				animations.DidJump();
				verticalForce = 0;
				
				
				StartCoroutine(CheckJump());
			}
		}
			
		if (Input.GetButtonDown("Jump") || touchJump == "touched") {
			// Pressing jump while falling without having jumped, such as after walking off a
			// ledge, uses up the double jump.
			if (jumped == false && falling) {
				AudioSource.PlayClipAtPoint(Sound_jump2, transform.position, levelAttributes.VolSound);
				
				animations.DidDblJump();
				dblJumped = true;
				verticalForce = 0;
				
				
				fallcoeff = 0.8F;
				StartCoroutine(CheckJump());
				friction = 1;
			}
		}
		
		// Release marks the jump as spent, which later allows the double jump in the block below.
		if (Input.GetButtonUp("Jump") || touchJump == "untouched" ) 
		{
			jumped = true;
			touchJump = "null";
		}
		
		// Set by stomping an enemy; produces a bounce without player input.
		if(wantToJump)
		{
			DoJump();
				verticalForce = 0;
				StartCoroutine(CheckJump());
				wantToJump = false;	
		}
		
		if (Input.GetButtonDown("Jump") || touchJump == "touched") 
		{
			if (dblJumped == false && jumped == true) 
			{
				AudioSource.PlayClipAtPoint(Sound_jump2, transform.position, levelAttributes.VolSound);
				
				animations.DidDblJump();
				dblJumped = true;
				verticalForce = 0;
				fallcoeff = 0.8F;
			}
		}
		
		
		// Each falling frame raises fallcoeff by 2% up to 1.3, so the downward term grows from
		// −8.8 toward −14.3.
		if(moveDirection.y >= 9 || grounded || jumped)
		{
			falling = false;
		}
		else
		{
			falling = true;
			if(fallcoeff < 1.3F) 
			{
				fallcoeff *= 1.02F;
				friction = 1;
			}
		}
		
			// DoJump drives verticalForce down from 0, and the term shrinks to 0 as
			// |verticalForce| nears 4.2. For example, −2 gives 17.64 − 4 = 13.6 after rounding to
			// one decimal. jump2 stays 0 while additiveCoeff equals its normal value.
			jump = Mathf.Round(((verticalNormalForce*verticalNormalForce)-(verticalForce*verticalForce))*10)/10;
			float jump2 = Mathf.Round(((additiveNormalCoeff*additiveNormalCoeff)-(additiveCoeff*additiveCoeff))*10)/10;
		
			moveDirection.y = (fallcoeff * -11)+jump+jump2;
		
			if(Player.CurHealth() > 0)
			{
			
			// Only x is smoothed. The factor 50·friction²·dt is about 0.83 at 60 fps on normal
			// ground but about 0.03 on ice, which makes the player slide.
			currentMove = Vector3.Lerp(currentMove, moveDirection, (50*friction*friction)*Time.deltaTime);
			currentMove.y = moveDirection.y;
			currentMove.z = moveDirection.z;
		
			
			controller.Move(currentMove * Time.deltaTime);
			}
		
			if((direction > 0 || direction < 0) && Player.CurHealth() > 0)
		{
			lookDirection = moveDirection;
			// The −0.01 keeps the look vector nonzero when x is 0.
			lookDirection.z = -Mathf.Abs(lookDirection.x*0.4F)-0.01F;
			Quaternion rot = Quaternion.Slerp(mesh.transform.rotation, Quaternion.LookRotation(lookDirection), Time.deltaTime * speed * 3);
			rot.x = 0;
			rot.z = 0;
			mesh.transform.rotation = rot;
		}
		// Advances the jump curve every frame while airborne from a jump.
		if(jumped || dblJumped)
		{
			DoJump();
		}
		if(onJumpPlatform)
		{
		animations.DidJump2();
		onJumpPlatform = false;
		}
			
		}
		
		
		else if (!levelAttributes.levelFinished && !levelAttributes.reachedEnd)
		{
			
		if(Mathf.Abs(moveDirection.x) > 0.4F && Mathf.Abs(moveDirection.x) < 0.6F && grounded)
		{
				animations.StartWalk();
		}

		if (controller.isGrounded && groundCollision && notInTrigger) 
		{
			if(fallcoeff > 0.85F) animations.DidLand();
			jumped = false;
			dblJumped = false;
			grounded = true;
			fallcoeff = 0.8F;
			verticalForce = verticalNormalForce;
			additiveCoeff = additiveNormalCoeff;
			}
		else
		{
			grounded = false;
		}
		
		// Air mode runs horizontally at 1/1.1 of the normal speed.
		moveDirection = new Vector3(direction/1.1F, 0, spawnPoint.transform.position.z);
		moveDirection = transform.TransformDirection(moveDirection);
		moveDirection *= speed;
		if(move == 0)
		{
			moveDirection.x += 0.0001F;
			move = 1;
		}
		else
		{
			move = 0;
			moveDirection.x -= 0.0001F;
		}
		
		// The change is per frame and not scaled by time. It is checked before adding, so it can
		// overshoot: 5.9 + 0.6 reaches 6.5.
		if(Input.GetButton("Jump") || touchJump == "still_touched" ) 
		{
		animations.DidJump();
		
			if(gravityForce < 6)
			{
			gravityForce += VerticalSpeed;
			}
		}
		else
		{
			if(gravityForce > -3)
			{
			gravityForce -= VerticalSpeed;
			}	
		}
		
		if(wantToJump)
		{
		animations.DidJump();
		DoJump();
				verticalForce = 0;
				StartCoroutine(CheckJump());
				wantToJump = false;	
		}
		
			jump = Mathf.Round(((verticalNormalForce*verticalNormalForce)-(verticalForce*verticalForce))*10)/10;
			float jump2 = Mathf.Round(((additiveNormalCoeff*additiveNormalCoeff)-(additiveCoeff*additiveCoeff))*10)/10;
		
			// With no jump active, holding at 6 gives y = 5 and releasing at −3 gives y = −4.
			moveDirection.y = gravityForce -1+jump+jump2;
		
		
		if(moveDirection.y >= 0 || grounded || jumped)
		{
			falling = false;
		}
		else
		{
			falling = true;
			if(fallcoeff < 1.3F) 
			{
				fallcoeff *= 1.02F;
			}
		}
			if(Player.CurHealth() > 0)
			{
			// Unlike normal mode, motion is applied directly without smoothing.
			controller.Move(moveDirection * Time.deltaTime);
			}
		
			if((direction > 0 || direction < 0) && Player.CurHealth() > 0)
		{
			lookDirection = moveDirection;
			lookDirection.z = -Mathf.Abs(lookDirection.x*0.4F)-0.01F;
			Quaternion rot = Quaternion.Slerp(mesh.transform.rotation, Quaternion.LookRotation(lookDirection), Time.deltaTime * speed * 1);
			rot.x = 0;
			rot.z = 0;
			mesh.transform.rotation = rot;
		}
		if(jumped || dblJumped)
		{
			DoJump();
		}
		if(onJumpPlatform)
		{
		animations.DidJump2();
		onJumpPlatform = false;
		}
		
		}
		
		if(levelAttributes.reachedEnd)
		{
			Destroy(mesh, 0);
		}
	}
	
	float VerticalSpeed;
	/// <summary>
	/// Indexed by the "Upgrade3" setting; it gives the per-frame change of gravityForce in air
	/// mode.
	/// </summary>
	float[] VerticalSpeedLevels = new float[4]{0.6F, 0.6F, 0.7F, 0.9F};
	
	
	/// <summary>
	/// Waits about one frame. If still airborne, it marks the jump as spent so a further press
	/// becomes the double jump.
	/// </summary>
	public  IEnumerator CheckJump()
	{
	yield return new WaitForSeconds(Time.deltaTime);
		if (grounded == false) 
		{
		jumped = true;
		}
	}
	
	public void DoJump()
	{
		if(fallcoeff < 1.3F) 
		{
			// Grows fallcoeff by a factor of 1 + dt per call, capped near 1.3.
			fallcoeff *= 1+Time.deltaTime;
		}
		// Holding jump drains verticalForce at 4.8/s and releasing drains it at 9/s, so holding
		// gives a longer, higher arc. Once the magnitude reaches 4.2 it snaps back and the jump
		// term returns to 0.
		if(Mathf.Abs(verticalForce) < verticalNormalForce)
		{
			if(Input.GetButton("Jump") || (touchJump == "still_touched" && jumped == true))
			{
			verticalForce-= 4.8F*Time.deltaTime;
			}
			else
			{
			verticalForce-= 9*Time.deltaTime;
			}
		}
		else
		{
			verticalForce = verticalNormalForce;
		}

		if(Mathf.Abs(additiveCoeff) < additiveNormalCoeff)
		{
		additiveCoeff-= 6*Time.deltaTime;
		}
		else
		{
		additiveCoeff = additiveNormalCoeff;
		}

		if(grounded == true)
		{
		verticalForce = verticalNormalForce;
		additiveCoeff = additiveNormalCoeff;
		}

	}
	
	
	public void  OnSpikes(spikes target)
	{
		// Starts Health.Damage(1) as a coroutine on Player.health.
		Player.health.StartCoroutine(Player.health.Damage(1));
	}
	
	public void  OnControllerColliderHit(ControllerColliderHit hit)
	{
		Vector3 normal = hit.normal;
		GameObject go = hit.gameObject;
		string hitTag = go.tag;
		
		if (hitTag=="Enemy")
		{
			BotCollider target = (BotCollider)go.GetComponent(typeof(BotCollider));
		// Side hits (normal.y ≤ 0.5) hurt the player only when the enemy is strictly to the right
		// and canHurt is set. An enemy to the left, or any hit from above, damages the enemy and
		// bounces the player. An enemy at exactly the same x causes nothing.
		if((normal.y <= 0.5F))
		{
		if(go.transform.position.x >= transform.position.x)
		{
			if(canHurt)
			{
			if(go.transform.position.x > transform.position.x)
			{
			target.InflictDamage(gameObject);
			Player.health.StartCoroutine(Player.health.Damage(1));
			}
			}
		}
		else
		{
		target.TakeDamage(1);
		wantToJump = true;
		}
		}
		else
		{
		target.TakeDamage(1);
		wantToJump = true;
		}
		}

		// Every hit overwrites friction, so it reflects the last surface touched.
		if (hitTag=="Ice")
		{
		friction = 0.2F;
		}
		else
		{
		friction = 1;
		}
		
		if (normal.y > 0.4F) 
		{
			groundCollision = true;
		}
		else
		{
			groundCollision = false;
		}
	}
	
	/// <summary>
	/// Ends the 2 s period without damage that OnDamage starts. canHurt is static, so it is shared.
	/// </summary>
	public IEnumerator  safeTime()
	{
		yield return new WaitForSeconds(2);
		canHurt = true;
	}
	
	public void  SwitchModeAir()
	{
		airMode = true;
		// Restarts the animation component so it can pick up the new mode.
		animations.Start();
	}
	
	public void  SwitchModeNormal()
	{
		airMode = false;
		animations.Start();
	}
	
	public void  OnDamage(int dmg)
	{
		canHurt = false;
		AudioSource.PlayClipAtPoint(Sound_damage, transform.position, levelAttributes.VolSound);
		animations.TookDamage();
		StartCoroutine(safeTime());
	}
	
	public void  OnDeath()
	{
		AudioSource.PlayClipAtPoint(Sound_death, transform.position, levelAttributes.VolSound);
		animations.TookDamage();
		StartCoroutine(DoDeath());
	}
	
	public void  OnHealthUp(int add)
	{
	}
	
	/// <summary>
	/// Plays the death clip and waits one second. Health handles finishing the level.
	/// </summary>
	public IEnumerator  DoDeath()
	{
		AudioSource.PlayClipAtPoint(Sound_death, transform.position, levelAttributes.VolSound);
		yield return new WaitForSeconds(1F);
	}
	
	///Control mobile
		
		public string touchJump = "null";
}
