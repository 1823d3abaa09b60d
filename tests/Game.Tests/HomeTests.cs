/*
 * Drives home features of a new player per test, on a server whose kept state a test can edit
 * while it runs. Orb counts are checked as the header's text. A new player on this server starts
 * with 10 orbs, so each expected count is 10 plus the rewards received, e.g. 10 + 5 = "15". One
 * server serves every test in the class, but each AtHome creates a new device and so a new user.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Home's rewards menu and login bonus, mails, missions, driven like a player from home.</summary>
public class HomeTests : IClassFixture<KeptStateServerFixture>
{
	/// <summary>
	/// Used only to rewrite the server's kept state (the login date) while a test runs.
	/// </summary>
	readonly KeptStateServerFixture server;
	public HomeTests(KeptStateServerFixture server) { this.server = server; }

	static GameDriver AtHome()
	{
		// No data folder is passed, so this is a new device. LogInToHome takes it through the
		// first-start tutorial and a restart to home.
		var game = new GameDriver();
		game.LogInToHome();
		return game;
	}

	/// <summary>
	/// All texts under the label are joined, so the comparison is an exact string such as "17".
	/// </summary>
	static string Orbs() => string.Concat(GameDriver.Texts("Root/FrontCanvas/Header/OrbCountLabel"));

	static void Until(GameDriver game, Func<bool> condition, string what) => Assert.True(game.Pump(15, condition), what);

	/// <summary>One play as the result screen sends its log.</summary>
	static void Play(GameDriver game)
	{
		var music = STModelManager<STMusicMaster>.instance;
		// The request is built directly instead of playing a song: score id 1 at 500000 points.
		// The log is enough for the play reward and the "play songs" mission.
		var data = new STPlayData { music = music.FindMusicByScoreId(1), score = music.FindScoreById(1), playScore = 500000 };
		bool sent = false;
		HttpRequestCreator.SavePlayLog(new STUserPlayLog(data), jd => sent = true, (request, response) => { }).send();
		Until(game, () => sent, "the play log was not answered");
	}

	/// <summary>The guide shown on a reward's first use: its next page (its buttons: previous, next), then close (previous, close).</summary>
	static void ReadGuide(GameDriver game)
	{
		game.Tap("NormalButton(Clone)#2");
		game.Tap("NormalButton(Clone)#2");
	}

	/// <summary>
	/// Only active children whose names contain "Item_" count, in sibling order. Other children
	/// under the list are left out.
	/// </summary>
	static string[] Rows(string list)
	{
		var t = EngineHost.FindActive(list).transform;
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).Where(c => c.gameObject.activeInHierarchy && c.name.Contains("Item_")).Select(c => c.name).ToArray();
	}

	[Fact]
	public void TheRewardsMenuReceivesAPlayRewardAndAVideoReward()
	{
		using var game = AtHome();
		// The play is logged first, so the play reward is ready when the rewards menu opens.
		Play(game);

		game.Tap("Home/SideButtons3/Button");
		game.Tap("Home/RewardButtonHorizontalList/PlayRewardButton");
		ReadGuide(game);
		game.Tap("PlayRewardBodyPrefab(Clone)/ReceiveButton");
		Until(game, () => Orbs() == "15", "the play reward's 5 orbs did not come");
		game.Tap("NormalButton(Clone)[OK]");

		game.Tap("Home/SideButtons3/Button");
		game.Tap("Home/RewardButtonHorizontalList/AdsRewardButton");
		ReadGuide(game);
		// The first positive button starts the ad.
		game.Tap("PositiveButton(Clone)");
		// once the ad has played, its close button goes and the same button receives
		Until(game, () => EngineHost.FindActive("DialogFooter/NormalButton(Clone)") == null, "the ad did not finish");
		game.Tap("PositiveButton(Clone)");
		// 15 + 2 = 17.
		Until(game, () => Orbs() == "17", "the video reward's 2 orbs did not come");
	}

	[Fact]
	public void ANewDaysFirstLoginShowsTheLoginBonusWithTheDaysRewardReceived()
	{
		using var game = AtHome();
		// A player's first login of the day on a new account shows no bonus dialog.
		Assert.Null(EngineHost.FindActive("LoginBounusBodyPrefab(Clone)"));

		// Every kept user's LastLogin is set back one day. Change stops the server, writes the
		// file and starts it again, so the next login counts as a new day.
		server.Change(kept => { foreach (var user in kept["Users"].AsObject()) user.Value["LastLogin"] = DateTime.Now.AddDays(-1); });
		game.Restart();
		game.WaitFor(STSceneNameConstants.STSTART_SCENE);
		game.Pump(1);
		// This data folder already skipped the tutorial, so the title leads straight to home and
		// LogInToHome's restart path is not wanted.
		game.Tap("Title/TapToStartButton/Button");
		game.WaitFor(STSceneNameConstants.STHOME_SCENE, 60);
		Until(game, () => EngineHost.FindActive("LoginBounusBodyPrefab(Clone)") != null, "no login bonus dialog");
		var days = EngineHost.FindActive("LoginBounusBodyPrefab(Clone)/_itemViewParent").transform;
		// Counts day views whose received mark is active. Two means day 1's earlier reward and
		// today's day 2 reward.
		int Received() => Enumerable.Range(0, days.childCount).Count(i => days.GetChild(i).Find("_receivedImage")?.gameObject.activeInHierarchy == true);
		Until(game, () => Received() == 2, "day 2's reward was not shown received");
	}

	[Fact]
	public void TwoMailsShowTheirOwnTitlesAndAreReceivedOneByOne()
	{
		using var game = AtHome();
		game.Tap("Home/SideButtons1/Button");
		Until(game, () => EngineHost.FindActive("Mail/NotReceiveList") != null && Rows("Mail/NotReceiveList").Length == 2, "two mails were not listed");
		game.Pump(1);
		// Row names are keyed by their title text, so each mail is received by its title whatever
		// order the list shows.
		var titles = Rows("Mail/NotReceiveList").ToDictionary(row => string.Concat(GameDriver.Texts("Mail/NotReceiveList/" + row + "/TitleText")));
		Assert.Equal(new[] { "Login bonus day 1", "Welcome" }, titles.Keys.OrderBy(x => x));
		Assert.All(titles.Values, row => Assert.NotNull(EngineHost.FindActive("Mail/NotReceiveList/" + row + "/LimitTimeText")));

		game.Tap("Mail/NotReceiveList/" + titles["Welcome"] + "/ReceiveButton/Button");
		// The Welcome mail adds 10: 10 + 10 = 20.
		Until(game, () => Orbs() == "20", "the first mail's 10 orbs did not come");
		game.Tap("Mail/NotReceiveList/" + titles["Login bonus day 1"] + "/ReceiveButton/Button");
		// The second mail adds 1: 20 + 1 = 21.
		Until(game, () => Orbs() == "21", "the second mail's orb did not come");
		// Both rows have left the unreceived list and appear in the received list.
		Assert.Empty(Rows("Mail/NotReceiveList"));
		Assert.Equal(2, Rows("Mail/ReceivedList").Length);
	}

	[Fact]
	public void MissionRewardsAreClaimedAndTheDailyListShuffled()
	{
		using var game = AtHome();
		Play(game);
		game.Tap("Home/SideButtons2/Button");
		Until(game, () => EngineHost.FindActive("DailyTabMenuView/Parent") != null && Rows("DailyTabMenuView/Parent").Length == 3, "no daily missions");
		game.Pump(1);

		// the first step of "play songs" is reached by the play
		game.Tap("NormalMissionItem_1/RewardRecieveButton");
		Until(game, () => Orbs() == "15", "the permanent mission's 5 orbs did not come");
		Assert.Null(EngineHost.FindActive("NormalMissionItem_1/RewardRecieveButton"));

		// missions 1 and 3 give 3 and 5 orbs (one of them is in every day's list); completed by rune, claimed after a restart
		string row = "DailyTabMenuView/Parent/" + Rows("DailyTabMenuView/Parent").First(r => r == "DailyMissionItem_1" || r == "DailyMissionItem_3");
		game.Tap(row + "/MissionStartButton");
		Until(game, () => EngineHost.FindActive(row + "/MissionCompleteButton") != null, "the daily mission did not start");
		game.Tap(row + "/MissionCompleteButton");
		game.Tap("RuneButton(Clone)");
		Until(game, () => EngineHost.FindActive(row + "/RewardRecieveButton") != null, "the daily mission was not completed by rune");
		game.Restart();
		game.LogInToHome();
		game.Tap("Home/SideButtons2/Button");
		game.Tap(row + "/RewardRecieveButton");
		// 15 + 3 = 18 for mission 1, 15 + 5 = 20 for mission 3, chosen by the row name's last
		// digit.
		Until(game, () => Orbs() == (row.EndsWith("1") ? "18" : "20"), "the daily mission's orbs did not come");
		// The claimed row is gone and the list is back to three, so a new mission took its place.
		Until(game, () => EngineHost.FindActive(row) == null && Rows("DailyTabMenuView/Parent").Length == 3, "the claimed mission did not leave the list");

		var before = Rows("DailyTabMenuView/Parent");
		game.Tap("DailyTabMenuView/ShuffleButton");
		game.Tap("NormalButton(Clone)[OK]");
		// The names are compared sorted, so a reordering alone does not pass: the shuffle must
		// change which missions are listed.
		Until(game, () => Rows("DailyTabMenuView/Parent").Length == 3 && !Rows("DailyTabMenuView/Parent").OrderBy(x => x).SequenceEqual(before.OrderBy(x => x)), "the shuffle did not change the list");
	}
}
