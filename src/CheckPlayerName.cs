using UnityEngine;


[System.Serializable]
public partial class CheckPlayerName : MonoBehaviour 
{

private string StrText1;//declare string 1
private string StrText2;//declare string 2
private string finalString;//Final String
private int i;	
	
public virtual void Start ()
{
StrText1 = enterYourName.UserName;//Add the first String
}

	
	
public virtual void Update () 
{
// finalString is cleared before CheckString runs, so the check repeats whenever the stored name
// differs.
if (this.finalString != enterYourName.UserName)
{
StrText1 = enterYourName.UserName;
this.finalString = string.Empty;
CheckString();
}

}

// Keeps only letters, digits and spaces, then stores the result as the name.
public virtual void CheckString ()
{
for (i = 0; i < StrText1.Length; i++)
{
StrText2 = StrText1[i].ToString();
if (char.IsLetterOrDigit(StrText1[i]) || StrText1[i] == ' ')
finalString += StrText2;
}
enterYourName.UserName = finalString;
}
}
