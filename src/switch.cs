/*
 * Lets the player press E inside the trigger to fire a switch once. It plays a sound at the
 * switch, runs the switch animation and then plays the open animation on up to nine target objects
 * in turn. OnTriggerEnter and OnTriggerExit keep inTrigger, Update starts Work, and switched stays
 * true afterwards.
 */
using UnityEngine;

using System.Collections;





[System.Serializable]
public class @switch : MonoBehaviour{
 public GameObject targetObject;
 public GameObject targetObject2;
 public GameObject targetObject3;
 public GameObject targetObject4;
 public GameObject targetObject5;
 public GameObject targetObject6;
 public GameObject targetObject7;
 public GameObject targetObject8;
 public GameObject targetObject9;
 public GameObject switchObject;
 public float pauseTime = 0.2f;
 public AudioClip Sound_fx;
 private bool  switched;
 private bool inUse;
 private bool inTrigger;



 public virtual void  Start (){
  switched = false;
  inUse = false;
 }

 /// <summary>
 /// Takes no Collider, so any object entering the trigger sets inTrigger, not only the player, and
 /// any exit clears it.
 /// </summary>
 public virtual void  OnTriggerEnter (){
  inTrigger = true;
 }

 public virtual void  OnTriggerExit (){
  inTrigger = false;
 }

 public virtual void  Update (){
  // GetKeyDown is true only in the frame the key goes down, and switched is never cleared here, so
  // Work starts once however often E is pressed.
  if (!switched && inTrigger && Input.GetKeyDown("e"))
  {
   switched = true;
   StartCoroutine(Work());
  }
 }

 public virtual IEnumerator  Work (){

   // Volume comes from the shared VolSound that levelAttributes.Start reads from PlayerPrefs.
   AudioSource.PlayClipAtPoint(Sound_fx, transform.position, levelAttributes.VolSound);
   // Setting speed and time before Play restarts the clip forward from its first frame, even if it
   // was played or reversed before.
   switchObject.animation["switch_animation"].speed = 1; 
   switchObject.animation["switch_animation"].time = 0; 
   switchObject.animation.Play("switch_animation"); 
   // targetObject opens at once with no pause, and unlike the other targets it is not checked for
   // null.
   targetObject.animation["open"].speed = 1; 
   targetObject.animation["open"].time = 0; 
   targetObject.animation.Play("open");

   // Each further target waits pauseTime first, and an empty slot adds no wait. Example: with
   // pauseTime 0.2 and targets 2 and 3 set, they open 0.2 and 0.4 seconds after the first.
   if (targetObject2 != null)
   {
   yield return new WaitForSeconds(pauseTime);
   targetObject2.animation["open"].speed = 1; 
   targetObject2.animation["open"].time = 0; 
   targetObject2.animation.Play("open");
   }
   if (targetObject3 != null)
   {
   yield return new WaitForSeconds(pauseTime);
   targetObject3.animation["open"].speed = 1; 
   targetObject3.animation["open"].time = 0; 
   targetObject3.animation.Play("open");
   }
   if (targetObject4 != null)
   {
   yield return new WaitForSeconds(pauseTime);
   targetObject4.animation["open"].speed = 1; 
   targetObject4.animation["open"].time = 0; 
   targetObject4.animation.Play("open");
   }
   if (targetObject5 != null)
   {
   yield return new WaitForSeconds(pauseTime);
   targetObject5.animation["open"].speed = 1; 
   targetObject5.animation["open"].time = 0; 
   targetObject5.animation.Play("open");
   }
   if (targetObject6 != null)
   {
   yield return new WaitForSeconds(pauseTime);
   targetObject6.animation["open"].speed = 1; 
   targetObject6.animation["open"].time = 0; 
   targetObject6.animation.Play("open");
   }
   if (targetObject7 != null)
   {
   yield return new WaitForSeconds(pauseTime);
   targetObject7.animation["open"].speed = 1; 
   targetObject7.animation["open"].time = 0; 
   targetObject7.animation.Play("open");
   }
   if (targetObject8 != null)
   {
   yield return new WaitForSeconds(pauseTime);
   targetObject8.animation["open"].speed = 1; 
   targetObject8.animation["open"].time = 0; 
   targetObject8.animation.Play("open");
   }
   if (targetObject9 != null)
   {
   yield return new WaitForSeconds(pauseTime);
   targetObject9.animation["open"].speed = 1; 
   targetObject9.animation["open"].time = 0; 
   targetObject9.animation.Play("open");
   }
 }

 /// <summary>
 /// In the editor, draws a yellow line from the switch to each target it opens.
 /// </summary>
 public virtual void OnDrawGizmos(){
  Gizmos.color = new Color(1 ,1 ,0 ,1 );
  Gizmos.DrawLine(transform.position ,targetObject.transform.position );
  if (targetObject2 != null) Gizmos.DrawLine(transform.position ,targetObject2.transform.position );
  if (targetObject3 != null) Gizmos.DrawLine(transform.position ,targetObject3.transform.position );
  if (targetObject4 != null) Gizmos.DrawLine(transform.position ,targetObject4.transform.position );
  if (targetObject5 != null) Gizmos.DrawLine(transform.position ,targetObject5.transform.position );
  if (targetObject6 != null) Gizmos.DrawLine(transform.position ,targetObject6.transform.position );
  if (targetObject7 != null) Gizmos.DrawLine(transform.position ,targetObject7.transform.position );
  if (targetObject8 != null) Gizmos.DrawLine(transform.position ,targetObject8.transform.position );
  if (targetObject9 != null) Gizmos.DrawLine(transform.position ,targetObject9.transform.position );
 }
}
