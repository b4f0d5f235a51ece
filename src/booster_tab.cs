using UnityEngine;

/// <summary>
/// Booster_tab.
/// Menu booster tab manager.
/// Use this script in the booster tab game object.
/// </summary>
[System.Serializable]
public class booster_tab : MonoBehaviour
{

    public booster_tab()
    {
        TabID = 1;
    }
    	
    /// <summary>
    /// Each tab in a group needs a distinct TabID; two tabs sharing an ID would both show as
    /// selected.
    /// </summary>
    public int TabID;
    /// <summary>
    /// Static, so every booster_tab in the scene shares one selection and it survives scene reloads
    /// within a run.
    /// </summary>
    [System.NonSerialized]
    public static int ActiveTab = 1; // The tab that is currently selected, by default this is set to Normal Plan.
    private bool Active; // Is this plan display active? (used to remember whether part of the plans display has been disabled by selecting another plan)
    private bool Check; // Should we check this plans display again? (used to re-select "Active" toggler)
    public GameObject Icon; // Icon to change color depending on whether the plan is selected or not

	// This is ran when the game is started or the level reloaded
public virtual void Start ()
{ 	
			// If this tab is the active tab then set "Active" the be active, and the icon to be selected, otherwise make sure those are set to deactive.
	if (TabID == booster_tab.ActiveTab) 
	{
		Active = true;
	}
	else 
	{
		Active = false;
	}
		
		// check to see which offset to set
	if (Active) 
	{
		renderer.material.mainTextureOffset = new Vector2 (.5f, 0);
	}
	else
	{
		renderer.material.mainTextureOffset = new Vector2 (0, 0);
	}

}

	
public virtual void Update ()
{
		// If this tab is the Active tab then activate display and set the icon to selected
	if (this.TabID == booster_tab.ActiveTab) 
	{
		Active = true;
		Check = false;
		// The icon offsets run opposite to the tab's own: zero here marks the selected icon, while
		// the tab uses .5 when selected.
		Icon.renderer.material.mainTextureOffset = new Vector2 (0, 0);
	}		
	else 	// otherwise de-active the display.
	{
		Active = false;
		if (Check == false) 
		{ 
			Check = true;
			// Only the first frame after losing selection repaints the tab, because Check stays
			// true until this tab becomes active again; the icon flips the other way to the active
			// case.
			CheckState ();
			Icon.renderer.material.mainTextureOffset = new Vector2 (.5f, 0);
		}
	}
}
	
public virtual void OnMouseOver ()
{
		// if this is the currently selected tab use the selected version of the art for the display.
	if (Active == false) 
	{
		// A hovered tab that is not selected shows the frame at .125 on the texture strip.
		renderer.material.mainTextureOffset = new Vector2 (.125f, 0);
	}
	else
	{
		renderer.material.mainTextureOffset = new Vector2 (.5f, 0);
	}
}
	
public virtual void OnMouseExit ()
{
		// if this is not the currently selected tab use it's normal version for display
	if (Active == false) 
	{
		renderer.material.mainTextureOffset = new Vector2 (0, 0);
	}
	else
	{
		renderer.material.mainTextureOffset = new Vector2 (.5f, 0);
	}
}

public virtual void OnMouseDown () 
{
		// Set the currently selected tab to this tab when its pressed and set the art appropraitetly for display.
	ActiveTab = this.TabID;
	renderer.material.mainTextureOffset = new Vector2 (.5f, 0);
}
	
//Set the current display.
public virtual void CheckState () 
{
		// If this is the active tab, then set it to display the active version of itself, otherwise set it to the non-active version of the tab
	if (Active) 
	{
		renderer.material.mainTextureOffset = new Vector2 (.5f, 0);
	}
	else 
	{
		renderer.material.mainTextureOffset = new Vector2 (0, 0);
	}		
}
}
