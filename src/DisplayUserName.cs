using UnityEngine;


[System.Serializable]
public class DisplayUserName : MonoBehaviour 
{
public string StringName;
/// <summary>
/// Must be exactly "Int", "Float" or "String"; any other value leaves the text untouched.
/// </summary>
public string Int_Float_String;

/// <summary>
/// Displays a stored player preference, by default the player's chosen name, in a text mesh.
/// </summary>
public DisplayUserName()
{	
	this.StringName = "UserName";	
	this.Int_Float_String = "String";
}

public virtual void Update () 
{
// These are independent ifs, so only one matches because the mode strings differ.
if (Int_Float_String == "Int") ((GetComponent(typeof(TextMesh))) as TextMesh).text = "" + PlayerPrefs.GetInt(StringName);
if (Int_Float_String == "Float") ((GetComponent(typeof(TextMesh))) as TextMesh).text = "" + PlayerPrefs.GetFloat(StringName);
if (Int_Float_String == "String") ((GetComponent(typeof(TextMesh))) as TextMesh).text = "" + PlayerPrefs.GetString(StringName);
}
}
