/*
 * Menu button that grows and shifts its texture while hovered. A click either quits the
 * application or loads the scene named by Link. The scene is loaded directly, or through the
 * "loading" scene after Link is stored in PlayerPrefs under levelToLoad.
 */
using UnityEngine;

[System.Serializable]
public class Button : MonoBehaviour {
	private float defaultScale;
	public string Link = "Target_Scene";
	public bool SkipLoadingScreen = true;
	public bool CloseButton;
	
	public virtual void Start () {
		// Only the x scale is recorded, and it is reused for y, so the hover and click sizes
		// assume equal x and y scale.
		defaultScale = transform.localScale.x;
	}
	
	public virtual void OnMouseOver () {
		Vector3 scale = transform.localScale;
		scale.x = defaultScale * 1.1f;
		scale.y = defaultScale * 1.1f;
		transform.localScale = scale;
		// Offset 0.125 shifts the texture an eighth of its width; OnMouseExit puts it back to 0.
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
		if (CloseButton)
			Application.Quit();
		else
		{
			Vector3 scale = transform.localScale;
			scale.x = defaultScale * 1.3f;
			scale.y = defaultScale * 1.3f;
			transform.localScale = scale;
			if (SkipLoadingScreen)
				Application.LoadLevel(Link);
			else
			{
				PlayerPrefs.SetString("levelToLoad", Link);
				Application.LoadLevel("loading");
			}
		}
	}
	
	public virtual void Main () {
	}
}
