using UnityEngine;
using System.Collections;

/// <summary>
/// Контроллер анимаций для бота
/// </summary>
[RequireComponent(typeof(Animation))]
public class BotAnimations : MonoBehaviour
{
	
	//частицы атаки 2
	public GameObject fxAttack2;
	
	//частицы атаки 1
	public GameObject fxAttack1;
	
	//частицы смерти
	public GameObject fxDeath;
	
	//корневой объект бота
	public GameObject botRoot;
	
	//префаб на замену
	public GameObject Replace;
	
	/// <summary>
	/// Слой ходьбы
	/// </summary>
	private int WalkLayer = 1;
	
	/// <summary>
	/// Слой перехвата
	/// </summary>
	private int HitLayer = 2;
	
	/// <summary>
	/// Установка анимации
	/// </summary>
	/// <param name="target">
	/// A <see cref="AnimationState"/>
	/// </param>
	/// <param name="wrap">
	/// A <see cref="WrapMode"/>
	/// </param>
	/// <param name="layer">
	/// A <see cref="System.Int32"/>
	/// </param>
	private void SetupAnimation(AnimationState target, WrapMode wrap, int layer)
	{
		// Clips absent from the Animation component are skipped, so a bot may lack walk_left,
		// walk_right or damage.
		if(target)
		{
			target.wrapMode = wrap;
			target.layer = layer;
		}	
	}
	
	public void Start ()
	{
		// Hit clips sit on a higher layer than the walk loops so they override walking while they
		// play; Once lets walking show again after they end.
		SetupAnimation(animation["attack1"], WrapMode.Once, HitLayer);
		SetupAnimation(animation["attack2"], WrapMode.Once, HitLayer);
		SetupAnimation(animation["damage"], WrapMode.Once, HitLayer);
		SetupAnimation(animation["death"], WrapMode.Once, HitLayer);
		SetupAnimation(animation["walk"], WrapMode.Loop, WalkLayer);
		
		SetupAnimation(animation["walk_left"], WrapMode.Loop, WalkLayer);
		SetupAnimation(animation["walk_right"], WrapMode.Loop, WalkLayer);
		
	}
	
	public IEnumerator Attack1()
	{
		animation.Play("attack1");
		//частицы АТАКИ 1
		Instantiate(fxAttack1, transform.position, transform.rotation);
		// Ends only after the clip length, so anyone yielding on it waits for the whole attack.
		yield return new WaitForSeconds(animation["attack1"].length);
	}
	
	public IEnumerator Attack2()
	{
		animation.Play("attack2");
		//частицы АТАКИ 2
		Instantiate(fxAttack2, transform.position, transform.rotation);
		yield return new WaitForSeconds(animation["attack2"].length);
	}
	
	public void Damage ()
	{
		if(animation["damage"]) animation.Play("damage");
	}
	
	public IEnumerator Death ()
	{
		animation.Stop();
		animation.Play("death");
		
		// Coins are added as soon as the death starts, before the clip has finished.
		levelAttributes.coins += 25;
		
		
		yield return new WaitForSeconds(animation["death"].length);
		//Эффекты
		Instantiate(fxDeath, transform.position, transform.rotation);
		if(Replace) Instantiate(Replace,transform.position,transform.rotation);
		// Destroys the whole bot root, not just this object, once the death clip length has
		// passed.
		Destroy(botRoot);
	}
}
