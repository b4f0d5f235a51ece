/*
 * Drives the menu scripts by building each screen from bare objects through Scene, poking it with
 * clicks, typed text, SendMessage mouse events and timed frames, then checking the loaded level
 * name, PlayerPrefs, text meshes and renderer state. Every test begins with Scene.New, which
 * resets the engine, restores the scripts' statics to their start values and loads the named
 * level. Scene.Run plays 50 frames of 0.02 s per simulated second, while Engine.Frame plays a
 * single frame of the given length.
 */
using UnityEngine;
using Xunit;

/// <summary>Splash, new player, menu navigation, options and volume, profile displays.</summary>
public class MenuTests
{
	/// <summary>
	/// Builds a splash screen whose skin and black texture are given fresh objects so it can draw;
	/// the two flags are passed straight to Skipable and FadeOutOnly.
	/// </summary>
	static Splash_Screen Splash(bool skipable = true, bool fadeOutOnly = false)
	{
		return Scene.Add<Splash_Screen>("Splash", s => { s.MenuSkin = new GUISkin(); s.blackTexture = new Texture(); s.Skipable = skipable; s.FadeOutOnly = fadeOutOnly; });
	}

	[Fact]
	public void SplashFadesAndSendsAFirstTimePlayerToMenuUserNew()
	{
		Scene.New("Splash");
		Splash();
		// 1.5 s is 75 frames, which should land mid-fade, so the newest drawn colour must have an
		// alpha between 0.4 and 0.6.
		Scene.Run(1.5f);
		Assert.InRange(Engine.Drawn[Engine.Drawn.Count - 1].color.a, 0.4f, 0.6f);
		// At 3.9 s the splash must still be showing, and 0.2 s later the first-time player must be
		// on Menu_UserNew, so the load falls between 3.9 s and 4.1 s.
		Scene.Run(2.4f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Scene.Run(0.2f);
		Assert.Equal("Menu_UserNew", Application.loadedLevelName);
	}

	/// <summary>
	/// With NotFirstRUN set, PlayerID picks the target: 0 routes to Menu_Register, and 7 (any id
	/// the data gives) routes to Menu_Main.
	/// </summary>
	[Theory]
	[InlineData(0, "Menu_Register")]
	[InlineData(7, "Menu_Main")]
	public void AClickOnTheSplashRoutesAReturningPlayerAtOnce(int playerId, string expected)
	{
		Scene.New("Splash");
		PlayerPrefs.SetInt("NotFirstRUN", 1);
		PlayerPrefs.SetInt("PlayerID", playerId);
		Splash();
		Engine.Click(400, 300);
		// One 0.02 s frame is enough, so the click has to act at once rather than wait for the
		// fade.
		Engine.Frame(0.02f);
		Assert.Equal(expected, Application.loadedLevelName);
	}

	[Fact]
	public void AnUnskipableSplashLoadsNothingAndAFadeOutOnlySplashGoesOnceClear()
	{
		Scene.New("Splash");
		Splash(skipable: false);
		Engine.Click(400, 300);
		// Six seconds covers the whole fade of a skippable splash, yet no level may load when
		// Skipable is false.
		Scene.Run(6);
		Assert.Equal("Splash", Application.loadedLevelName);

		Scene.New("Splash");
		Splash_Screen fade = Splash(fadeOutOnly: true);
		Engine.Click(400, 300);
		// A FadeOutOnly splash still exists at 1.9 s and is destroyed by 2.1 s, and the level name
		// stays Splash, so it removes itself instead of routing anywhere.
		Scene.Run(1.9f);
		Assert.True(fade != null);
		Scene.Run(0.2f);
		Assert.True(fade == null);
		Assert.Equal("Splash", Application.loadedLevelName);
	}

	/// <summary>
	/// Assembles the name-entry screen: the text field, the name checker and a clickable continue
	/// button that carries a Renderer and the TextMesh it writes its prompt into.
	/// </summary>
	static NameEntryButton NameScreen(bool changePlayer = false)
	{
		Scene.Add<enterYourName>("Name", e => { e.MenuSkin = new GUISkin(); e.ChangePlayer = changePlayer; });
		Scene.Add<CheckPlayerName>("Check");
		return Scene.Make("Button", go => { go.AddComponent<Renderer>(); go.AddComponent<TextMesh>(); go.AddComponent<NameEntryButton>(); }).GetComponent<NameEntryButton>();
	}

	[Fact]
	public void ANewPlayerTypesACleanNameAndRegisters()
	{
		Scene.New("Menu_UserNew");
		NameEntryButton button = NameScreen();
		// The name screen must already have set VolMusic to 1 as it is built, before any frame
		// runs.
		Assert.Equal(1, PlayerPrefs.GetInt("VolMusic"));
		Scene.Run(0.2f);
		Assert.Equal("Enter Your Name Above", Scene.Text(button.gameObject));
		Engine.Click(400, 300);
		Engine.Frame(0.02f);
		Assert.Equal("", enterYourName.UserName);
		// The typed text keeps letters, digits and the space but drops '#' and '!', so "Ann#1 !"
		// becomes "Ann1 ".
		Engine.Type("Ann#1 !");
		Scene.Run(0.04f);
		Assert.Equal("Ann1 ", enterYourName.UserName);
		Assert.Equal("Click here to continue", Scene.Text(button.gameObject));
		// Upgrade3 is set to 2 just before registering so the test can see registration write it
		// back to 0.
		PlayerPrefs.SetInt("Upgrade3", 2);
		button.SendMessage("OnMouseDown");
		Engine.Frame(0.02f);
		Assert.Equal("Menu_Register", Application.loadedLevelName);
		Assert.Equal("Ann1 ", PlayerPrefs.GetString("UserName"));
		Assert.Equal(1, PlayerPrefs.GetInt("NotFirstRUN"));
		Assert.Equal(0, PlayerPrefs.GetInt("Upgrade3"));
		Assert.Equal(1, PlayerPrefs.GetInt("VolSound"));
	}

	[Fact]
	public void TheNameIsCutAt15CharactersAndTheButtonRefusesAnEmptyOrUntouchedName()
	{
		Scene.New("Menu_UserNew");
		NameEntryButton button = NameScreen();
		Scene.Run(0.2f);
		// Clicking continue before the field has been touched must not leave the screen.
		button.SendMessage("OnMouseDown");
		Engine.Frame(0.02f);
		Assert.Equal("Menu_UserNew", Application.loadedLevelName);
		// Clicking the field starts editing; two frames let the edit take effect, yet an empty
		// name must still be refused.
		Engine.Click(400, 300);
		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
		button.SendMessage("OnMouseDown");
		Engine.Frame(0.02f);
		Assert.Equal("Menu_UserNew", Application.loadedLevelName);
		Assert.Equal("Enter Your Name Above", Scene.Text(button.gameObject));
		// Nineteen letters are cut to the first fifteen, A to O, and the backspace then removes O,
		// which leaves the fourteen letters A to N.
		Engine.Type("ABCDEFGHIJKLMNOPQRS");
		Engine.Frame(0.02f);
		Engine.Type("\b");
		Engine.Frame(0.02f);
		Assert.Equal("ABCDEFGHIJKLMN", enterYourName.UserName);
	}

	[Fact]
	public void AReturningPlayerIsSentOnOrGetsTheStoredNameBack()
	{
		Scene.New("Menu_UserNew");
		PlayerPrefs.SetInt("NotFirstRUN", 1);
		// A returning player is routed as soon as the screen runs: with no PlayerID set the result
		// is Menu_Register, and with PlayerID 7 it is Menu_Main.
		NameScreen();
		Engine.Frame(0.02f);
		Assert.Equal("Menu_Register", Application.loadedLevelName);

		Scene.New("Menu_UserNew");
		PlayerPrefs.SetInt("NotFirstRUN", 1);
		PlayerPrefs.SetInt("PlayerID", 7);
		NameScreen();
		Engine.Frame(0.02f);
		Assert.Equal("Menu_Main", Application.loadedLevelName);

		Scene.New("Menu_UserNew");
		PlayerPrefs.SetInt("NotFirstRUN", 1);
		PlayerPrefs.SetString("UserName", "Bo");
		// With ChangePlayer the returning player stays on the screen, and the field is filled with
		// the stored name instead.
		NameScreen(changePlayer: true);
		Engine.Frame(0.02f);
		Assert.Equal("Bo", enterYourName.UserName);
		Assert.Equal("Menu_UserNew", Application.loadedLevelName);
	}

	/// <summary>
	/// Makes a clickable object with a Renderer and a component of type T, and applies the optional
	/// setup to that component before returning it.
	/// </summary>
	static T Clickable<T>(System.Action<T> set = null) where T : Component
	{
		return Scene.Make("Button", go => { go.AddComponent<Renderer>(); set?.Invoke(go.AddComponent<T>()); }).GetComponent<T>();
	}

	[Fact]
	public void AButtonLoadsItsLevelThroughTheLoadingScreen()
	{
		Scene.New("Menu_Main");
		Button button = Clickable<Button>(b => { b.Link = "Level_04"; b.SkipLoadingScreen = false; });
		Engine.Frame(0.02f);
		button.SendMessage("OnMouseDown");
		// The press scales the button to 1.3 at once, before any frame runs.
		Assert.Equal(1.3f, button.transform.localScale.x, 3);
		Engine.Frame(0.02f);
		Assert.Equal("loading", Application.loadedLevelName);
		// The loading screen runs at half time scale; the level changes between 0.9 s and 1.1 s of
		// frames, and the time scale must be back at 1 afterwards.
		Time.timeScale = 0.5f;
		Scene.Add<loading>("Loading");
		Scene.Run(0.9f);
		Assert.Equal("loading", Application.loadedLevelName);
		Scene.Run(0.2f);
		Assert.Equal("Level_02", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MenuButtonsLookAndLoadQuitOrOpenALink()
	{
		Scene.New("Menu_Main");
		// The menu button starts blue with Color1 black, so the hover and exit checks can tell its
		// hover colour apart from its original colour.
		MenuButton menu = Clickable<MenuButton>(b => { b.Link = "Menu_Upgrades"; b.Color1 = Color.black; b.renderer.material.color = new Color(0, 0, 1); });
		Button direct = Clickable<Button>(b => b.Link = "Menu_Options");
		// The web link also has closeButton set, yet the press must only open the URL and not ask
		// the application to quit.
		MenuButton web = Clickable<MenuButton>(b => { b.Link = "http://example.org"; b.WebLink = true; b.closeButton = true; });
		Button close = Clickable<Button>(b => b.CloseButton = true);
		Engine.Frame(0.02f);
		menu.SendMessage("OnMouseOver");
		direct.SendMessage("OnMouseOver");
		Assert.Equal(new Vector3(1.1f, 1.1f, 1), menu.transform.localScale);
		Assert.Equal(Color.black, menu.renderer.material.color);
		// Hovering a plain Button shifts its texture offset to 0.125, and the exit puts it back to
		// 0.
		Assert.Equal(new Vector2(0.125f, 0), direct.renderer.material.mainTextureOffset);
		menu.SendMessage("OnMouseExit");
		direct.SendMessage("OnMouseExit");
		Assert.Equal(new Color(0, 0, 1), menu.renderer.material.color);
		Assert.Equal(Vector3.one, direct.transform.localScale);
		Assert.Equal(new Vector2(0, 0), direct.renderer.material.mainTextureOffset);
		web.SendMessage("OnMouseDown");
		Assert.Equal("http://example.org", Engine.OpenedURL);
		Assert.False(Engine.QuitRequested);
		close.SendMessage("OnMouseDown");
		Assert.True(Engine.QuitRequested);
		// The time scale is set to 0 before the press so the test can see a menu button load its
		// level and restore the time scale to 1.
		Time.timeScale = 0;
		menu.SendMessage("OnMouseDown");
		Engine.Frame(0.02f);
		Assert.Equal("Menu_Upgrades", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MenuHelpersStoreTheLevelResetTimeAndWipeThePrefs()
	{
		Scene.New("Menu_Main");
		PlayerPrefs.SetInt("Coins", 5);
		Time.timeScale = 0;
		// The list starts with the text "_", and the spinner must stay while it reads so and be
		// destroyed after one frame once it reads "Level 1".
		GameObject list = Scene.Make("List", go => go.AddComponent<TextMesh>().text = "_");
		DestroyLoadingAnimation spinner = Scene.Add<DestroyLoadingAnimation>("Spinner", d => d.ListMesh = list);
		Scene.Add<firstRun>("FirstRun");
		Scene.Add<main>("Main");
		Scene.Add<timescale>("Timescale");
		// A single frame with the helpers in place must reset the time scale to 1, store Level_01
		// as levelToLoad and wipe the Coins pref set above.
		Engine.Frame(0.02f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Level_01", PlayerPrefs.GetString("levelToLoad"));
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		Assert.True(spinner != null);
		list.GetComponent<TextMesh>().text = "Level 1";
		Engine.Frame(0.02f);
		Assert.True(spinner == null);
	}

	[Fact]
	public void AnOptionToggleSwitchesItsParamAndLine()
	{
		Scene.New("Menu_Options");
		GameObject line = Scene.Make("Line", go => go.AddComponent<Renderer>());
		// The toggle writes Value 1 into VolSound and shows or hides Line; at start the line is
		// shown and the texture offset is 0.75.
		OptionToggle toggle = Clickable<OptionToggle>(t => { t.Param = "VolSound"; t.Value = 1; t.Line = line; });
		Engine.Frame(0.02f);
		Assert.True(line.renderer.enabled);
		Assert.Equal(new Vector2(0.75f, 0), toggle.renderer.material.mainTextureOffset);
		// The first press stores 1 and hides the line, and the second stores 0 and shows it again,
		// so each press flips both.
		toggle.SendMessage("OnMouseDown");
		Assert.Equal(1, PlayerPrefs.GetInt("VolSound"));
		Assert.False(line.renderer.enabled);
		toggle.SendMessage("OnMouseExit");
		Assert.Equal(new Vector2(0, 0), toggle.renderer.material.mainTextureOffset);
		toggle.SendMessage("OnMouseDown");
		Assert.Equal(0, PlayerPrefs.GetInt("VolSound"));
		Assert.True(line.renderer.enabled);
	}

	[Fact]
	public void MusicFadesInToTheVolumeAndSoundFollowsIt()
	{
		Scene.New("Level_01");
		PlayerPrefs.SetInt("VolMusic", 1);
		levelAttributes.VolMusic = 0.5f;
		levelAttributes.VolSound = 0.25f;
		// Game music fades, while menu music with menuMusic set goes straight to 1; the sound
		// source takes levelAttributes.VolSound.
		AudioSource game = Scene.Make("Music", go => { go.AddComponent<AudioSource>(); go.AddComponent<MusicVolume>(); }).audio;
		AudioSource menu = Scene.Make("MenuMusic", go => { go.AddComponent<AudioSource>(); go.AddComponent<MusicVolume>().menuMusic = true; }).audio;
		AudioSource sound = Scene.Make("Sound", go => { go.AddComponent<AudioSource>(); go.AddComponent<AjustVolume>(); }).audio;
		Scene.Run(0.2f);
		// Ten frames in, the game music has risen to 0.1, and by 1.2 s it has reached VolMusic,
		// 0.5.
		Assert.Equal(0.1f, game.volume, 3);
		Assert.Equal(1, menu.volume);
		Assert.Equal(0.25f, sound.volume);
		Scene.Run(1);
		Assert.Equal(0.5f, game.volume);
	}

	[Fact]
	public void ProfileDisplaysShowTheStoredValues()
	{
		Scene.New("Menu_Main");
		PlayerPrefs.SetString("UserName", "Ann");
		PlayerPrefs.SetInt("HighScore", 420);
		PlayerPrefs.SetInt("b2", 3);
		// With no settings DisplayUserName shows UserName; with StringName HighScore in Int mode
		// it shows 420, and in Bool mode it leaves the text "x" as it was.
		GameObject name = Scene.Make("Name", go => { go.AddComponent<TextMesh>(); go.AddComponent<DisplayUserName>(); });
		GameObject coins = Scene.Make("Coins", go => { go.AddComponent<TextMesh>(); DisplayUserName d = go.AddComponent<DisplayUserName>(); d.StringName = "HighScore"; d.Int_Float_String = "Int"; });
		GameObject other = Scene.Make("Other", go => { go.AddComponent<TextMesh>().text = "x"; go.AddComponent<DisplayUserName>().Int_Float_String = "Bool"; });
		GameObject high = Scene.Make("High", go => { go.AddComponent<TextMesh>(); go.AddComponent<DisplayUserScore>(); });
		// Booster 2 shows the b2 pref, 3, and booster 3, whose pref was never set, shows 0.
		GameObject b2 = Scene.Make("B2", go => { go.AddComponent<TextMesh>(); go.AddComponent<DisplayBoosterCount>().BoosterID = 2; });
		GameObject b3 = Scene.Make("B3", go => { go.AddComponent<TextMesh>(); go.AddComponent<DisplayBoosterCount>().BoosterID = 3; });
		Engine.Frame(0.02f);
		Assert.Equal("Ann", Scene.Text(name));
		Assert.Equal("420", Scene.Text(coins));
		Assert.Equal("x", Scene.Text(other));
		Assert.Equal("420", Scene.Text(high));
		Assert.Equal("3", Scene.Text(b2));
		Assert.Equal("0", Scene.Text(b3));
	}
}
