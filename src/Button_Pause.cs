using UnityEngine;

[System.Serializable]
public class Button_Pause : MonoBehaviour {
	private float defaultScale;
	
	public virtual void Start () {
		defaultScale = transform.localScale.x;
	}
	
	public virtual void OnMouseOver () {
		float b = (defaultScale * 1.1f);
		Vector3 a = transform.localScale;
		float f;
		Vector3 e;
		float d;
		a.x = d = b;
		Vector3 c;
		transform.localScale = c = a;
		f = (defaultScale * 1.1f);
		e = transform.localScale;
		float h1;
		e.y = h1 = f;
		Vector3 g;
		transform.localScale = g = e;
		// Hover shifts the texture by 0.125. Exit resets it to 0.
		renderer.material.mainTextureOffset = new Vector2(0.125f,0);
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("over");
	}
	
	public virtual void OnMouseExit () {
		float b = defaultScale;
		Vector3 a = transform.localScale;
		float f;
		Vector3 e;
		float d;
		a.x = d = b;
		Vector3 c;
		transform.localScale = c = a;
		f = defaultScale;
		e = transform.localScale;
		float h1;
		e.y = h1 = f;
		Vector3 g;
		transform.localScale = g = e;
		renderer.material.mainTextureOffset = new Vector2(0,0);
		if (GetComponent(typeof(Animation)) != null)
			animation.Play("out");
	}
	
	public virtual void OnMouseDown () {
		// This only raises DoPause when not already paused, so repeated clicks don't request a
		// second pause.
		if (!levelAttributes.Paused)
			levelAttributes.DoPause = true;
	}
	
	public virtual void Main () {
	}
}
