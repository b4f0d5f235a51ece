using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/Level/airModeSwitcher")]
public class airModeSwitcher : MonoBehaviour
{
    public bool airMode = false;

    public GameObject AeroBubblePrefab;

    private bool used = false;

    public GameObject Character;

    public virtual void Start()
    {
    }

    /// <summary>
    /// Fires once per zone: the first entering Player sets used, so later entries do nothing. Other
    /// colliders are ignored; a zone without airMode switches the character to normal mode.
    /// </summary>
    public virtual void OnTriggerEnter(Collider hit)
    {
        // Looked up by name on every trigger; a scene without an object named "Character" makes
        // the GetComponent call below fail.
        Character = GameObject.Find("Character");
        if (!used && hit.gameObject.tag == "Player")
        {
            if (airMode)
            {
                ((PlatformerController)Character.GetComponent(typeof(PlatformerController)))
                        .SwitchModeAir();
                Instantiate(AeroBubblePrefab,
                            transform.position,
                            Quaternion.Euler(0, 0, 0));
                used = true;
            }
            else
            {
                ((PlatformerController)Character.GetComponent(typeof(PlatformerController)))
                        .SwitchModeNormal();
                used = true;
            }
        }
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 0, 1, 0.5f);
        // Draws a cube the size of local scale, so the gizmo matches the zone only when the parent
        // is unscaled.
        Gizmos.DrawCube(transform.position, new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z));
    }

    public virtual void Main()
    {
    }
}
