using UnityEngine;
using Xunit;

/// <summary>Pause, level end, score screen.</summary>
public class EndTests
{
	/// <summary>
	/// Looks up the "levelAttributes" object by name on every read and returns its component.
	/// </summary>
	static levelAttributes Attributes { get { return GameObject.Find("levelAttributes").GetComponent<levelAttributes>(); } }

	static GameObject Hero(params (string, int)[] prefs)
	{
		// Builds Level_01 with the given prefs, then attaches a PauseScreen prefab whose "Resume"
		// child carries PauseMenuButton, and assigns it to PauseScreen.
		GameObject hero = Scene.Level01(prefs);
		GameObject screen = Engine.Prefab("PauseScreen");
		GameObject button = new GameObject("Resume");
		button.transform.parent = screen.transform;
		button.AddComponent<Renderer>();
		button.AddComponent<PauseMenuButton>().ScreenObject = screen;
		Attributes.PauseScreen = screen;
		return hero;
	}

	[Fact]
	public void EscapePausesAfterTheFirstSecondsAndResumingRestoresTheRun()
	{
		Hero(("VolMusic", 1), ("VolSound", 1));
		// An escape press at 4 seconds does not pause; one made 0.44 seconds later does.
		Scene.Run(4);
		Engine.Press("escape");
		Scene.Run(0.04f);
		Assert.False(levelAttributes.Paused);
		Engine.Release("escape");
		Scene.Run(0.4f);
		Engine.Press("escape");
		Scene.Run(0.04f);
		Engine.Release("escape");
		Assert.True(levelAttributes.Paused);
		// Pausing sets Time.timeScale to 0 and cuts VolSound from 1 to 0.25, and the character
		// stays put for a second.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0.25f, levelAttributes.VolSound);
		float x = Scene.Character.transform.position.x;
		Scene.Run(1);
		Assert.Equal(x, Scene.Character.transform.position.x);
		// 0.06 seconds after unpausing, timeScale is 0.8075 to four decimals, VolSound is back at
		// 1 and the pause screen clone is gone.
		Engine.Press("escape");
		Scene.Run(0.06f);
		Assert.False(levelAttributes.Paused);
		Assert.Equal(0.8075f, Time.timeScale, 4);
		Assert.Equal(1, levelAttributes.VolSound);
		Assert.Null(GameObject.Find("PauseScreen(Clone)"));
	}

	[Fact]
	public void ThePauseButtonPausesOnceAndNotAfterTheEnd()
	{
		Hero();
		Button_Pause pause = Scene.Make("Pause", go => { go.AddComponent<Renderer>(); go.AddComponent<Button_Pause>(); go.transform.localScale = Vector3.one * 0.8f; }).GetComponent<Button_Pause>();
		Scene.Run(4.5f);
		pause.SendMessage("OnMouseOver");
		// Hovering scales the 0.8 button by 1.1 to 0.88, and exiting restores 0.8.
		Assert.Equal(0.88f, pause.transform.localScale.x, 4);
		pause.SendMessage("OnMouseExit");
		Assert.Equal(0.8f, pause.transform.localScale.y, 4);
		// A click pauses within 0.1 seconds and DoPause is cleared; clicking Resume unpauses.
		pause.SendMessage("OnMouseDown");
		Scene.Run(0.1f);
		Assert.True(levelAttributes.Paused);
		Assert.False(levelAttributes.DoPause);
		GameObject.Find("Resume").SendMessage("OnMouseDown");
		Scene.Run(0.04f);
		Assert.False(levelAttributes.Paused);
		// With levelFinished set, a pause click neither pauses nor leaves DoPause set.
		levelAttributes.levelFinished = true;
		pause.SendMessage("OnMouseDown");
		Scene.Run(0.04f);
		Assert.False(levelAttributes.Paused);
		Assert.False(levelAttributes.DoPause);
	}

