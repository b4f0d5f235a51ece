/*
 * Sets a named legacy animation's speed after a start delay, then plays the Animation component
 * once or forever with cyclePause seconds between plays. RandomTime replaces the delay with 0 to 2
 * s and scales speed by 0.5 to 1.5.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Level/animationCycleSetup")]
public class animationCycleSetup : MonoBehaviour {
	public string AnimationName;
	public float cyclePause = 2;
	public float firstPause;
	public float speed = 1;
	public bool RandomTime;
	public bool DoCycle = true;
	IEnumerator Start () {
		if(!RandomTime)
		yield return new WaitForSeconds(firstPause);
		else
		yield return new WaitForSeconds(Random.Range(0f, 2f));
		animation[AnimationName].speed = speed;
		if(RandomTime)
		animation[AnimationName].speed = animation[AnimationName].speed * Random.Range(0.5f, 1.5f);
		if(DoCycle)
		StartCoroutine(AnimationCycle());
		else
		animation.Play();
	}
	IEnumerator AnimationCycle () {
		while(true) {
			animation.Play();
			// For example, a pause of 2 with a 1.5 s clip replays every 3.5 s.
			yield return new WaitForSeconds(cyclePause + animation[AnimationName].length);
		}
	}
}
