using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The old song list, reached offline from the maintenance alert; a song played there ends in the old result.</summary>
public class OldListTests : IClassFixture<KeptStateServerFixture>
{
	readonly KeptStateServerFixture server;
	public OldListTests(KeptStateServerFixture server) { this.server = server; }

	/// <summary>A player who has logged in once starts the app while the server is under maintenance and plays offline (the server
	/// stays under maintenance until the caller ends it).</summary>
	internal static void OpenTheOldListOffline(GameDriver game, KeptStateServerFixture server)
	{
		game.LogInToHome();
		server.Maintenance(true);
		game.Restart();
		game.WaitFor(STSceneNameConstants.STSTART_SCENE);
		game.Pump(1);
		game.Tap("Title/TapToStartButton/Button");
		game.WaitShown("ConsentAlertPanel(Clone)/OkButton", 30);
		game.Tap("ConsentAlertPanel(Clone)/OkButton");
		game.WaitFor(SceneNameConstants.LIST_SCENE);
		Assert.True(game.Pump(10, () => !FadeSceneManager.isFading), "the fade into the old song list did not end");
	}

	/// <summary>A finger drags the list up by a song (100 pixels).</summary>
	internal static void DragBySong(GameDriver game)
	{
		EngineHost.SetTouch(300, 540);
		game.Pump(0.1);
		EngineHost.SetTouch(300, 640);
		game.Pump(0.1);
		EngineHost.ReleaseTouch();
		game.Pump(1);
	}

	[Fact]
	public void ASongOfTheOldListIsPlayedIntoTheOldResultAndBack()
	{
		using var game = new GameDriver();
		try
		{
			OpenTheOldListOffline(game, server);
			int failures = EngineHost.Exceptions.Count;
			Assert.Equal(new[] { "Tutorial Star", "Night Runner", "Blue Horizon" }, GameDriver.Texts("UI Root/ListMainView/ScrollView/Grid"));

			// a finger drags the list up by a song: the next song is chosen; the side's and the panel's difficulty buttons change
			// the chart
			DragBySong(game);
			Assert.Equal(new[] { "Composer B" }, GameDriver.Texts("UI Root/ListHeaderView/_composerLabel"));
			DataManager.difficultyType = "E";
			game.Tap("UI Root/ListSideView/DifficultyButton");
			Assert.Equal(new[] { "5" }, GameDriver.Texts("UI Root/ListSideView/_levelLabel"));
			game.Tap("Night Runner");
			game.Tap("PlayViewPrefab(Clone)/Difficulty/Hard");
			game.Pump(0.5);
			Assert.Equal(new[] { "8" }, GameDriver.Texts("PlayViewPrefab(Clone)/Header/_levelLabel"));
			Assert.Equal(new[] { "8" }, GameDriver.Texts("UI Root/ListSideView/_levelLabel"));
			game.Tap("PlayViewPrefab(Clone)/StartButton");
			game.WaitFor(SceneNameConstants.GAME_SCENE);
			int seen = 0;
			var player = new NotePlayer(n => ++seen % 3 != 0);   // every third note is left to pass
			Assert.True(player.Play(200, () => GameDriver.IsLoaded(SceneNameConstants.RESULT_SCENE)), "the play did not reach the old result");
			game.Pump(3);

			Assert.Equal(new[] { "Night Runner", "Composer B", "Hard Level 8" }, GameDriver.Texts("UI Root/ResultPanel/MusicView"));
			var play = DataManager.GetInstance().playData;
			Assert.Equal(play.NotesList.Count, play.perfectCount + play.greatCount + play.missCount);
			Assert.InRange(play.missCount, 1, play.NotesList.Count - player.Touched);
			Assert.Equal(new[] { play.playScore.ToString("D7") }, GameDriver.Texts("UI Root/ResultPanel/ScoreView/_scoreCountLabel"));
			Assert.Equal(new[] { play.missCount.ToString("D4") }, GameDriver.Texts("UI Root/ResultPanel/ScoreView/_missCountLabel"));
			Assert.Equal(new[] { play.comboCount.ToString("D4") }, GameDriver.Texts("UI Root/ResultPanel/ScoreView/_comboCountLabel"));

			// the result's share buttons: Twitter (not installed on the stand-in: its store page) and Facebook (the stand-in cancels)
			game.Tap("UI Root/ResultPanel/TwitterButton");
			game.Tap("UI Root/ResultPanel/FacebookButton");
			Assert.Equal(new[] { "A connection error occurred. Please try again." }, GameDriver.Texts("ConsentAlertPanel(Clone)/BodyLabel"));
			game.Tap("ConsentAlertPanel(Clone)/OkButton");
			game.Tap("UI Root/ResultPanel/NextButton");
			game.WaitFor(SceneNameConstants.LIST_SCENE);
			Assert.Empty(EngineHost.Exceptions.Skip(failures).Select(e => e.ToString()));
		}
		finally { server.Maintenance(false); }
	}

	[Fact]
	public void TheFooterButtonTurnsTheListToAnotherAndBackToNormal()
	{
		using var game = new GameDriver();
		try
		{
			OpenTheOldListOffline(game, server);
			int failures = EngineHost.Exceptions.Count;
			string normalLevel = GameDriver.Texts("UI Root/ListSideView/_levelLabel")[0];
			game.Tap("UI Root/ListFooterView/ChangeListButton");
			game.Pump(3);
			Assert.Equal(DataManager.ListType.Another, DataManager.listType);
			Assert.Equal(new[] { "11" }, GameDriver.Texts("UI Root/ListSideView/_levelLabel"));   // Tutorial Star's SP chart
			game.Tap("UI Root/ListFooterView/ChangeListButton");
			game.Pump(3);
			Assert.Equal(DataManager.ListType.Normal, DataManager.listType);
			Assert.Equal(new[] { normalLevel }, GameDriver.Texts("UI Root/ListSideView/_levelLabel"));

			DragBySong(game);
			game.Tap("Night Runner");
			Assert.Equal("Night Runner", GameDriver.Texts("PlayViewPrefab(Clone)/Header")[1]);
			Assert.Empty(EngineHost.Exceptions.Skip(failures).Select(e => e.ToString()));
		}
		finally { server.Maintenance(false); }
	}
}
