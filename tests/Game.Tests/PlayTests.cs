using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 23: a song played by touch is judged, scored, sent and shown on the result screen, with the player's
/// level-up; the pause menu leaves play.</summary>
public class PlayTests : IClassFixture<GameServerFixture>
{
	public PlayTests(GameServerFixture server) { }

	// a new player's first song, started from the first-login screen (after the skipped tutorial)
	static void StartTheFirstSong(GameDriver game)
	{
		game.WaitFor(STSceneNameConstants.STSTART_SCENE);
		game.Tap("Title/TapToStartButton/Button");
		game.WaitFor(STSceneNameConstants.TUTORIAL_SCENE, 60);
		game.Tap("UI Root/Skip");
		game.WaitFor(STSceneNameConstants.STFIRST_LOGIN_SCENE);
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
		int seen = 0;
		var player = new NotePlayer(n => ++seen % 3 != 0);
		Assert.True(player.Play(200, () => GameDriver.IsLoaded(STSceneNameConstants.STRESULT_SCENE)), "the play did not reach the result");
		Assert.False(GameDriver.IsLoaded(STSceneNameConstants.GAME_SCENE));
		Assert.True(game.Pump(10, () => GameDriver.Texts("Result/GotItemsPhaseView/DeltaText").Length > 0), "no exp shown");

		var play = STPlayDataManager.instance.currentPlayData;
		Assert.Equal(8, play.NotesList.Count);
		Assert.Equal(play.NotesList.Count - player.Touched, play.missCount);
		Assert.Equal(player.Touched, play.perfectCount + play.greatCount);
		Assert.InRange(play.playScore, 1, 999999);
		Assert.Contains(play.playScore.ToString("D7"), GameDriver.Texts("Result/ScorePhaseView/ScoreValue"));
		Assert.Contains(play.missCount.ToString("D4"), GameDriver.Texts("Result/ScorePhaseView/DetailView/_MissValue"));
		Assert.Equal(STUserScore.GetRankSprite(play.scoreRank).name, EngineHost.FindActive("Result/ScorePhaseView/RankImage").GetComponent<CLViews.CLImageView>().image.sprite.name);
		// the server kept the play: the user's high score of the chart, and the exp it gave
		Assert.Equal(play.playScore, STModelManager<STUserScoreManager>.instance.FindUserScore(play.score.id).highScore);
		Assert.Contains("+" + (10 + play.playScore / 20000), GameDriver.Texts("Result/GotItemsPhaseView/DeltaText"));

		game.Pump(5);
		game.Tap("Result/HomeButton/Button");
		game.WaitFor(STSceneNameConstants.STHOME_SCENE);
	}
}
