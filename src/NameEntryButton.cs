/*
 * Acts as the confirm button of a name-entry screen. Each frame it reads the shared
 * enterYourName.UserName and Edited values, relabels its TextMesh and sets CanSave. Hovering
 * scales and tints it like the other menu buttons. A click while saving is allowed replaces every
 * PlayerPrefs entry with a fresh profile and loads Menu_Register.
 */
using System;
using UnityEngine;

[Serializable]
public class NameEntryButton : MonoBehaviour
{
	public Color Color1;
	public Color Color2;
	private float defaultScale;
	private bool CanSave;

	public NameEntryButton()
	{
		Color1 = Color.black;
		Color2 = Color.white;
		CanSave = true;
	}

	public virtual void Start ()
	{
		defaultScale = transform.localScale.x;
		Color2 = renderer.material.color;
	}

	public virtual void Update ()
	{
		// Saving is blocked when the name is empty, or when it still equals the placeholder text
		// and the field has not been Edited. Once Edited is set, even the placeholder text is
		// accepted.
		if ((enterYourName.UserName == string.Empty || (enterYourName.UserName == "Enter Your Name" && !enterYourName.Edited)))
		{
			if (GetComponent(typeof(TextMesh)) != null)
				((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Enter Your Name Above";
			CanSave = false;
		}
		else
		{
			CanSave = true;
			if (GetComponent(typeof(TextMesh)) != null)
				((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "Click here to continue";
		}
	}

	public virtual void OnMouseOver ()
	{
		renderer.material.color = Color1;
		Vector3 scale = transform.localScale;
		scale.x = defaultScale*1.1f;
		scale.y = defaultScale*1.1f;
		transform.localScale = scale;
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("over");
	}

	public virtual void OnMouseExit ()
	{
		renderer.material.color = Color2 ;
		Vector3 scale = transform.localScale;
		scale.x = defaultScale;
		scale.y = defaultScale;
		transform.localScale = scale;
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("out");
	}

	public virtual void OnMouseDown ()
	{
		if ((CanSave && enterYourName.UserName != string.Empty))
		{
			Vector3 scale = transform.localScale;
			scale.x = defaultScale*1.3f;
			scale.y = defaultScale*1.3f;
			transform.localScale = scale;
			// DeleteAll wipes every stored key, so the keys written below make up the whole new
			// profile. The keys after LoadLevel are still written during this same call.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("NotFirstRUN",1);
			PlayerPrefs.SetString("UserName",enterYourName.UserName);
			PlayerPrefs.SetInt("HighScore",0);
			Application.LoadLevel("Menu_Register");
			PlayerPrefs.SetInt("VolMusic",1);
			PlayerPrefs.SetInt("VolSound",1);
			PlayerPrefs.SetInt("Upgrade1",0);
			PlayerPrefs.SetInt("Upgrade2",0);
			PlayerPrefs.SetInt("Upgrade3",0);
			PlayerPrefs.SetInt("Upgrade4",0);
			PlayerPrefs.SetInt("Upgrade5",0);
			PlayerPrefs.SetInt("Upgrade6",0);
		}
	}

}
