using UnityEngine;

[System.Serializable]
public class scoreScreen : MonoBehaviour 
{
	private bool finished;
	
	public override void Start()
	{
		gameObject.name = "ScoreScreen";
	}

	public override void Update()
	{
		// The finished flag makes the animation start only once, not every frame after the level
		// ends.
		if (levelAttributes.levelFinished == true && !finished)
		{
			animation.Play();
			finished = true;
		}		
	}

	public override void Main (){}
}
