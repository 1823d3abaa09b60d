/*
 * Drives the shop and character screens through a logged-in GameDriver and checks both sides: what
 * the UI shows and the user record that the kept-state fixture holds. The shop tests buy with orbs
 * and follow the header counts down to a refused purchase. The character test first edits the
 * server record with server.Change, then restarts so that the login loads it. It then changes a
 * skin, powers up with exp items and selects another character, each time checking the stored
 * record.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>The shop (unpaid orb pack, items bought for orbs) and the character screens (skin, exp items, select).</summary>
public class ShopAndCharacterTests : IClassFixture<KeptStateServerFixture>
{
	/// <summary>
	/// This fixture is shared by the class's tests; it reads a user's stored record by username and
	/// lets a test rewrite it.
	/// </summary>
	readonly KeptStateServerFixture server;
	public ShopAndCharacterTests(KeptStateServerFixture server) { this.server = server; }

	/// <summary>
	/// GameDriver.Texts on this path returns the dialog's texts in order, that is, title, body and
	/// button, as the orb pack test expects.
	/// </summary>
	const string Dialog = "dialogController/_dialogs/Dialog(Clone)";

	// a screen that has loaded takes taps half a second later (STSceneLoader.MIN_LOAD_INTERVAL)
	static void Reach(GameDriver game, string scene) { game.WaitFor(scene); game.Pump(1); }

	/// <summary>
	/// The caller owns the returned driver and disposes it, hence the using declarations.
	/// </summary>
	static GameDriver OpenShop()
	{
		var game = new GameDriver();
		game.LogInToHome();
		game.Tap("Root/FrontCanvas/Header/ShopButton");
		Reach(game, STSceneNameConstants.STSHOP_SCENE);
		return game;
	}

	/// <summary>
	/// Single fails the test if the label yields no text or more than one.
	/// </summary>
	static string Header(string label) => GameDriver.Texts("Root/FrontCanvas/Header/" + label).Single();

	[Fact]
	public void AnOrbPackEndsUnpaidWithTheFailureDialogAndNoOrbsAndCanBeTriedAgain()
	{
		using var game = OpenShop();
		// The second pass proves that the failure dialog closes and a new attempt fails the same
		// way, without touching the orbs.
		for (int i = 0; i < 2; i++)
		{
			game.Tap("OrbShopItem(Clone)/PurchaseButton");
			Assert.Equal(new[] { "Error", "The purchase failed.", "OK" }, GameDriver.Texts(Dialog));
			// 10 orbs is the start, and it must match on both the client and the server record, so
			// no orbs were credited.
			Assert.Equal(10, STModelManager<STItemManager>.instance.GetItemCount(ItemType.ORB));
			Assert.Equal(10, (int)server.User(PlayerPrefs.GetString(NetworkConstants.USERNAME))["Items"]["0"]);
			game.Tap("NormalButton(Clone)[OK]");
			// The dialog has to be gone before the next tap reaches the purchase button.
			Assert.True(game.Pump(3, () => EngineHost.FindActive(Dialog) == null));
		}
	}

	[Fact]
	public void RunesAndExpItemsBoughtForOrbsChangeTheHeaderUntilTheOrbsRunOut()
	{
		using var game = OpenShop();
		Assert.Equal(new[] { "Orb", "Rune", "Boost", "Character EXP" },
			new[] { "Orb", "Rune", "Boost", "CharacterExp" }.Select(tab => GameDriver.Texts(tab + "ToggleButton").Single()));
		game.Tap("RuneToggleButton");
		Assert.Equal("Rune", GameDriver.Texts("Shop/TitleLabel").Single());
		Assert.Null(EngineHost.FindActive("OrbShopItem(Clone)"));
		game.Tap("RuneShopItem(Clone)/PurchaseButton");
		game.Tap("OrbPriceButton(Clone)");
		// The rune costs 5 orbs, so the count goes from 10 to 5 and the runes go from 2 to 3.
		Assert.True(game.Pump(5, () => Header("OrbCountLabel") == "5"));
		Assert.Equal("3", Header("RuneCountLabel"));

		// a second purchase once the first dialog has closed
		game.Tap("CharacterExpToggleButton");
		game.Tap("CharacterExpShopItem(Clone)/PurchaseButton");
		game.Tap("OrbPriceButton(Clone)");
		// The exp item takes the remaining 5 orbs, which leaves 0, and the exp item count becomes
		// 8.
		Assert.True(game.Pump(5, () => Header("OrbCountLabel") == "0"));
		Assert.Equal(8, STModelManager<STItemManager>.instance.GetItemCount(ItemType.CHARACTER_EXP_ITEM));

		// no orbs left: the server refuses, the game says so and its OK goes back to the orb tab
		game.Tap("BoostToggleButton");
		game.Tap("BoostShopItem(Clone)/PurchaseButton");
		game.Tap("OrbPriceButton(Clone)");
		// At 0 orbs the boost is refused; the boost count stays at 3.
		Assert.True(game.Pump(5, () => GameDriver.Texts(Dialog).Contains("Not enough Orb.")));
		game.Tap("NormalButton(Clone)[OK]");
		Assert.True(game.Pump(3, () => GameDriver.Texts("Shop/TitleLabel").Single() == "Orb"));
		Assert.Equal("3", Header("BoostCountLabel"));
	}

	[Fact]
	public void ASkinIsChosenExpItemsLevelUpAndAnotherCharacterIsSelectedAndShownAtHome()
	{
		using var game = new GameDriver();
		game.LogInToHome();
		string username = PlayerPrefs.GetString(NetworkConstants.USERNAME);
		// a second character (2) and the skins 2 and 3, as a player would have earned them
		server.Change(kept =>
		{
			var user = kept["Users"][username];
			// Character 2 is what the select screen later offers as Sora; skin 3 is set as its
			// current skin.
			user["Characters"]["2"] = new JsonObject { ["Level"] = 1, ["Exp"] = 0, ["SkinId"] = 3 };
			user["Skins"].AsArray().Add(2);
			user["Skins"].AsArray().Add(3);
		});
		// Restarting makes the login load the edited record; the title is tapped directly instead
		// of calling LogInToHome.
		game.Restart();
		game.Tap("Title/TapToStartButton/Button");
		game.WaitFor(STSceneNameConstants.STHOME_SCENE, 60);
		game.Pump(1);
		game.Tap("Root/FrontCanvas/Footer/Character");
		Reach(game, STSceneNameConstants.STCHARACER_SCENE);

		game.Tap("Character/CanvasGroup/CharacterSkinChangeButton");
		Reach(game, STSceneNameConstants.STCHARACTER_SKIN_SCENE);
		game.Tap("SkinToggle(Clone)[Lumi Summer]");
		game.Tap("CharacterSkin/OKButton");
		Assert.True(game.Pump(5, () => !GameDriver.IsLoaded(STSceneNameConstants.STCHARACTER_SKIN_SCENE)));
		// Picking Lumi Summer stores skin 2 on character 1 on the server.
		Assert.Equal(2, (int)server.User(username)["Characters"]["1"]["SkinId"]);

		// two exp items (two runes) take Lumi from level 1 to 2
		game.Tap("Character/CanvasGroup/PowerUpButton");
		game.Tap("PlusButton");
		// The dialog already previews the result (level 2, 100 exp) before anything is spent.
		Assert.Equal("2", GameDriver.Texts(Dialog + "/ExpDialogBody(Clone)/LevelText").Single());
		Assert.Contains("100", GameDriver.Texts(Dialog + "/ExpDialogBody(Clone)/_expGaugeView"));
		game.Tap("PositiveButton(Clone)[Power up]");
		Reach(game, STSceneNameConstants.STCHARACER_EXP_ANIMATION_SCENE);
		Assert.Equal("1", GameDriver.Texts("CharacterExp/_beforeLevelText").Single());
		Assert.Equal("2", GameDriver.Texts("CharacterExp/_afterLevelText").Single());
		game.Pump(3);
		game.Tap("CharacterExp/NextButton");
		Assert.True(game.Pump(5, () => !GameDriver.IsLoaded(STSceneNameConstants.STCHARACER_EXP_ANIMATION_SCENE)));
		// The header's rune count drops to 0 once the power-up is done.
		Assert.Equal("0", Header("RuneCountLabel"));
		Assert.Contains("66.67%", GameDriver.Texts("Character/CanvasGroup/CharacterDetailView"));
		var lumi = server.User(username)["Characters"]["1"];
		// The server now holds level 2 with 100 exp, matching the dialog's preview.
		Assert.Equal((2, 100), ((int)lumi["Level"], (int)lumi["Exp"]));

		game.Tap("Character/CanvasGroup/CharacterChangeButton");
		Reach(game, STSceneNameConstants.STCHARACTER_SELECT_SCENE);
		game.Tap("CharacterToggle(Clone)[Sora]");
		game.Tap("CharacterSelect/OKButton");
		Assert.True(game.Pump(5, () => !GameDriver.IsLoaded(STSceneNameConstants.STCHARACTER_SELECT_SCENE)));
		Assert.Contains("Sora", GameDriver.Texts("Character/CanvasGroup/CharacterDetailView"));
		game.Tap("Root/FrontCanvas/Footer/Home");
		Reach(game, STSceneNameConstants.STHOME_SCENE);
		// Home shows character type 2, and the server's CurrentCharacterId agrees.
		Assert.Equal((CharacterType)2, EngineHost.FindActive("Home/CharacterView").GetComponent<STCharacterView>().characterType);
		Assert.Equal(2, (int)server.User(username)["CurrentCharacterId"]);
	}
}
