/*
 * Removes this loading object once the watched text mesh shows anything other than a single
 * underscore.
 */
using UnityEngine;


[System.Serializable]
public class DestroyLoadingAnimation : MonoBehaviour {
	
	public GameObject ListMesh;
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		if (((ListMesh.GetComponent(typeof(TextMesh))) as TextMesh).text != "_")
		{
			Destroy(gameObject);							
		}		
	}
}
