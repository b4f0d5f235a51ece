/*
 * While the player stays in the trigger and can be hurt, passes this spike to
 * Player.controller.OnSpikes each physics step, plays the act animation if there is one, and
 * spawns the fx object at most once every two seconds.
 */
using UnityEngine;

using System.Collections;





[System.Serializable]
public class spikes : MonoBehaviour{
 public float force = 4.2f;
 private bool canHurt;
 private bool inTrigger;
 public GameObject fx;
 private bool cooldown;

 public virtual void  OnTriggerStay ( Collider hit  ){
  if (PlatformerController.canHurt && Player.CurHealth() > 0){
   if (hit.gameObject != Player.@object)return;
   
      
   if (GetComponent(typeof(Animation)) != null)
    animation.CrossFade("act");
   
      
   Player.controller.OnSpikes(this);
   if (!cooldown){
    Instantiate (fx, hit.transform.position, Quaternion.Euler (0, 180, 0));
    cooldown = true;
    StartCoroutine(CoolDown());
   }
   
  }
 }

 public virtual IEnumerator  CoolDown (){
  yield return new WaitForSeconds (2);
  cooldown = false;
 }
}
