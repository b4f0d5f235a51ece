/*
 * Closes the shop. Hovering scales the button to 110% of its starting width and swaps its texture
 * frame. A click scales it to 130%, sets shop.animTime to 0 and shop.direction to 1, spawns
 * SoundFx and destroys ShopScreen at once.
 */
using System;
using UnityEngine;

[Serializable]
public class Button_CloseShop : MonoBehaviour
{
	private float defaultScale;

	public GameObject ShopScreen;

	public GameObject SoundFx;

	public virtual void Start()
	{
		// Only x is sampled, and the hover and click handlers later set both x and y from this one
		// value.
		defaultScale = transform.localScale.x;
	}

	public virtual void OnMouseOver()
	{
		Vector3 scale = transform.localScale;
		scale.x = defaultScale * 1.1f;
		scale.y = defaultScale * 1.1f;
		transform.localScale = scale;
		renderer.material.mainTextureOffset = new Vector2(0.125f, 0f);
	}

	public virtual void OnMouseExit()
	{
		Vector3 scale = transform.localScale;
		scale.x = defaultScale;
		scale.y = defaultScale;
		transform.localScale = scale;
		renderer.material.mainTextureOffset = new Vector2(0f, 0f);
	}

	public virtual void OnMouseDown()
	{
		Vector3 scale = transform.localScale;
		scale.x = defaultScale * 1.3f;
		scale.y = defaultScale * 1.3f;
		transform.localScale = scale;
		shop.animTime = 0;
		shop.direction = 1;
		Instantiate(SoundFx, transform.position, Quaternion.Euler(0f, 0f, 0f));
		Destroy(ShopScreen, 0f);
	}

	public virtual void Main()
	{
	}
}
