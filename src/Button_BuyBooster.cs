/*
 * Runs a booster buy button. Each frame it checks whether the stored "Coins" value covers the
 * price at index booster_tab.ActiveTab and picks a texture frame to match. Hovering scales the
 * button to 110% of its starting width. A click while affordable adds one to that booster's stored
 * count, subtracts the price and spawns SoundFx.
 */
using System;
using UnityEngine;

[Serializable]
public class Button_BuyBooster : MonoBehaviour
{
	private float defaultScale;

	private bool Enabled;

	private bool MaxLevel;

	public GameObject SoundFx;

	public virtual void Start()
	{
		defaultScale = transform.localScale.x;
	}

	public virtual void Update()
	{
		// This is checked every frame, so coins spent or earned elsewhere change the button on the
		// next frame.
		if (PlayerPrefs.GetInt("Coins") >= shop.BoosterPrice[booster_tab.ActiveTab])
		{
			Enabled = true;
		}
		else
		{
			Enabled = false;
		}
		if (!Enabled)
		{
			renderer.material.mainTextureOffset = new Vector2(0.75f, 1f);
			return;
		}
		renderer.material.mainTextureOffset = new Vector2(0f, 1f);
		if (MaxLevel)
		{
			renderer.material.mainTextureOffset = new Vector2(0.375f, 1f);
		}
	}

	public virtual void OnMouseOver()
	{
		Vector3 scale = transform.localScale;
		scale.x = defaultScale * 1.1f;
		scale.y = defaultScale * 1.1f;
		transform.localScale = scale;
		if (Enabled)
		{
			renderer.material.mainTextureOffset = new Vector2(0.125f, 1f);
		}
	}

	public virtual void OnMouseExit()
	{
		Vector3 scale = transform.localScale;
		scale.x = defaultScale;
		scale.y = defaultScale;
		transform.localScale = scale;
		if (Enabled && !MaxLevel)
		{
			renderer.material.mainTextureOffset = new Vector2(0f, 1f);
		}
		if (GetComponent(typeof(Animation)) != null)
		{
			animation.Play("out");
		}
	}

	public virtual void OnMouseDown()
	{
		if (Enabled)
		{
			// The count key is "b" plus the tab index, so tab 2 uses "b2". The price is read from
			// the same tab.
			PlayerPrefs.SetInt("b" + booster_tab.ActiveTab, PlayerPrefs.GetInt("b" + booster_tab.ActiveTab) + 1);
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - shop.BoosterPrice[booster_tab.ActiveTab]);
			Instantiate(SoundFx, transform.position, Quaternion.Euler(0f, 0f, 0f));
		}
	}

	public virtual void Main()
	{
	}
}
