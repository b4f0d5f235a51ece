/*
 * Shows this icon only while ListOfUpgrades.SelectedUpgrade equals IconNumber, and rechecks this
 * every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class Upgrade_Icon : MonoBehaviour
{
	public int IconNumber;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (ListOfUpgrades.SelectedUpgrade == IconNumber)
		{
			renderer.enabled = true;
		}
		else
		{
			renderer.enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