	[Fact]
	public void TheExitBanksTheCoinsAndLoadsTheNextLevelWithScoreCoinsAndHealth()
	{
		GameObject hero = Hero(("Upgrade5", 3), ("Coins", 100), ("Upgrade1", 3));
		Scene.Run(5);
		levelAttributes.coins = 7;
		Player.health.health = 3;
		// Damage(1) runs as a coroutine, taking health from 3 to 2; that value is expected again
		// in Level_02.
		Player.health.StartCoroutine(Player.health.Damage(1));
		// At x 18.4 the score after a zero-length frame is 18.
		hero.transform.position = new Vector3(18.4f, 0, 0);
		Engine.Frame(0);
		Assert.Equal(18, levelAttributes.score);
		Attributes.SendMessage("OnTriggerEnter", hero.collider);
		Assert.True(levelAttributes.reachedEnd);
		// The level is still Level_01 1.46 seconds after the exit and "loading" by 1.50, with
		// Level_02 queued.
		Scene.Run(1.46f);
		Assert.Equal("Level_01", Application.loadedLevelName);
		Scene.Run(0.04f);
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Equal("Level_02", PlayerPrefs.GetString("levelToLoad"));
		// 100 banked coins plus 7 gives 107. TransferScore 518 is expected from a score of 18.
		Assert.Equal(107, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(518, PlayerPrefs.GetInt("TransferScore"));

		Application.LoadLevel("Level_02");
		Engine.Frame(0);
		// Level.Build makes the Level_02 character, which must start with TransferScore 518, 7
		// coins and health 2.
		Scene.Character = Level.Build();
		Engine.Frame(0.02f);
		Assert.Equal(518, levelAttributes.TransferScore);
		Assert.Equal(7, levelAttributes.coins);
		Assert.Equal(2, Player.CurHealth());
		// At the next exit only the 6 new coins are banked (107 + 6 = 113), and TransferCoins
		// becomes the running 13.
		levelAttributes.coins += 6;
		Attributes.SendMessage("OnTriggerEnter", Scene.Character.collider);
		Scene.Run(1.5f);
		Assert.Equal(113, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(13, PlayerPrefs.GetInt("TransferCoins"));
	}

	[Fact]
	public void TheFinalLevelFinishesWithTheScoreScreenAndJumpRestarts()
	{
		GameObject hero = Hero(("Coins", 100), ("HighScore", 10));
		GameObject screen = Engine.Prefab("ScoreScreen");
		Level.AddClips(screen, 1, "show");
		screen.AddComponent<scoreScreen>();
		Attributes.ScoreScreen = screen;
		// With finalLevel set, the exit shows the score screen.
		Attributes.finalLevel = true;
		Scene.Run(5);
		levelAttributes.coins = 7;
		levelAttributes.TransferScore = 40;
		levelAttributes.TransferCoins = 3;
		int score = levelAttributes.score;
		Attributes.SendMessage("OnTriggerEnter", hero.collider);
		Engine.Frame(0.02f);
		Assert.Equal(1, Time.timeScale);
		// Coins become 100 + 7 - 3 = 104, since the 3 transfer coins are subtracted. The score
		// becomes score + 40 + 7, which also replaces the HighScore of 10.
		Assert.Equal(104, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(score + 47, PlayerPrefs.GetInt("CurrentScore"));
		Assert.Equal(score + 47, PlayerPrefs.GetInt("HighScore"));
		Engine.Frame(0.02f);
		GameObject shown = GameObject.Find("ScoreScreen");
		Assert.True(shown.animation.IsPlaying("show"));
		Scene.Run(1.1f);
		Assert.False(shown.animation.isPlaying);
		// A Jump press just after "show" ends does not restart; one a second later loads "loading"
		// with Level_01 queued.
		Engine.Press("Jump");
		Scene.Run(0.04f);
		Assert.NotEqual("loading", Application.loadedLevelName);
		Engine.Release("Jump");
		Scene.Run(1);
		Engine.Press("Jump");
		Scene.Run(0.04f);
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Equal("Level_01", PlayerPrefs.GetString("levelToLoad"));
	}

	[Theory]
	[InlineData(300, 3)]
	[InlineData(700, 6)]
	[InlineData(1200, 15)]
	[InlineData(3000, 33)]
	[InlineData(6000, 60)]
	public void TheTotalCountsUpFasterForBiggerScoresThenShowsTheExactSum(int total, int step)
	{
		Scene.New("Level_05");
		// score, coins and TransferScore add up to total: (total - 101) + 100 + 1.
		levelAttributes.score = total - 101;
		levelAttributes.coins = 100;
		levelAttributes.TransferScore = 1;
		GameObject counter = Scene.Make("Total", go => { go.AddComponent<TextMesh>(); go.AddComponent<scoreCounting>(); });
		Engine.Frame(0.02f);
		// The counter reads "0" until levelFinished, then shows one step after the first frame,
		// e.g. 3 for 300 or 60 for 6000.
		Assert.Equal("0", Scene.Text(counter));
		levelAttributes.levelFinished = true;
		Engine.Frame(0.02f);
		Assert.Equal(step.ToString(), Scene.Text(counter));
		// total / step is integer division, divided by 50 frames per second, plus 0.1 seconds of
		// slack. For example 300 / 3 gives 2.1 seconds and 700 / 6 = 116 gives 2.42. The text ends
		// on the exact total.
		Scene.Run(total / step / 50f + 0.1f);
		Assert.Equal(total.ToString(), Scene.Text(counter));
	}

	[Fact]
	public void TheHudShowsScoreCoinsAndHeartsUntilTheEndAndTheHighScoreTextOnlyForANewOne()
	{
		// Upgrade1 2 allows a second heart; HighScore and CurrentScore are both 50.
		Hero(("Upgrade1", 2), ("HighScore", 50), ("CurrentScore", 50));
		Scene.Run(5);
		levelAttributes.TransferScore = 5;
		GameObject score = Scene.Make("Score", go => { go.AddComponent<TextMesh>(); go.AddComponent<DisplayLevelScore>(); });
		GameObject coins = Scene.Make("Coins", go => { go.AddComponent<TextMesh>(); DisplayLevelScore d = go.AddComponent<DisplayLevelScore>(); d.displayCoins = true; d.displayScore = false; });
		GameObject total = Scene.Make("Total", go => { go.AddComponent<TextMesh>(); go.AddComponent<scoreCounting>().CountScore = true; });
		HeartsDisplay heart2 = Scene.Make("Heart2", go => { go.AddComponent<Renderer>(); go.AddComponent<HeartsDisplay>().heartID = 2; }).GetComponent<HeartsDisplay>();
		DestroyHighscoreText newHigh = Scene.Add<DestroyHighscoreText>("NewHigh");
		levelAttributes.coins = 3;
		Player.health.health = 2;
		Engine.Frame(0.02f);
		// The score display shows score plus TransferScore 5, and the CountScore total matches it.
		Assert.Equal((levelAttributes.score + 5).ToString(), Scene.Text(score));
		Assert.Equal("3", Scene.Text(coins));
		Assert.Equal(Scene.Text(score), Scene.Text(total));
		Assert.True(heart2.renderer.enabled);
		Assert.True(newHigh != null);
		// At health 1 the second heart is hidden and positioned between x 1 and the character's x.
		Player.health.health = 1;
		Engine.Frame(0.02f);
		Assert.False(heart2.renderer.enabled);
		Assert.InRange(heart2.transform.position.x, 1, Scene.Character.transform.position.x);
		// The callback sets CurrentScore to 49, below the HighScore of 50, and this "Old" text is
		// destroyed once the level finishes.
		Scene.Add<DestroyHighscoreText>("Old", d => PlayerPrefs.SetInt("CurrentScore", 49));
		levelAttributes.levelFinished = true;
		Engine.Frame(0.02f);
		// When the level finishes, the score and coin displays are destroyed.
		Assert.True(score == null && coins == null);
		Assert.Null(GameObject.Find("Old"));
	}
}
