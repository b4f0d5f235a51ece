/*
 * Tracks the player's current and maximum health and saves the current value under the PlayerPrefs
 * key "TransferHealth" on each change, so the next level can restore it. Changes are reported to
 * the listener, which must be assigned before Damage or HealthUp runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Scripts/Entity/Health")]
public class Health : MonoBehaviour {
	
	public int health;
	public IHealthListener listener;
	public int _maxHealth;
	
	public int  maxHealth {
		get {
			return _maxHealth;
		}
	}
	
	public void  Start()
	{
		// A missing key reads as 0, so the maximum falls back to 1. Outside "Level_01" the saved
		// health is restored and raised to at least 1.
		_maxHealth = PlayerPrefs.GetInt("Upgrade1");
		if(_maxHealth == 0) _maxHealth = 1;
		if(Application.loadedLevelName != "Level_01")
		{
			health = PlayerPrefs.GetInt("TransferHealth");
			if(health < 1) health = 1;
		print(health);
		}
	}
	
	public void  Reset()
	{
	}
	
	/// <summary>
	/// Runs as a coroutine. On death it waits one second before setting levelFinished, and only
	/// then saves the health.
	/// </summary>
	public IEnumerator Damage (int dmg)
	{
		health -= dmg;
		if (health > 0) {
			listener.OnDamage(dmg);
		}
		else {
			listener.OnDeath();
			yield return new WaitForSeconds(1);
			levelAttributes.levelFinished = true;
		}
		
		PlayerPrefs.SetInt("TransferHealth", health);
	}
	
	public bool  HealthUp(int add)
	{
		if (health < _maxHealth) {
			// Clamped to the maximum, so the listener hears the real gain: health 2, max 3, add 5
			// gives 3 and fixedAdd 1.
			int newHealth = Mathf.Min(health + add, _maxHealth);
			int fixedAdd = newHealth - health;
			health = newHealth;
			listener.OnHealthUp(fixedAdd);
			
		PlayerPrefs.SetInt("TransferHealth", health);
		
			return true;
		}
		return false;
	}
}
