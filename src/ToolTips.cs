using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(Collider))]
public class ToolTips : MonoBehaviour
{
	public Texture TooltipImg ;

	public GameObject TooltipMesh;

	private bool showTooltip ;

	public bool destroyable;



	public virtual void Start ()
	{
		// ANIMATION HAS TO BE LEGACY!

		TooltipMesh.renderer.enabled = false ;
	}


	public virtual void OnTriggerEnter ( Collider hit )
	{
		// IF player is touching our trigger box, we turn on the display of our sign post:
		if ( hit.gameObject.tag == "Player" ) 
		{
			TooltipMesh.renderer.enabled = true ;
			TooltipMesh.renderer.material.mainTexture = TooltipImg ;

			this.animation.Play ( "start" ) ;

			
			// Volume is read on each entry, so a changed setting applies at the next sign.
			this.audio.volume = levelAttributes.VolSound;
			this.audio.Play() ;

		}
	}

	public virtual	 IEnumerator OnTriggerExit ( Collider hit )
	{
		// IF player leaves our trigger box, we turn off the display of our sign post:
		if ( hit.gameObject.tag == "Player" ) 
		{
			this.animation.Play ( "end" ) ;
			// The mesh is hidden only after the full "end" clip; the sign is then removed only if
			// destroyable.
			yield return new WaitForSeconds ( this.animation[ "end" ].length );

			TooltipMesh.renderer.enabled = false ;
			if ( destroyable == true )

			Destroy( gameObject ) ;
		}
	}





}
