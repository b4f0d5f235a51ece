using UnityEngine;

/// <summary>
/// класс определения коллизии для бота
/// </summary>
[AddComponentMenu("Scripts/Bot/Collider")]
[RequireComponent(typeof(Collider))]
public class BotCollider : MonoBehaviour
{
	
	/// <summary>
	/// здоровье	
	/// </summary>
	public Health health;
	
	/// <summary>
	/// контроллер
	/// </summary>
	public Bot controller;
	
	
	public void Start ()
	{
		// The Enemy tag is set at Start, not left to the prefab.
		gameObject.tag = "Enemy";
	}
	
	public void TakeDamage (int dmg)
	{
		health.StartCoroutine(health.Damage(1));
	}	
	
	public void InflictDamage (GameObject target)
	{
		// Passes this collider so Bot can compare its x with the target's to pick the attack.
		controller.OnInflictDamage(gameObject, target);
	}
}
