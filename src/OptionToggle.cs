/*
 * Binds a clickable on/off switch to the integer PlayerPrefs key named by Param. Start reads the
 * key into Activated, then picks a texture offset and whether the Line object is drawn. Hover and
 * exit swap offsets based on Activated, and a click flips Activated and writes the new value back.
 */
using System;
using UnityEngine;

[Serializable]
public class OptionToggle : MonoBehaviour
{
	public string Param;
	public int Value;
	public GameObject Line;
	private bool Activated;
	private float defaultScale;

	public OptionToggle()
	{
		Value = 1;
	}

	public virtual void Start ()
	{
		// A stored 0 means off and shows Line. An absent key also means off, because GetInt then
		// returns 0. Any other value means on.
		if (PlayerPrefs.GetInt(Param) == 0)
		{
			Activated = false;
			renderer.material.mainTextureOffset = new Vector2(0.75f,0);
			Line.renderer.enabled = true;
		}
		else
		{
			Activated = true;
			renderer.material.mainTextureOffset = new Vector2(0,0);
			Line.renderer.enabled = false;
		}
		defaultScale = transform.localScale.x;
	}

	public virtual void OnMouseOver ()
	{
		Vector3 scale = transform.localScale;
		scale.x = defaultScale*1.1f;
		scale.y = defaultScale*1.1f;
		transform.localScale = scale;
		if (Activated)
			renderer.material.mainTextureOffset = new Vector2(0.125f,0);
		else
			renderer.material.mainTextureOffset = new Vector2(0.125f,0);
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("over");
	}

	public virtual void OnMouseExit ()
	{
		Vector3 scale = transform.localScale;
		scale.x = defaultScale;
		scale.y = defaultScale;
		transform.localScale = scale;
		if (Activated)
			renderer.material.mainTextureOffset = new Vector2(0,0);
		else
			renderer.material.mainTextureOffset = new Vector2(0.75f,0);
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("out");
	}

	public virtual void OnMouseDown ()
	{
		int newValue = 0;
		renderer.material.mainTextureOffset = new Vector2(0.125f,0);
		if (Activated)
		{
			PlayerPrefs.SetInt(Param,newValue);
			Activated = false;
			Line.renderer.enabled = true;
		}
		else
		{
			// Turning on writes Value, which is 1 unless set otherwise in the Inspector. Turning
			// off always writes 0.
			PlayerPrefs.SetInt(Param,Value);
			Activated = true;
			Line.renderer.enabled = false;
		}
	}

}
