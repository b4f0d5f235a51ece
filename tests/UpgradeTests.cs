/*
 * Builds the upgrade screen from bare objects: a list of upgrades, buttons wired to text, icon,
 * lock and marker objects, a buy button and an info panel. Clicks are sent as OnMouseDown, and
 * short Scene.Run spans let the screen refresh before its titles, prices, prefs and texture
 * offsets are checked. ListOfUpgrades.SelectedUpgrade is the shared choice that the buy button,
 * info panel, bar and icons read.
 */
using UnityEngine;
using Xunit;

/// <summary>Choosing and buying upgrades.</summary>
public class UpgradeTests
{
	/// <summary>
	/// Makes a named object with only a TextMesh, for the info panel and level texts.
	/// </summary>
	static GameObject Texts(string name) { return Scene.Make(name, go => go.AddComponent<TextMesh>()); }
	/// <summary>
	/// Makes a named object with only a Renderer, for icons, markers and bar parts whose visibility
	/// is checked.
	/// </summary>
	static GameObject Shown(string name) { return Scene.Make(name, go => go.AddComponent<Renderer>()); }

	/// <summary>
	/// Builds the button for one upgrade, creating and wiring its level text, icon, lock icon and
	/// marker.
	/// </summary>
	static Button_Upgrade UpgradeButton(int number)
	{
		return Scene.Make("Upgrade" + number, go =>
		{
			go.AddComponent<Renderer>();
			Button_Upgrade b = go.AddComponent<Button_Upgrade>();
			b.UpgradeNumber = number;
			b.LevelTxt = Texts("Level" + number);
			b.UpgradeIcon = Shown("Icon" + number);
			b.LockIcon = Shown("Lock" + number);
			b.AvailableMarker = Shown("Marker" + number);
		}).GetComponent<Button_Upgrade>();
	}

