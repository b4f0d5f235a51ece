/*
 * An empty component that can be added from the editor's Localization menu.
 */
using UnityEngine;
 
[System.Serializable]
[AddComponentMenu("Scripts/Localization/UIStrings")]
public class UIStrings : MonoBehaviour
{
}
