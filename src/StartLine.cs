using System.Collections;
using UnityEngine;

[System.Serializable]
public class StartLine : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and readable from other scripts.
    /// </summary>
    [System.NonSerialized]
    public static bool StartTimer;

    public GameObject CountDownObject;
    public GameObject CollisionBox;
    public AudioClip Sound_fx;

    public void Start()
    {
        
    }

    public IEnumerator OnTriggerEnter() // When player reach the line
    {
        if (CountDownObject != null)
        {
            CountDownObject.animation.Play(); // Counting
            Destroy(CountDownObject, 5); // Deleteing countdown object and animation
            // Cleared so later triggers skip this block and the countdown runs once.
            CountDownObject = null;

            AudioSource.PlayClipAtPoint(Sound_fx, transform.position, levelAttributes.VolSound);

            yield return new WaitForSeconds(4); 
            // The barrier goes after 4 seconds, before the countdown object is destroyed at 5.
            Destroy(CollisionBox, 0); // Allowing to pass the line

            // Truncated to whole seconds.
            levelAttributes.startTime = (int)Time.time; // Registring timer
            StartTimer = true;
        }
    }

    public  void OnDrawGizmos() // Drawing the collider area
    {
        Gizmos.color = new Color(1, 1, 0, 0.3f);
        Gizmos.DrawCube(this.transform.position, new Vector3(1, 7, 7));
    }
}
