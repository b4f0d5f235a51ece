/*
 * Shows upgrade progress by holding the upgrade_progress clip paused at a time that eases toward a
 * target chosen by the selected upgrade's stored level. Level 0 hides the bar, level 1 targets the
 * start, level 2 targets half the clip length, and level 3 targets the full length.
 */
using System;
using UnityEngine;

[Serializable]
public class Upgrade_Bar : MonoBehaviour
{
	private float AnimTime;

	private float CurrentTime;

	private float yVelocity;

	public GameObject Bar;

	public GameObject Fill1;

	public GameObject Fill2;

	public virtual void Start()
	{
		AnimTime = animation["upgrade_progress"].length;
	}

	public virtual void Update()
	{
		animation.Play();
		// Speed 0 freezes playback, so setting time scrubs the clip to CurrentTime.
		animation["upgrade_progress"].speed = 0f;
		animation["upgrade_progress"].time = CurrentTime;
		if (PlayerPrefs.GetInt("Upgrade" + ListOfUpgrades.SelectedUpgrade) == 0)
		{
			AnimTime = 0;
			Bar.renderer.enabled = false;
			Fill1.renderer.enabled = false;
			Fill2.renderer.enabled = false;
		}
		else
		{
			Bar.renderer.enabled = true;
			Fill1.renderer.enabled = true;
			Fill2.renderer.enabled = true;
		}
		if (PlayerPrefs.GetInt("Upgrade" + ListOfUpgrades.SelectedUpgrade) == 1)
		{
			AnimTime = 0;
		}
		if (PlayerPrefs.GetInt("Upgrade" + ListOfUpgrades.SelectedUpgrade) == 2)
		{
			AnimTime = animation["upgrade_progress"].length / 2;
		}
		if (PlayerPrefs.GetInt("Upgrade" + ListOfUpgrades.SelectedUpgrade) == 3)
		{
			AnimTime = animation["upgrade_progress"].length;
		}
		// The smoothing time is 20 times the frame time, for example about 0.33 s at 60 fps.
		CurrentTime = Mathf.SmoothDamp(CurrentTime, AnimTime, ref yVelocity, 20 * Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
