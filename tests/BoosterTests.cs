/*
 * Exercises the booster shop and the boosters against the stub engine. The helpers build a
 * shop-screen prefab and a booster-display prefab out of child objects that carry renderers. Each
 * test starts from Scene.New or Scene.Level01, sends the messages Unity would send
 * (OnTriggerEnter, OnTriggerExit, OnMouseDown, OnMouseOver), advances time with Engine.Frame or
 * Scene.Run, and then checks PlayerPrefs, levelAttributes, Time.timeScale and the renderers'
 * texture offsets.
 */
using UnityEngine;
using Xunit;

/// <summary>The booster shop and boosters at work.</summary>
public class BoosterTests
{
	/// <summary>
	/// Every child gets a Renderer so that tests can read renderer.material.mainTextureOffset on
	/// it. The setup callback runs synchronously after the child is parented under the given
	/// object.
	/// </summary>
	static GameObject Child(GameObject parent, string name, System.Action<GameObject> setup)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.AddComponent<Renderer>();
		setup(go);
		return go;
	}

	/// <summary>The shop screen prefab: two tabs, the texts, Buy and Close.</summary>
	static GameObject ShopScreen()
	{
		GameObject screen = Engine.Prefab("ShopScreen");
		GameObject sound = Engine.Prefab("Ding");
		for (int id = 1; id <= 2; id++)
		{
			int tab = id;
			// Each tab's icon is made as a sibling under the screen, not under the tab, and it
			// gets only the Renderer that Child adds.
			Child(screen, "Tab" + tab, go => { booster_tab t = go.AddComponent<booster_tab>(); t.TabID = tab; t.Icon = Child(screen, "Icon" + tab, i => { }); });
		}
		Child(screen, "Texts", go =>
		{
			BoosterText t = go.AddComponent<BoosterText>();
			t.TitleText = Child(screen, "Title", m => m.AddComponent<TextMesh>());
			t.DescriptionText = Child(screen, "Info", m => m.AddComponent<TextMesh>());
			t.TitlePriceText = Child(screen, "Price", m => m.AddComponent<TextMesh>());
		});
		Child(screen, "Buy", go => go.AddComponent<Button_BuyBooster>().SoundFx = sound);
		Child(screen, "Close", go => { Button_CloseShop c = go.AddComponent<Button_CloseShop>(); c.ShopScreen = screen; c.SoundFx = sound; });
		return screen;
	}

	static GameObject Displays()
	{
		GameObject shown = Engine.Prefab("Boosters");
		for (int id = 1; id <= 3; id++)
		{
			int n = id;
			Child(shown, "Booster" + n, go => go.AddComponent<Display_ActivatedBoosters>().ID = n);
		}
		return shown;
	}

	[Fact]
	public void TheShopStopsTheRunSellsABoosterAndSpendsItOnTheWayOut()
	{
		// Starts with 6000 coins and two of booster 3. The later checks read these as PlayerPrefs
		// "Coins" and "b3".
		GameObject hero = Scene.Level01(("VolMusic", 1), ("VolSound", 1), ("Coins", 6000), ("b3", 2), ("Upgrade4", 2));
		Scene.Run(4);
		shop booth = Scene.Add<shop>("Shop", s => { s.ShopScreen = ShopScreen(); s.DisplayBoosters = Displays(); });
		Engine.Frame(0.02f);
		booth.SendMessage("OnTriggerEnter", hero.collider);
		// After 0.2 s the screen is not there yet, but music is already at 0.25 and the
		// controller's direction is 0. Only after another 0.2 s does the clone exist.
		Scene.Run(0.2f);
		Assert.Null(GameObject.Find("ShopScreen(Clone)"));
		Assert.Equal(0.25f, levelAttributes.VolMusic);
		Assert.Equal(0, PlatformerController.direction, 3);
		Scene.Run(0.2f);
		Assert.NotNull(GameObject.Find("ShopScreen(Clone)"));
		GameObject.Find("Tab2").SendMessage("OnMouseDown");
		Engine.Frame(0.02f);
		Assert.Equal("EXTRA METRES", Scene.Text(GameObject.Find("Title")));
		Assert.Equal("SCORE WILL GROW FASTER", Scene.Text(GameObject.Find("Info")));
		// The price checked here is the one Buy spends: 6000 - 5000 leaves the 1000 coins asserted
		// below.
		Assert.Equal("5000", Scene.Text(GameObject.Find("Price")));
		GameObject.Find("Buy").SendMessage("OnMouseDown");
		Engine.Frame(0.02f);
		Assert.Equal(1, PlayerPrefs.GetInt("b2"));
		Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(new Vector2(0.75f, 1), GameObject.Find("Buy").renderer.material.mainTextureOffset);
		// A second Buy, with 1000 coins against a 5000 price, must leave the count of b2 at 1.
		GameObject.Find("Buy").SendMessage("OnMouseDown");
		Assert.Equal(1, PlayerPrefs.GetInt("b2"));
		GameObject.Find("Close").SendMessage("OnMouseDown");
		Scene.Run(0.3f);
		Assert.Null(GameObject.Find("ShopScreen(Clone)"));
		Assert.Equal(1, PlatformerController.direction);
		// Leaving the shop spends one of each stored booster: b2 goes from 1 to 0 and b3 from 2 to
		// 1, and booster2 is recorded as 1 for later levels.
		booth.SendMessage("OnTriggerExit", hero.collider);
		Engine.Frame(0.02f);
		Assert.Equal(1, levelAttributes.VolMusic);
		Assert.Equal(1, levelAttributes.VolSound);
		Assert.Equal(0, PlayerPrefs.GetInt("b2"));
		Assert.Equal(1, PlayerPrefs.GetInt("b3"));
		Assert.Equal(1.2f, levelAttributes.ScoreMultiplier, 4);
		Assert.Equal(1.15f, Time.timeScale, 4);
		Assert.Equal(1, PlayerPrefs.GetInt("booster2"));
		Assert.Equal(new Vector2(0, -0.5f), GameObject.Find("Booster1").renderer.material.mainTextureOffset);
		Assert.Equal(new Vector2(0, 0), GameObject.Find("Booster2").renderer.material.mainTextureOffset);
		// The stub's == makes a destroyed object equal to null, so this checks that the shop
		// destroyed itself.
		Assert.True(booth == null);
	}

	[Fact]
	public void TabsShowWhichIsSelectedAndLeavingWithNoBoostersShowsNothing()
	{
		Scene.New("Level_01");
		Object.Instantiate(ShopScreen(), Vector3.zero, Quaternion.identity);
		Engine.Frame(0.02f);
		GameObject tab1 = GameObject.Find("Tab1"), tab2 = GameObject.Find("Tab2");
		Assert.Equal(new Vector2(0.5f, 0), tab1.renderer.material.mainTextureOffset);
		tab2.SendMessage("OnMouseOver");
		Assert.Equal(new Vector2(0.125f, 0), tab2.renderer.material.mainTextureOffset);
		tab2.SendMessage("OnMouseDown");
		Engine.Frame(0.02f);
		Assert.Equal(new Vector2(0, 0), tab1.renderer.material.mainTextureOffset);
		Assert.Equal(new Vector2(0.5f, 0), GameObject.Find("Icon1").renderer.material.mainTextureOffset);
		Assert.Equal(new Vector2(0, 0), GameObject.Find("Icon2").renderer.material.mainTextureOffset);
		shop empty = Scene.Add<shop>("Shop", s => s.DisplayBoosters = Displays());
		Engine.Frame(0.02f);
		// With no boosters bought, leaving must create no Boosters clone and leave the score
		// multiplier at 1.
		empty.SendMessage("OnTriggerExit");
		Assert.Null(GameObject.Find("Boosters(Clone)"));
		Assert.Equal(1, levelAttributes.ScoreMultiplier);
	}

	[Fact]
	public void TheStartAheadBoostCarriesTheCharacterAndGivesControlBack()
	{
		Scene.New("Level_01");
		GameObject hero = Scene.Make("Character", go => { go.tag = "Player"; go.AddComponent<PlatformerController>().enabled = false; go.transform.position = new Vector3(-700, 0, 0); });
		boostObject boost = Level.Make("Boost", new Vector3(-700, 1.5f, 0), go => { boostObject b = go.AddComponent<boostObject>(); b.Character = hero; b.FX = Engine.Prefab("Flash"); }).GetComponent<boostObject>();
		HeartBooster1 heart = Scene.Add<HeartBooster1>("Heart", h => h.Character = hero);
		KillBoostFX flash = Level.Make("Flash", new Vector3(-700, 0, 0), go => go.AddComponent<KillBoostFX>().ScaleBg = Scene.Make("Bg", b => Level.AddClips(b, 1, "boost_appear", "boost_dissappear"))).GetComponent<KillBoostFX>();
		hero.GetComponent<PlatformerController>().enabled = true;
		// ?? tests the plain reference, not Unity's null, so a BoxCollider is added only when the
		// hero has no collider. While shop.Booster1 is false this trigger must leave the
		// controller enabled.
		boost.SendMessage("OnTriggerEnter", hero.collider ?? hero.AddComponent<BoxCollider>());
		Assert.True(hero.GetComponent<PlatformerController>().enabled);
		shop.Booster1 = true;
		boost.SendMessage("OnTriggerEnter", hero.collider);
		Assert.False(hero.GetComponent<PlatformerController>().enabled);
		Assert.NotNull(GameObject.Find("Flash(Clone)"));
		Scene.Run(1);
		// The tolerance of 0 decimal places accepts any x that rounds to -625.
		Assert.Equal(-625, hero.transform.position.x, 0);
		Assert.Equal(2, hero.transform.position.y, 1);
		Assert.Equal(-3, hero.transform.position.z);
		Assert.True(flash.ScaleBg.animation.IsPlaying("boost_appear"));
		Scene.Run(2.5f);
		Assert.Equal(0, hero.transform.position.z);
		Assert.True(hero.transform.position.x >= -466);
		Assert.True(hero.GetComponent<PlatformerController>().enabled);
		// The boost object is destroyed by the end of the carry. The heart goes only after
		// shop.Booster1 is cleared and one more frame runs.
		Assert.True(boost == null);
		Assert.True(heart != null);
		shop.Booster1 = false;
		Engine.Frame(0.02f);
		Assert.True(heart == null);
	}

	[Theory]
	[InlineData("Level_02", 0, 1.2f)]
	[InlineData("Level_02", 3, 1.1f)]
	[InlineData("Level_03", 2, 1.225f)]
	public void StoredBoostersApplyAgainInTheNextLevels(string level, int upgrade4, float speed)
	{
		Scene.New(level);
		PlayerPrefs.SetInt("booster2", 1);
		PlayerPrefs.SetInt("booster3", 1);
		PlayerPrefs.SetInt("Upgrade4", upgrade4);
		Scene.Add<transferBoosters>("Transfer");
		// timeScale must still be 1 at 0.98 s and changed by 1.02 s, so the stored boosters apply
		// at about one second.
		Scene.Run(0.98f);
		Assert.Equal(1, Time.timeScale);
		Scene.Run(0.04f);
		Assert.Equal(speed, Time.timeScale, 4);
		Assert.Equal(speed, module.MaxTimeScale, 4);
		Assert.Equal(1.2f, levelAttributes.ScoreMultiplier, 4);
	}
}
