/*
 * Callbacks for damage and healing amounts, plus a death notification.
 */
using UnityEngine;

public interface IHealthListener
{
	void OnDamage(int dmg);
	void OnHealthUp(int add);		
	void OnDeath();	
}
