/*
 * Closes a pause screen. Start saves the current Time.timeScale and freezes time at 0. While the
 * screen exists, Update keeps the levelAttributes volumes at a quarter of their stored values. A
 * click or Escape runs OnMouseDown, which restores the full volumes and the saved time scale,
 * clears levelAttributes.Paused and destroys ScreenObject.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PauseMenuButton : MonoBehaviour
{
	public GameObject ScreenObject;
	private float timeScale;
	public Color Color1;
	public Color Color2;
	private float defaultScale;
	public bool closeButton;

	public PauseMenuButton()
	{
		Color1 = Color.black;
		Color2 = Color.white;
	}

	public virtual void Start ()
	{
		// OnMouseDown puts this saved value back, so closing restores whatever speed was in effect
		// when the menu appeared.
		timeScale = Time.timeScale;
		Time.timeScale = 0;
		defaultScale = transform.localScale.x;
	}

	public virtual void OnMouseOver ()
	{
		Vector3 scale = transform.localScale;
		scale.x = defaultScale*1.1f;
		scale.y = defaultScale*1.1f;
		transform.localScale = scale;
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
		renderer.material.mainTextureOffset = new Vector2(0,0);
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("out");
	}

	public virtual void Update ()
	{
		// A stored volume of 1 gives 0.25 here, which lowers the level's audio while paused.
		levelAttributes.VolMusic = PlayerPrefs.GetInt("VolMusic")/4f;
		levelAttributes.VolSound = PlayerPrefs.GetInt("VolSound")/4f;
		if (Input.GetKeyDown(KeyCode.Escape))
			StartCoroutine(OnMouseDown());
	}

	public virtual IEnumerator OnMouseDown ()
	{
		Vector3 scale = transform.localScale;
		scale.x = defaultScale*1.3f;
		scale.y = defaultScale*1.3f;
		transform.localScale = scale;
		yield return new WaitForSeconds(Time.deltaTime);
		levelAttributes.VolMusic = PlayerPrefs.GetInt("VolMusic");
		levelAttributes.VolSound = PlayerPrefs.GetInt("VolSound");
		Time.timeScale = timeScale;
		levelAttributes.Paused = false;
		Destroy(ScreenObject);
	}

}
