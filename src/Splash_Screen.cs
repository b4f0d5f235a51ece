using UnityEngine;

/// <summary>
/// Splash Screen manager.
/// Use this for menu GUI with a script attached to a GameObject (2)). 
/// Fades the screen into full black then fades back up.
/// </summary>
[System.Serializable]
public class Splash_Screen : MonoBehaviour {
    public Splash_Screen()
    {
        this.startPause = 1;	    // The delay before the intro splash screen takes effect - normally 0
        this.time = 2;			    // The length of the pause before the screen starts
        this.speed = 1;				// The speed at which the screen fades
        this.alphaFadeValue = 1;    // always let it start in full color
        this.Skipable = true;
        this.Link = "Menu_Main";
    }

	public float startPause;	// The delay before the intro splash screen takes effect - normally 0
	public float time;			// The length of the pause before the screen starts
	public float speed;			// The speed at which the screen fades
	private float alphaFadeValue; // Holds the current alpha value of the fade texture
	public GUISkin MenuSkin;	// Skin to style the GUI

	public Texture blackTexture; // Texture that covers the screen
	
	// Fades the screen out (or in)if this is not used.
	// This variable is set only via the inspector.
	public bool FadeOutOnly;
	public bool Skipable;
	
	//if the Method LoadMenu() is used, the Player wants to get on to the Menu_Main Screen.
	public string Link;

	// Update is called at each iteration if this script is enabled.
	public virtual void Update () {
		// For example with startPause 1, time 2 and speed 1, the black cover clears between 1 and
		// 2 seconds, then holds.
		if( Time.timeSinceLevelLoad > startPause &&  Time.timeSinceLevelLoad < time + startPause && alphaFadeValue > 0) {
			alphaFadeValue -= Time.deltaTime * speed;
		}
			
		// If this is intended to FadeOutOnly, then wait until the transparency goes to 0.
		// Then destroy the fading object so you don't go back to the black screen.
		if ( FadeOutOnly && alphaFadeValue <= 0) Destroy (this.gameObject);
		
		
		// If not intended to FadeOutOnly, then after the full scene is displayed for a given time, begin fading out the scene.
		if( Time.timeSinceLevelLoad > time + startPause && alphaFadeValue <= 1 & !FadeOutOnly) {
			alphaFadeValue += Time.deltaTime * speed;
		}	
		
		// Once the alpha passes 1 the screen is fully black, and the menu loads on that frame.
		if( Time.timeSinceLevelLoad > time + startPause && alphaFadeValue > 1 & !FadeOutOnly) {
			LoadMenu();
		}
	}

    public virtual void OnGUI() {
        // Get the predefined empty style from the custom skin
		GUIStyle backStyle = MenuSkin.GetStyle("EmptyStyle");
		
		// Create a Rect that covers the entire screen
		Rect backRect = new Rect( 0,0,Screen.width,Screen.height );
		
		// The window draws the fade over the whole screen; Fade is called for each window repaint.
		backRect = GUI.Window( 0, backRect, id => Fade(), "", backStyle );
		
		// If the screen is clicked, then load the menu
		if( GUI.Button(backRect, "", backStyle) & !FadeOutOnly ) LoadMenu();
	}
	
	
public virtual void Fade()
{
	// Adjust the alpha in the GUI
	GUI.color = new Color( 0,0,0,alphaFadeValue );
	
	// Drawing two pixels past every edge leaves no visible border; nothing is drawn once alpha
	// reaches 0.
	if( alphaFadeValue > 0 ) GUI.DrawTexture( new Rect(-2,-2,Screen.width+4,Screen.height+4) , blackTexture );
}
	
	// Load the first menu up within the GUI
public virtual void LoadMenu () {
	// With Skipable false this loads nothing, so both the timer and a click leave the player here.
	if (!FadeOutOnly && Skipable){
		
		if ( PlayerPrefs.GetInt("NotFirstRUN") == 1 ){
			// A returning player without a stored PlayerID, which defaults to 0, must register
			// first.
			if (PlayerPrefs.GetInt("PlayerID", 0) != 0){
				Application.LoadLevel(Link); 	
				}else {
				Application.LoadLevel("Menu_Register");
				}
		}else {
				Application.LoadLevel("Menu_UserNew");							// calling first time user Screen
				}
	}		
} 
}
