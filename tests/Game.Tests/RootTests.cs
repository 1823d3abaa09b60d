using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The root: footer tabs, header counts, the game's texts, the login's error path; played from the title.</summary>
public class RootTests : IClassFixture<GameServerFixture>
{
	public RootTests(GameServerFixture server) { }

	[Fact]
	public void TheFooterFriendTabOpensTheFriendScreen()
	{
		using var game = new GameDriver();
		game.LogInToHome();
		game.Tap("Root/FrontCanvas/Footer/Friend");
		game.WaitFor(STSceneNameConstants.STFRIEND_SCENE);
		Assert.False(GameDriver.IsLoaded(STSceneNameConstants.STHOME_SCENE));
	}

	[Fact]
	public void HomeHeaderShowsTheServersCountsAndTheLockedChallengeSaysItsRank()
	{
		using var game = new GameDriver();
		game.LogInToHome();
		// a new user of the server stand-in: 10 orbs, 2 runes, 3 boosts, rank 1
		Assert.Equal(new[] { "10" }, GameDriver.Texts("Root/FrontCanvas/Header/OrbCountLabel"));
		Assert.Equal(new[] { "2" }, GameDriver.Texts("Root/FrontCanvas/Header/RuneCountLabel"));
		Assert.Equal(new[] { "3" }, GameDriver.Texts("Root/FrontCanvas/Header/BoostCountLabel"));
		Assert.Equal(new[] { "1" }, GameDriver.Texts("Root/FrontCanvas/Header/UserDetailView/RankLabel"));

		game.Tap("Home/GameModeButtons2");
		Assert.Equal(new[] { "Locked" }, GameDriver.Texts("Dialog(Clone)/DialogHeader/DialogTitle"));
		Assert.Equal(new[] { "Challenge mode unlocks at rank 20." }, GameDriver.Texts("Dialog(Clone)/DialogBody"));
	}

	[Fact]
	public void ARefusedLoginRetriesAndCancelLeadsToTheOldAlertWhoseOkLoadsTheOldSongList()
	{
		using var game = new GameDriver();
		game.LogInToHome();
		PlayerPrefs.SetString(NetworkConstants.PASSWORD, "not-the-password");
		game.Restart();
		game.Tap("Title/TapToStartButton/Button");

		// Retry sends the login again: refused again, a new retry dialog.
		game.WaitShown("NormalButton(Clone)[Retry]", 60);
		var refused = EngineHost.FindActive("NormalButton(Clone)[Retry]");
		game.Tap("NormalButton(Clone)[Retry]");
		Assert.True(game.Pump(60, () => EngineHost.FindActive("NormalButton(Clone)[Retry]") is GameObject b && b != refused), "no retry dialog after a refused retry");

		// Cancel: the old consent alert; its OK goes where SetUpConnectError sends a device that downloaded once.
		game.Tap("NormalButton(Clone)[Cancel]");
		Assert.Equal(new[] { "Could not connect to the server. Please check your connection. Tap OK to play offline." }, GameDriver.Texts("ConsentAlertPanel(Clone)/BodyLabel"));
		game.Tap("ConsentAlertPanel(Clone)/OkButton");
		game.WaitFor(SceneNameConstants.LIST_SCENE);
		Assert.True(game.Pump(10, () => !FadeSceneManager.isFading), "the fade into the old song list did not end");
		Assert.False(GameDriver.IsLoaded("STRootScene"));
	}
}
