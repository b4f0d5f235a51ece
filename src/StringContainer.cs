/*
 * Holds an integer StringNumber on a GameObject, listed under Scripts/Localization in the Add
 * Component menu.
 */
using System;
using UnityEngine;

[Serializable]
[UnityEngine.AddComponentMenu("Scripts/Localization/StringContainer")]
public class StringContainer : MonoBehaviour
{
	public int StringNumber;

	private bool CheckOneMore;

	public StringContainer()
	{
		CheckOneMore = true;
	}

}
