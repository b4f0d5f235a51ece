/*
 * Moves an object back and forth between two marker objects with eased motion, playing a mesh
 * animation backward or forward on each leg. Update drives a small state machine in target. The
 * states targetB and targetA start a MoveObject coroutine, while emptyB and emptyA wait until that
 * coroutine's shared Progress reaches 1 and then pick the next leg. With Restartable set, a player
 * death makes Reset stop motion after two seconds and put the platform back at targetA.
 */
using UnityEngine;

using System.Collections;





[System.Serializable]
public class movingPlatform: MonoBehaviour{
 public GameObject targetA;
 public GameObject targetB;
 public GameObject AnimatedMesh;
 public Vector3 pointA;
 public Vector3 pointB;
 public float speed = 0.1f;
 public float Progress;
 public bool Restartable;
 private float distance;
 public string  target= "targetB";
 public bool launched = true;
 private bool restarted;




 public virtual void  Start (){
  pointA = targetA.transform.position;
  pointB = targetB.transform.position;
  transform.position = targetA.transform.position;
  // Each leg lasts distance/speed seconds; for example 7 units at speed 0.1 give a 70-second leg.
  distance = Vector3.Distance(targetA.transform.position, targetB.transform.position);
  AnimatedMesh.animation["MeshAnimation"].speed = 0;

 }

 public virtual void  Update (){
  if (launched){
   // The speed is 0 only after Start, so the first launched frame plays the animation backwards
   // like every leg toward targetB.
   if (AnimatedMesh.animation["MeshAnimation"].speed == 0) AnimatedMesh.animation["MeshAnimation"].speed = -1;
   if (target == "targetB"){
    StartCoroutine(MoveObject(transform,pointA, pointB, (distance/speed)));
    target = "emptyB";
   }
  
   if (target == "targetA"){
    StartCoroutine(MoveObject(transform,pointB, pointA, (distance/speed)));
    target = "emptyA";
   }
  
   if (target == "emptyB" && Progress>=1)
   {
    target = "targetA";
    AnimatedMesh.animation["MeshAnimation"].speed = 1;
   }
  
   if (target == "emptyA" && Progress>=1)
   {
    target = "targetB";
    restarted = false;
    AnimatedMesh.animation["MeshAnimation"].speed = -1;
   }
  }

  // restarted allows one Reset per death; it is cleared in Reset and again when a leg toward
  // targetA ends.
  if (Restartable && Player.CurHealth() <= 0 && !restarted){
   restarted = true;
   StartCoroutine(Reset());
  }
 }
 public virtual IEnumerator MoveObject( Transform thisTransform ,   Vector3 startPos ,   Vector3 endPos ,   float time  ){
  Progress = 0.0f;
  float rate = 1.0f/time;

  while (Progress < 1.0f && launched){
   Progress += Time.deltaTime * rate;
   // Smoothstep easing: Progress 0.5 gives 0.5 and 0.25 gives 0.156, so the platform starts and
   // stops slowly.
   thisTransform.position = Vector3.Lerp(startPos, endPos, Progress * Progress * (3.0f - 2.0f * Progress));
   yield return null;
  }
 }
 public virtual IEnumerator Reset (){
  yield return new WaitForSeconds (2);
  // Clearing launched ends a running MoveObject loop, and it stays false afterwards, so the
  // platform waits at targetA until launched is set again.
  launched = false;
  Start();
  restarted = false;
  target= "targetB";
 }

 public virtual void OnDrawGizmos(){
  Gizmos.color = new Color(1 ,0 ,0 ,.5f);
  Gizmos.DrawCube(targetA.transform.position, new Vector3(3.5f ,1 ,1 ));
  Gizmos.color = new Color(0 ,1 ,0 ,.5f);
  Gizmos.DrawCube(targetB.transform.position, new Vector3(3.5f ,1 ,1 ));
  Gizmos.color = new Color(1 ,1 ,0 ,1 );
  Gizmos.DrawLine(targetA.transform.position ,targetB.transform.position );
 }
}
