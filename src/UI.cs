/*
 * An empty component that adds no fields or behaviour.
 */
using UnityEngine;

[System.Serializable]
public class UI : MonoBehaviour	
{
}