	[Fact]
	public void SelectingAndBuyingAnUpgradeRaisesItToMax()
	{
		Scene.New("Menu_Upgrades");
		PlayerPrefs.SetInt("Upgrade1", 1);
		PlayerPrefs.SetInt("Coins", 5200);
		Scene.Add<ListOfUpgrades>("List");
		Button_Upgrade heart = UpgradeButton(1);
		Button_Buy buy = Scene.Make("Buy", go => { go.AddComponent<Renderer>(); go.AddComponent<Button_Buy>(); }).GetComponent<Button_Buy>();
		Upgrade_Info info = Scene.Add<Upgrade_Info>("Info", i => { i.Price = Texts("Price"); i.Title = Texts("Title"); i.Description = Texts("Description"); });
		Engine.Frame(0.02f);
		heart.SendMessage("OnMouseDown");
		Scene.Run(0.04f);
		Assert.Equal("EXTRA HEART", Scene.Text(info.Title));
		Assert.Equal("100", Scene.Text(info.Price));
		Assert.Equal("CAN FIND ONE EXTRA HEART", Scene.Text(info.Description));
		// A buy offset of (0, 1) means the buy button is on; (0.75, 1) is how it looks when off.
		Assert.Equal(new Vector2(0, 1), buy.renderer.material.mainTextureOffset);
		// The first purchase costs 100, leaving 5100 coins, and shows the next price 5000; the
		// second purchase costs 5000, leaving 100.
		buy.SendMessage("OnMouseDown");
		Scene.Run(0.04f);
		Assert.Equal(2, PlayerPrefs.GetInt("Upgrade1"));
		Assert.Equal(5100, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("5000", Scene.Text(info.Price));
		Assert.Equal("NEED SPACE FOR TWO", Scene.Text(info.Description));
		buy.SendMessage("OnMouseDown");
		Scene.Run(0.04f);
		Assert.Equal(3, PlayerPrefs.GetInt("Upgrade1"));
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		// At level 3 the level text reads MAX, the price is blank and the button's offset moves to
		// 0.375.
		Assert.Equal("MAX", Scene.Text(heart.LevelTxt));
		Assert.Equal("", Scene.Text(info.Price));
		Assert.Equal(new Vector2(0.375f, 1), heart.renderer.material.mainTextureOffset);
		// Even with 100000 coins, a maxed upgrade must not be bought again or cost anything.
		PlayerPrefs.SetInt("Coins", 100000);
		Scene.Run(0.04f);
		buy.SendMessage("OnMouseDown");
		Assert.Equal(3, PlayerPrefs.GetInt("Upgrade1"));
		Assert.Equal(100000, PlayerPrefs.GetInt("Coins"));
		// Selecting upgrade 6 at level 3 must still fill in its title and log no errors.
		PlayerPrefs.SetInt("Upgrade6", 3);
		Button_Upgrade multiplier = UpgradeButton(6);
		Engine.Frame(0.02f);
		multiplier.SendMessage("OnMouseDown");
		Scene.Run(0.04f);
		Assert.Equal("SCORE MULTIPLYER", Scene.Text(info.Title));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALockedUpgradeSelectsNothingAndBuyStaysOffUntilTheCoinsReachThePrice()
	{
		Scene.New("Menu_Upgrades");
		PlayerPrefs.SetInt("Upgrade1", 1);
		PlayerPrefs.SetInt("Upgrade3", 0);
		PlayerPrefs.SetInt("Coins", 99);
		Scene.Add<ListOfUpgrades>("List");
		Button_Upgrade heart = UpgradeButton(1);
		Button_Upgrade bubble = UpgradeButton(3);
		Button_Buy buy = Scene.Make("Buy", go => { go.AddComponent<Renderer>(); go.AddComponent<Button_Buy>(); }).GetComponent<Button_Buy>();
		Upgrade_Info info = Scene.Add<Upgrade_Info>("Info", i => { i.Price = Texts("Price"); i.Title = Texts("Title"); i.Description = Texts("Description"); });
		Scene.Run(0.04f);
		// 99 coins is one short of the 100 price, so the buy button stays off and a press leaves
		// the level at 1.
		Assert.Equal(new Vector2(0.75f, 1), buy.renderer.material.mainTextureOffset);
		buy.SendMessage("OnMouseDown");
		Assert.Equal(1, PlayerPrefs.GetInt("Upgrade1"));
		PlayerPrefs.SetInt("Coins", 100);
		Scene.Run(0.04f);
		Assert.Equal(new Vector2(0, 1), buy.renderer.material.mainTextureOffset);
		// The locked upgrade keeps its lock icon and loses its upgrade icon, while the owned heart
		// loses its lock.
		Assert.True(bubble.LockIcon != null);
		Assert.True(bubble.UpgradeIcon == null);
		Assert.True(heart.LockIcon == null);
		Assert.Equal(new Vector2(0.75f, 1), bubble.renderer.material.mainTextureOffset);
		bubble.SendMessage("OnMouseDown");
		Scene.Run(0.04f);
		// Selecting a locked upgrade clears the selection to 0 and shows the locked text with no
		// price, so buy stays off and a press changes nothing.
		Assert.Equal(0, ListOfUpgrades.SelectedUpgrade);
		Assert.Equal("LOCKED", Scene.Text(info.Title));
		Assert.Equal("FIND IT IN A GAME TO UNLOCK", Scene.Text(info.Description));
		Assert.Equal("", Scene.Text(info.Price));
		Assert.Equal(new Vector2(0.75f, 1), buy.renderer.material.mainTextureOffset);
		buy.SendMessage("OnMouseDown");
		Assert.Equal(0, PlayerPrefs.GetInt("Upgrade3"));
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
	}

	[Theory]
	[InlineData(0, 0f, false)]
	[InlineData(1, 0f, true)]
	[InlineData(2, 1f, true)]
	[InlineData(3, 2f, true)]
	public void TheBarHoldsItsClipAtTheLevelsShare(int level, float time, bool shown)
	{
		Scene.New("Menu_Upgrades");
		PlayerPrefs.SetInt("Upgrade2", level);
		ListOfUpgrades.SelectedUpgrade = 2;
		Upgrade_Bar bar = Scene.Make("Bar", go =>
		{
			Level.AddClips(go, 2, "upgrade_progress");
			Upgrade_Bar b = go.AddComponent<Upgrade_Bar>();
			b.Bar = Shown("Back");
			b.Fill1 = Shown("Fill1");
			b.Fill2 = Shown("Fill2");
		}).GetComponent<Upgrade_Bar>();
		Upgrade_Icon icon = Scene.Make("Icon", go => { go.AddComponent<Renderer>(); go.AddComponent<Upgrade_Icon>().IconNumber = 2; }).GetComponent<Upgrade_Icon>();
		Upgrade_Icon other = Scene.Make("Icon", go => { go.AddComponent<Renderer>(); go.AddComponent<Upgrade_Icon>().IconNumber = 4; }).GetComponent<Upgrade_Icon>();
		Scene.Run(4);
		// The bar clip is held at the level minus one, so levels 0 to 3 give times 0, 0, 1 and 2,
		// and Fill2 is shown from level 1 up.
		Assert.Equal(time, bar.animation["upgrade_progress"].time, 2);
		Assert.Equal(shown, bar.Fill2.renderer.enabled);
		// Only the icon whose IconNumber equals the selected upgrade, 2, stays visible.
		Assert.True(icon.renderer.enabled);
		Assert.False(other.renderer.enabled);
	}

	[Theory]
	[InlineData(2001, true)]
	[InlineData(2000, false)]
	public void TheMarkerShowsOnlyWhenTheCoinsPassTheCheapestNextPrice(int coins, bool shown)
	{
		Scene.New("Menu_Upgrades");
		PlayerPrefs.SetInt("Upgrade2", 2);
		PlayerPrefs.SetInt("Upgrade3", 1);
		PlayerPrefs.SetInt("Upgrade5", 3);
		PlayerPrefs.SetInt("Coins", coins);
		Scene.Add<ListOfUpgrades>("List");
		RemoveUpgradeMarker marker = Scene.Make("Marker", go => { go.AddComponent<Renderer>(); go.AddComponent<RemoveUpgradeMarker>(); }).GetComponent<RemoveUpgradeMarker>();
		// For the first 0.28 s (14 frames) the marker stays hidden; after 0.32 s it shows only
		// when the coins exceed 2000, and it may have been destroyed.
		Scene.Run(0.28f);
		Assert.False(marker.renderer.enabled);
		Scene.Run(0.04f);
		Assert.Equal(shown, marker != null && marker.renderer.enabled);
	}

	[Fact]
	public void TheCheatButtonSetsTheCoins()
	{
		Scene.New("Menu_Upgrades");
		PlayerPrefs.SetInt("Coins", 7);
		// The press writes 100000 coins straight over the 7 already stored.
		Scene.Add<fake_add_coins>("Cheat").SendMessage("OnMouseDown");
		Assert.Equal(100000, PlayerPrefs.GetInt("Coins"));
	}
}
