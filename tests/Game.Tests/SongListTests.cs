using System;
using System.Linq;
using Xunit;

/// <summary>The song list, pre-play and the play modes, driven from home.</summary>
public class SongListTests : IClassFixture<KeptStateServerFixture>
{
	readonly KeptStateServerFixture server;
	public SongListTests(KeptStateServerFixture server) { this.server = server; }

	/// <summary>From home's FREE button to the list, then a song tapped to focus it and tapped again into pre-play.</summary>
	static void OpenPrePlay(GameDriver d, string title)
	{
		d.Tap("Home/GameModeButtons0");
		d.WaitFor(STSceneNameConstants.STLIST_SCENE);
		d.Pump(1);
		d.Tap("ListItemPrefab(Clone)[" + title + "]/ButtonView/Button");
		Assert.Contains(title, GameDriver.Texts("List/MusicInfoView"));
		Assert.False(GameDriver.IsLoaded(STSceneNameConstants.STGAMESTART_SCENE));
		d.Tap("ListItemPrefab(Clone)[" + title + "]/ButtonView/Button");
		d.WaitFor(STSceneNameConstants.STGAMESTART_SCENE);
		d.Pump(1);
	}

	[Fact]
	public void TheListShowsEverySongAtTheChosenDifficultyAndATappedSongOpensPrePlay()
	{
		using var d = new GameDriver();
		d.LogInToHome();
		d.Tap("Home/GameModeButtons0");
		d.WaitFor(STSceneNameConstants.STLIST_SCENE);
		d.Pump(1);
		var items = GameDriver.Texts("NormalMainView");
		foreach (var title in new[] { "Tutorial Star", "Night Runner", "Blue Horizon" }) Assert.Contains(title, items);
		Assert.Equal(3, items.Count(t => t == "Level 5"));

		// a difficulty change ends on the change animation's event; a second one works as the first
		d.Tap("List/HardButton");
		d.Pump(1);
		Assert.Equal(3, GameDriver.Texts("NormalMainView").Count(t => t == "Level 8"));
		d.Tap("List/EasyButton");
		d.Pump(1);
		Assert.Equal(3, GameDriver.Texts("NormalMainView").Count(t => t == "Level 2"));

		// a page change (the tap focuses the song) plays its preview
		d.Tap("ListItemPrefab(Clone)[Night Runner]/ButtonView/Button");
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<CriAtomSource>(), s => s.cueName == "music_1" && s.status == CriAtomSource.Status.Playing);
		d.Tap("ListItemPrefab(Clone)[Night Runner]/ButtonView/Button");
		d.WaitFor(STSceneNameConstants.STGAMESTART_SCENE);
		d.Pump(1);
		var prePlay = GameDriver.Texts("GameStart/NormalModeView/MusicContaiverView");
		Assert.Contains("Night Runner", prePlay);
		Assert.Contains("Level 2", prePlay);
	}

	[Fact]
	public void PlayStartSpendsTheChosenBoostThroughTheActivityCheckAndLoadsGameScene()
	{
		using var d = new GameDriver();
		d.LogInToHome();
		int boosts = STModelManager<STItemManager>.instance.GetItemCount((int)ItemType.BOOST);
		float hiSpeed = DataManager.HiSpeed;
		OpenPrePlay(d, "Blue Horizon");

		// boost x2 (one item) instead of the stored choice
		d.Tap("GameStart/BoostButton");
		d.Tap("BoostItemChoicePrefab(Clone)#2");
		d.Tap("NormalButton(Clone)[OK]");
		Assert.Equal(new[] { "×1" }, GameDriver.Texts("GameStart/ConsumeCountView"));
		d.Tap("GameStart/PlaySettingButton");
		d.Tap("PlaySettingBodyPrefab(Clone)/HispeedSettingView/PlusButton");
		d.Tap("NormalButton(Clone)[OK]");
		Assert.Equal(hiSpeed + 0.5f, DataManager.HiSpeed);

		d.Tap("GameStart/PlayButtonView/Button");
		d.WaitFor("GameScene");
		// the server took the boost and started the activity (ST200); the client then spends it too
		Assert.Equal(boosts - 1, STModelManager<STItemManager>.instance.GetItemCount((int)ItemType.BOOST));
		Assert.True(STPlayerActivityManager.instance.GetCurrentPlayerActivity().id > 0);
		Assert.Equal(22, STPlayDataManager.instance.currentPlayData.score.id);
	}

	[Fact]
	public void RandomIsLockedBelowItsRankAndOnceRankedSpinsIntoPlay()
	{
		using var d = new GameDriver();
		d.LogInToHome();
		d.Tap("Home/GameModeButtons3");
		Assert.Contains("Random mode unlocks at rank 10.", GameDriver.Texts("dialogController"));
		d.CloseDialogs();
		Assert.False(GameDriver.IsLoaded(STSceneNameConstants.STGAMESTART_SCENE));

		server.Change(kept => { foreach (var user in kept["Users"].AsObject()) user.Value["Rank"] = 10; });
		d.Restart();
		d.LogInToHome();
		d.CloseDialogs();
		d.Tap("Home/GameModeButtons3");
		d.WaitFor(STSceneNameConstants.STGAMESTART_SCENE);
		d.Pump(1);
		d.Tap("GameStart/RandomModeView/HardToggle");
		d.Tap("GameStart/PlayButtonView/Button");
		// the roulette's clips end on OnFinishRoulette, which loads the play
		d.WaitFor("GameScene");
		Assert.Equal(Difficulty.HARD, STPlayDataManager.instance.currentPlayData.score.difficulty);
	}
}
