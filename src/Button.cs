using UnityEngine;

/// <summary>
/// Hover grows both axes to 1.1 times the starting x scale and a press to 1.3 times. For example, a
/// start scale of 2 becomes 2.2 on hover and 2.6 on press.
/// </summary>
[System.Serializable]
public class Button : MonoBehaviour {
	private float defaultScale;
	public string Link = "Target_Scene";
	public bool SkipLoadingScreen = true;
	public bool CloseButton;
	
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
		// The hover look shifts the texture by 0.125 horizontally. Exit resets it to 0.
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
		// A close button quits without scaling or loading a scene.
		if (CloseButton)
			Application.Quit();
		else
		{
			float b = (defaultScale * 1.3f);
			Vector3 a = transform.localScale;
			float f;
			Vector3 e;
			float d;
			a.x = d = b;
			Vector3 c;
			transform.localScale = c = a;
			f = (defaultScale * 1.3f);
			e = transform.localScale;
			float h1;
			e.y = h1 = f;
			Vector3 g;
			transform.localScale = g = e;
			if (SkipLoadingScreen)
				Application.LoadLevel(Link);
			else
			{
				// The target scene name is passed through the PlayerPrefs key levelToLoad before
				// the loading scene opens.
				PlayerPrefs.SetString("levelToLoad", Link);
				Application.LoadLevel("loading");
			}
		}
	}
	
	public virtual void Main () {
	}
}
