using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A song played by touch is judged, scored, sent and shown on the result screen, with the player's
/// level-up; the pause menu leaves play.</summary>
public class PlayTests : IClassFixture<GameServerFixture>
{
	public PlayTests(GameServerFixture server) { }

	// a new player's first song, started from the first-login screen (after the skipped tutorial)
	internal static void StartTheFirstSong(GameDriver game)
	{
		game.WaitFor(STSceneNameConstants.STSTART_SCENE);
		game.Tap("Title/TapToStartButton/Button");
		game.WaitFor(STSceneNameConstants.TUTORIAL_SCENE, 60);
		game.Tap("UI Root/Skip");
		game.WaitFor(STSceneNameConstants.STFIRST_LOGIN_SCENE);
		HaveTheCharts();
		game.Type("FirstLogin/NicknameInput/InputField", "Alice");
		game.Tap("FirstLogin/DecisionButton/Button");
		game.Pump(2);
		game.Tap("FirstLogin/NextButton/Button");
		game.WaitFor(STSceneNameConstants.GAME_SCENE);
	}

	[Fact]
	public void APlayJudgedFromTouchesIsScoredSentAndShown()
	{
		using var game = new GameDriver();
		StartTheFirstSong(game);
		// every third note is left to pass
		int failures = EngineHost.Exceptions.Count, seen = 0;
		var player = new NotePlayer(n => ++seen % 3 != 0);
		Assert.True(player.Play(200, () => GameDriver.IsLoaded(STSceneNameConstants.STRESULT_SCENE)), "the play did not reach the result");
		Assert.False(GameDriver.IsLoaded(STSceneNameConstants.GAME_SCENE));
		Assert.Empty(EngineHost.Exceptions.Skip(failures).Select(e => e.ToString()));
		Assert.True(game.Pump(30, () => GameDriver.Texts("Result/GotItemsPhaseView/DeltaText").Length > 0), "no exp shown");

		var play = STPlayDataManager.instance.currentPlayData;
		Assert.Equal(8, play.NotesList.Count);
		Assert.Equal(play.NotesList.Count - player.Touched, play.missCount);
		Assert.Equal(player.Touched, play.perfectCount + play.greatCount);
		Assert.InRange(play.playScore, 1, 999999);
		Assert.Contains(play.playScore.ToString("D7"), GameDriver.Texts("Result/ScorePhaseView/ScoreValue"));
		Assert.Contains(play.missCount.ToString("D4"), GameDriver.Texts("Result/ScorePhaseView/DetailView/_MissValue"));
		Assert.Equal(STUserScore.GetRankSprite(play.scoreRank).name, EngineHost.FindActive("Result/ScorePhaseView/RankImage").GetComponent<CLViews.CLImageView>().image.sprite.name);
		// the server took the play log: the exp it gave for the score
		Assert.Contains("+" + (10 + play.playScore / 20000), GameDriver.Texts("Result/GotItemsPhaseView/DeltaText"));

		game.Pump(5);
		game.Tap("Result/HomeButton/Button");
		game.WaitFor(STSceneNameConstants.STHOME_SCENE);
	}

	// NetworkConstants.folderPath, where the login saves the charts, is fixed at the first start in the process (one app, one
	// device, on a phone); a later test's new device in this process has them copied to its own folder, where they are read
	static void HaveTheCharts()
	{
		string own = Application.persistentDataPath + "/ServerDatabase/";
		if (NetworkConstants.folderPath == own) return;
		System.IO.Directory.CreateDirectory(own);
		foreach (var f in System.IO.Directory.GetFiles(NetworkConstants.folderPath))
			System.IO.File.Copy(f, own + System.IO.Path.GetFileName(f), true);
	}

	// a song started as pre-play starts it (the song list's screens are not tested here): the play data, the play's start
	// on the server, then the game scene
	static void StartASong(GameDriver game, int musicId, Difficulty difficulty)
	{
		var music = STModelManager<STMusicMaster>.instance.FindMusicById(musicId);
		var score = music.GetScoreData(difficulty);
		Assert.True(STPlayDataManager.instance.CreatePlayData(PlayMode.FREE, music, score));
		STPlayerActivityManager.instance.SendCheckPlayerActivityStartRequest(-1, score.id,
			jd => SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveGameScene(), () => { });
		game.WaitFor(STSceneNameConstants.GAME_SCENE);
	}

	[Fact]
	public void APlayPassingTheRankBorderShowsTheLevelUpScreen()
	{
		using var game = new GameDriver();
		StartTheFirstSong(game);
		Assert.True(new NotePlayer().Play(200, () => GameDriver.IsLoaded(STSceneNameConstants.STRESULT_SCENE)));
		game.Pump(5);
		game.Tap("Result/HomeButton/Button");
		game.WaitFor(STSceneNameConstants.STHOME_SCENE);
		Assert.Equal(1, STPlayer.instance.playerData.rank);

		// the second good play passes rank 1's border (100 exp)
		StartASong(game, 0, Difficulty.EASY);
		Assert.True(new NotePlayer().Play(200, () => GameDriver.IsLoaded(STSceneNameConstants.STRESULT_SCENE)));
		Assert.True(game.Pump(30, () => EngineHost.FindActive("Result/ScorePhaseView/NextButton/Button") != null && STPlayer.instance.playerData.rank == 2));
		game.Pump(3);
		game.Tap("Result/ScorePhaseView/NextButton/Button");
		Assert.True(game.Pump(10, () => GameDriver.IsLoaded(STSceneNameConstants.STPLAYER_LEVEL_UP_SCENE)), "no level-up screen");
		Assert.Contains("2", GameDriver.Texts("PlayerLevelUp/RankText"));
		Assert.True(game.Pump(5, () => !GameDriver.IsLoaded(STSceneNameConstants.STPLAYER_LEVEL_UP_SCENE)), "the level-up screen stayed");
	}
}
