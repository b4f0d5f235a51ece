/*
 * Makes a 3D menu object react to the mouse: Start records its resting size and color, hovering
 * enlarges and tints it, leaving restores both, and a click loads the scene named in Link, opens
 * Link as a web address, or quits.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuButton : MonoBehaviour
{
	public string Link;
	public Color Color1;
	public Color Color2;
	private float defaultScale;

	public bool closeButton;

	public bool WebLink;

	public MenuButton()
	{
		Color1 = Color.black;
		Color2 = Color.white;
	}

	public virtual void Start ()
	{
		// Only the x scale is stored, and hover and exit write it to both x and y.
		defaultScale = transform.localScale.x;
		Color2 = renderer.material.color;
	}

	public virtual void OnMouseOver ()
	{
		Vector3 scale = transform.localScale;
		scale.x = defaultScale*1.1f;
		scale.y = defaultScale*1.1f;
		transform.localScale = scale;
		renderer.material.color = Color1;
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("over");
	}

	public virtual void OnMouseExit ()
	{
		Vector3 scale = transform.localScale;
		scale.x = defaultScale;
		scale.y = defaultScale;
		transform.localScale = scale;
		renderer.material.color = Color2 ;
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("out");
	}

	public virtual void OnMouseDown ()
	{
		if (!closeButton && !WebLink)
		{
			Application.LoadLevel(Link);
			// Resets game speed to 1 so the newly loaded scene does not inherit a paused or
			// altered time scale.
			Time.timeScale = 1;
		}
		else if (WebLink)
			Application.OpenURL(Link);
		else
			Application.Quit();
	}

}
