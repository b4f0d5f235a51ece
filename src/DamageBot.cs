using UnityEngine;

/// <summary>
/// Бот - повреждение
/// </summary>
[RequireComponent(typeof(Collider))]
public class DamageBot : MonoBehaviour 
{
	/// <summary>
	/// Бот
	/// </summary>
	public GameObject bot;
	
	/// <summary>
	/// Контроллер объекта бота
	/// </summary>
	public Bot controller;
	
	
	/// <summary>
	/// Контроллер анимаций бота
	/// </summary>
	public BotAnimations animations;
	
	/// <summary>
	/// Здоровье бота
	/// </summary>
	public int health = 1;
	
	public AudioClip Sound_death;
	
	/// <summary>
	/// Статус живости
	/// </summary>
	private bool alive = true;
    
    /// <summary>
    /// Повреждение бота
    /// </summary>
    /// <param name="dmg">
    /// A <see cref="System.Int32"/>
    /// </param>
	public void Damage (int dmg)
	{
		// Any value of 0 or below counts as dead; with the default health of 1, a single hit of 1
		// kills.
		health -= dmg;
		
		if(health > 0)
			animations.Damage();
		else if(alive) {
			alive = false;
			AudioSource.PlayClipAtPoint(Sound_death, transform.position,levelAttributes.VolSound);
			// Runs on the animations component, where Death later destroys botRoot.
			animations.StartCoroutine(animations.Death());
		}
	}
}
