using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void RunningScoresTheDistanceFromTheSpawnPoint()
	{
		Scene.New("Level_01");
		GameObject character = Level.Build();
		System.Collections.Generic.HashSet<GameObject> reached = new System.Collections.Generic.HashSet<GameObject>();
		for (int i = 0; i < 500; i++)
		{
			Engine.Frame(0.02f);
			Level.Physics(character, reached);
		}
		Assert.Empty(Engine.Errors);
		Assert.True(character.transform.position.x > 20);
		Assert.Equal(Mathf.Round(character.transform.position.x), levelAttributes.score);
	}
}
