/*
 * Walks a bot back and forth between two marker transforms with a CharacterController and turns
 * its mesh toward the walking direction. Awake orders the markers so targetA is the left one.
 * Start puts the bot at targetA's depth and aims it at targetB. Update reverses the leg whenever
 * the bot's x passes either marker. Damage and death callbacks play clips and forward to
 * BotAnimations, and attacks pick an animation by which side of the bot the hit object is on.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Bot/Controller")]
[RequireComponent(typeof(Health))]
public class Bot : MonoBehaviour, IHealthListener
{
	/// <summary>
	/// Скорость бота
	/// </summary>
	public float speed = 5;
	/// <summary>
	/// Scales every move, so the default speed of 5 gives 2.5 units per second along the leg.
	/// </summary>
	private float SPEED_MULTIPLIER = 0.5f;
	
	/// <summary>
	/// Корень первой цели
	/// А также левая перемычка
	/// </summary>
	public Transform targetA;
	
	/// <summary>
	/// Корень второй цели
	/// А также правая перемычка
	/// </summary>
	public Transform targetB;
	
	/// <summary>
	/// Текущая цель
	/// </summary>
	private Transform curTarget;
	
	/// <summary>
	/// Структура направления движения бота
	/// </summary>
	private Vector3 moveDirection = Vector3.forward;
	
	/// <summary>
	/// контроллер персонажа
	/// </summary>
	private CharacterController controller;
	
	/// <summary>
	/// Контроллер анимаций
	/// </summary>	
	public BotAnimations animations;
	
	/// <summary>
	/// Звук смерти
	/// </summary>
	public AudioClip death_sound;
	
	/// <summary>
	/// Звук получения урона
	/// </summary>
	public AudioClip damage_sound;
	
	public bool isFlying = false;
	
	public bool oneSided = false;
	
	public GameObject mesh;
	
	private bool disabled = false;
	
	public void Awake() 
	{ 
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		// After this swap targetA has the smaller x, which Update's bounds checks and
		// goingLeft/goingRight depend on.
		if(targetB.position.x < targetA.position.x) {
			Transform right = targetA;
			targetA = targetB;
			targetB = right;
		}
		((Health)gameObject.GetComponent(typeof(Health))).listener = this;
	}
	
	/// <summary>
	/// Putting the bot exactly on the start marker's x leaves it between both bounds, so the leg is
	/// not reversed again on the next frame.
	/// </summary>
	private void InitForTarget(Transform start, Transform target) 
	{
		float x = start.position.x;
		Vector3 pos = transform.position;
		pos.x = x;
		transform.position = pos;
		
		curTarget = target;
		// Includes the markers' y and z difference, so flying bots follow a sloped line between
		// them.
		moveDirection = target.position - start.position;
		moveDirection.Normalize();
	}
	
	public void Start ()
	{
		float z = targetA.position.z;
		Vector3 pos = transform.position;
		pos.z = z;
		transform.position = pos;
		float angle = (!oneSided) ? 0 : 180;
		Quaternion rot = mesh.transform.rotation;
		rot.y = angle;
		mesh.transform.rotation = rot;
		
		InitForTarget(targetA, targetB);	
		
		// A bot started within three seconds of level load stays disabled, and this class never
		// clears the flag.
		if(Time.timeSinceLevelLoad<3) disabled = true;
	}
	
	public void Update () 
	{
		if(!disabled) {
			float x = transform.position.x;
			if(x > targetB.transform.position.x)
			{
				InitForTarget(targetB, targetA);
				if(oneSided) mesh.animation.Play("walk_left");
			} else if(x < targetA.transform.position.x)
			{
				InitForTarget(targetA, targetB);
				if(oneSided) mesh.animation.Play("walk_right");
			}
			
			// Grounded bots replace the y part with a fixed downward push each frame. With
			// direction (1,0,0) and speed 5 they move by (2.5, -24.5, 0) per second.
			if(!isFlying)
			moveDirection.y = -9.8f;
			controller.Move(moveDirection * speed * SPEED_MULTIPLIER * Time.deltaTime);
			if(!oneSided) {
				// Tilts the look direction slightly toward negative z in proportion to horizontal
				// motion, so the turned mesh is angled a little off the path.
				Vector3 dir = new Vector3(moveDirection.x, moveDirection.y, -0.15f*Mathf.Abs(moveDirection.x));
				Quaternion curRot = Quaternion.Slerp(mesh.transform.rotation, Quaternion.LookRotation(dir), Time.deltaTime * speed);
				curRot.x = curRot.z = 0;
				mesh.transform.rotation = curRot;
			}
		}
	}
	
	public bool goingLeft {
		get { return curTarget == targetA; }	
	}
	
	public bool goingRight {
		get { return curTarget == targetB; }	
	}
	
	public void OnInflictDamage (GameObject collider, GameObject target)
	{
		float targetX = target.transform.position.x;
		float colliderX = collider.transform.position.x;
		// The hit object is ahead when it lies on the side the bot walks toward. Going left with
		// collider x 3 and target x 1, targetAhead is true and Attack1 plays.
		bool targetAhead = goingLeft && colliderX > targetX || goingRight && colliderX < targetX;
		
		if(targetAhead)
			animations.StartCoroutine(animations.Attack1());
		else
			animations.StartCoroutine(animations.Attack2());
	}
	
	public void OnDamage (int dmg)
	{
			if(damage_sound!=null) AudioSource.PlayClipAtPoint(damage_sound, transform.position, levelAttributes.VolSound);
			animations.Damage();
	}
	
	public void OnDeath ()
	{
		if(death_sound!=null) AudioSource.PlayClipAtPoint(death_sound, transform.position, levelAttributes.VolSound);
		animations.StartCoroutine(animations.Death());
	}
	
	
	/// <summary>
	/// Health gains need no reaction from the bot.
	/// </summary>
	public void OnHealthUp (int add)
	{
		
	}
	
	//рендерим зоны патрулирования
    public void OnDrawGizmos ()
    {
    	// Draws half-transparent red cubes on both markers and a yellow line for the patrol path
    	// in the editor.
    	Gizmos.color = new Color(1,0,0,0.5f);
    	Gizmos.DrawCube(targetA.transform.position,new Vector3(1,1,1));
    	Gizmos.color = new Color(1,0,0,0.5f);
    	Gizmos.DrawCube(targetB.transform.position,new Vector3(1,1,1));
    	
    	Gizmos.color = new Color(1,1,0,1);
    	Gizmos.DrawLine(targetA.transform.position, targetB.transform.position);
    }   
}
