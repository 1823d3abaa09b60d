using System;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>Point events and the daily challenge with its calendar. A play's end is the result screen's part:
/// here its requests are sent as STResultSceneUIView sends them, after a play started from home.</summary>
public class PointEventAndChallengeTests : IClassFixture<KeptStateServerFixture>
{
	readonly KeptStateServerFixture server;
	public PointEventAndChallengeTests(KeptStateServerFixture server)
	{
		this.server = server;
		// a new app knows only the master's events (another class may have registered its own in the shared master)
		STModelManager<STEventMaster>.instance.ClearPointEvent();
	}

	/// <summary>The play's end as the result screen sends it: the play log of the play that started (its score set as the play
	/// leaves it), the daily challenge's score first in that mode.</summary>
	static JsonData EndPlay(GameDriver d, int score)
	{
		var playData = STPlayDataManager.instance.currentPlayData;
		playData.playScore = score;
		if (DataManager.GetInstance().playMode == PlayMode.CHALLENGE)
		{
			JsonData sent = null;
			HttpRequestCreator.SendDailyMissionScoreRequest(STModelManager<STChallengeManager>.instance.dailyChallengeData.dailyMissionID, score,
				jd => sent = jd, (q, r) => { }).send();
			Assert.True(d.Pump(20, () => sent != null), "the daily challenge score was not taken");
		}
		var log = new STUserPlayLog(playData) { playerActivityId = STPlayerActivityManager.instance.GetCurrentPlayerActivity().id, from_scene_key = "result" };
		JsonData answer = null;
		HttpRequestCreator.SavePlayLog(log, jd => answer = jd, (q, r) => { }).send();
		Assert.True(d.Pump(20, () => answer != null), "the play log was not taken");
		return answer;
	}

	[Fact]
	public void APlayOfTheEventSongRaisesThePointsShownOnTheEventRewardsAndRanking()
	{
		using var d = new GameDriver();
		d.LogInToHome();
		d.Tap("_eventButtonPrefab(Clone)");
		d.WaitFor(STSceneNameConstants.STEVENT_SCENE);
		d.Pump(1);
		Assert.Contains("Stand-in Point Event", GameDriver.Texts("Event/TitleText"));
		Assert.Equal(new[] { "0" }, GameDriver.Texts("Event/InRunningContainer/CurrentPointContainerView"));

		d.Restart();
		d.LogInToHome();
		d.Tap("Home/GameModeButtons0");
		d.WaitFor(STSceneNameConstants.STLIST_SCENE);
		d.Pump(1);
		d.Tap("ListItemPrefab(Clone)[Blue Horizon]/ButtonView/Button");
		d.Tap("ListItemPrefab(Clone)[Blue Horizon]/ButtonView/Button");
		d.WaitFor(STSceneNameConstants.STGAMESTART_SCENE);
		d.Pump(1);
		d.Tap("GameStart/PlayButtonView/Button");
		d.WaitFor("GameScene");
		var result = EndPlay(d, 500000);
		Assert.Equal("CR200", (string)result["change_rate_status"]);

		// the next start: the event shows the points the play gave (500 per 1000 score at level 5)
		d.Restart();
		d.LogInToHome();
		d.CloseDialogs();
		d.Tap("_eventButtonPrefab(Clone)");
		d.WaitFor(STSceneNameConstants.STEVENT_SCENE);
		d.Pump(1);
		Assert.Equal(new[] { "2500" }, GameDriver.Texts("Event/InRunningContainer/CurrentPointContainerView"));

		d.Tap("Event/RewardButton");
		d.WaitFor(STSceneNameConstants.STEVENT_REWARD_SCENE);
		d.Pump(1);
		var rewards = GameDriver.Texts("EventReward");
		Assert.Contains("100 P", rewards);
		Assert.Contains("1000 P", rewards);
		Assert.Contains("10th", rewards);

		d.Tap("Event/RankingButton");
		d.WaitFor(STSceneNameConstants.STEVENT_RANKING_SCENE);
		d.Pump(1);
		Assert.Contains("2500 P", GameDriver.Texts("EventRanking/TopRankingLayout"));
		Assert.Contains("2500 P", GameDriver.Texts("EventRanking/UserRankingLayout"));
	}

	[Fact]
	public void AtTheUnlockRankTheDaysChallengeIsPlayedAndTheCalendarShowsItsResult()
	{
		using var d = new GameDriver();
		d.LogInToHome();
		server.Change(kept => { foreach (var user in kept["Users"].AsObject()) user.Value["Rank"] = 20; });
		d.Restart();
		d.LogInToHome();
		d.CloseDialogs();

		// the day's information refused (maintenance): the retry dialog takes the Cancel, and home takes taps again
		server.Maintenance(true);
		d.Tap("Home/GameModeButtons2");
		d.WaitShown("NormalButton(Clone)[Cancel]", 30);
		d.Tap("NormalButton(Clone)[Cancel]");
		Assert.Null(EngineHost.FindActive("NormalButton(Clone)[Cancel]"));
		server.Maintenance(false);

		d.Tap("Home/GameModeButtons2");
		d.WaitFor(STSceneNameConstants.STCHALLENGE_SCENE);
		d.Pump(1);
		var challenge = STModelManager<STChallengeManager>.instance;
		Assert.Contains(challenge.GetMusicData().name, GameDriver.Texts("Challenge/ChallengeCanvas/MusicInfoView"));

		d.Tap("Challenge/PlayButton/Button");
		d.WaitFor(STSceneNameConstants.STGAMESTART_SCENE);
		d.Pump(1);
		d.Tap("GameStart/PlayButtonView/Button");
		d.WaitFor("GameScene");
		Assert.Equal(challenge.dailyChallengeData.commonScoreID, STPlayDataManager.instance.currentPlayData.score.id);
		EndPlay(d, 654321);

		// played today: CHALLENGE now opens the calendar on the day's result
		d.Restart();
		d.LogInToHome();
		d.Tap("Home/GameModeButtons2");
		d.WaitFor(STSceneNameConstants.STCHALLENGE_CALENDAR_SCENE);
		d.Pump(1);
		Assert.Equal(new[] { "1st 0654321" }, GameDriver.Texts("ChallengeCalendar/CalendarCanvas/ScoreText"));
		Assert.Contains(challenge.GetMusicData().name, GameDriver.Texts("ChallengeCalendar/CalendarCanvas/MusicInfoView"));
		// this month's other days, each once, beside the day's result
		var today = STTimeHelper.GetNow();
		Assert.Equal(Enumerable.Range(1, DateTime.DaysInMonth(today.Year, today.Month)).Where(day => day != today.Day).Select(day => "Day" + day),
			GameDriver.Texts("ChallengeCalendar/CalendarCanvas/CalentarPager/ScrollSnap/Content/ThisMonth/Grid").Where(text => text.StartsWith("Day")));
	}
}
