/*
 * Pause button with the same hover scaling and texture shift as the menu button; a click asks for
 * a pause through the static levelAttributes flags.
 */
using UnityEngine;

[System.Serializable]
public class Button_Pause : MonoBehaviour {
	private float defaultScale;
	
	public virtual void Start () {
		defaultScale = transform.localScale.x;
	}
	
	public virtual void OnMouseOver () {
		Vector3 scale = transform.localScale;
		scale.x = defaultScale * 1.1f;
		scale.y = defaultScale * 1.1f;
		transform.localScale = scale;
		renderer.material.mainTextureOffset = new Vector2(0.125f,0);
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("over");
	}
	
	public virtual void OnMouseExit () {
		Vector3 scale = transform.localScale;
		scale.x = defaultScale;
		scale.y = defaultScale;
		transform.localScale = scale;
		renderer.material.mainTextureOffset = new Vector2(0,0);
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("out");
	}
	
	public virtual void OnMouseDown () {
		// DoPause is raised only while Paused is false, so clicks during a pause change nothing
		// here.
		if (!levelAttributes.Paused)
			levelAttributes.DoPause = true;
	}
	
	public virtual void Main () {
	}
}
