/*
 * Once the Player enters the trigger, this eases the shared static PlatformerController.direction
 * toward this zone's direction, then stops.
 */
using System;
using UnityEngine;

[Serializable]
public class change_dirrection : MonoBehaviour
{
    public float direction = 1f;
    public float speed = 1f;
    private bool Change;
    private float animTime;

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player")
            Change = true;
    }

    public virtual void Update()
    {
        if (Change)
        {
            // animTime is the Lerp factor, clamped at 1 so direction lands exactly on the target,
            // which the check below needs in order to reset; with speed 2 that takes 0.5 s.
            animTime += Time.deltaTime * speed;
            if (animTime > 1) animTime = 1;

            PlatformerController.direction = Mathf.Lerp(PlatformerController.direction, direction, animTime);
        }
        if (PlatformerController.direction == direction)
        {
            Change = false;
            animTime = 0;
        }
    }

    public virtual void OnDrawGizmos()
    {
        if (direction >= 0) Gizmos.color = new Color(1, 1, 0, 0.5f);
        else Gizmos.color = new Color(1, 0, 1, 0.5f);
        Gizmos.DrawCube(transform.position, new Vector3(transform.lossyScale.x,
                transform.lossyScale.y, transform.lossyScale.z));
    }

    public virtual void Main()
    {
    }
}
