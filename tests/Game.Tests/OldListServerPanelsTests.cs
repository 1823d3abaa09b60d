/*
 * Drives the old list's side-menu panels end to end: each test first reaches the old list offline
 * through OldListTests.OpenTheOldListOffline, which leaves the server under maintenance. One test
 * keeps the maintenance on and expects each server panel to end in the game's error alert; the
 * other ends it and checks the news, daily challenge and calendar against the server's data. The
 * helpers Ok and Close each wait until their alert or panel is really gone, so the next tap lands
 * on the list. Every test ends the maintenance in its finally, so the shared fixture's state
 * carries into the next test.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The old list's side menu: store, news, backup, contact, the daily challenge and its calendar. Each button opens its
/// panel, which does its job against the server (or, offline, shows the game's error), its help buttons their help, and the panel's
/// close returns to the list.</summary>
public class OldListServerPanelsTests : IClassFixture<KeptStateServerFixture>
{
	readonly KeptStateServerFixture server;
	public OldListServerPanelsTests(KeptStateServerFixture server) { this.server = server; }

	/// <summary>The old alert shows the text; its OK is tapped and the alert fades away.</summary>
	static void Ok(GameDriver game, string text)
	{
		// Waits up to 30 s, since the alert may only come after a server round trip or a scene
		// fade.
		game.WaitShown("ConsentAlertPanel(Clone)/OkButton", 30);
		Assert.Equal(new[] { text }, GameDriver.Texts("ConsentAlertPanel(Clone)/BodyLabel"));
		game.Tap("ConsentAlertPanel(Clone)/OkButton");
		// Polls up to 5 s until the alert object is gone, so a fading alert cannot take the next
		// tap.
		Assert.True(game.Pump(5, () => EngineHost.FindActive("ConsentAlertPanel(Clone)") == null), "the alert did not close");
	}

	/// <summary>The panel's close button, then the list with no panel.</summary>
	static void Close(GameDriver game, string closeButton, int left = 0)
	{
		game.Tap(closeButton);
		// left is the count of panels the manager should still hold: closing the album detail
		// leaves the store beneath it, so that call passes 1.
		Assert.True(game.Pump(5, () => ListSceneManager.s_instance.panelManager.getCount() == left), "the panel did not close: " + closeButton);
	}

	[Fact]
	public void OfflineTheStoreSellsNothingAndTheServerPanelsShowTheGamesError()
	{
		using var game = new GameDriver();
		try
		{
			OldListTests.OpenTheOldListOffline(game, server);
			// Exceptions already logged during the login and restart are skipped; only those
			// raised from here on fail the final check.
			int failures = EngineHost.Exceptions.Count;

			game.Tap("UI Root/SideMenu/StoreButton");
			Assert.Equal(new[] { "Blue Album" }, GameDriver.Texts("StorePanel(Clone)/AlbumList/Grid"));
			game.Tap("StorePanel(Clone)/RestoreButton");
			Assert.Equal(new[] { "Restore your purchases?" }, GameDriver.Texts("SelectionAlertPanel(Clone)/BodyLabel"));
			game.Tap("SelectionAlertPanel(Clone)/YesButton");
			// Offline, the restore still ends in its success message.
			Ok(game, "Your purchases have been restored.");
			game.Tap("StoreAlbumButton(Clone)");
			game.WaitShown("StoreAlbumDetailPanel(Clone)");   // once the store has faded out
			Assert.Equal(new[] { "Ⅰ. Blue Horizon", "Level 5" }, GameDriver.Texts("StoreAlbumDetailPanel(Clone)/Grid"));
			game.Tap("StoreAlbumDetailPanel(Clone)/BuyButtonLabel");
			Assert.Equal(new[] { "Buy Blue Album?" }, GameDriver.Texts("SelectionAlertPanel(Clone)/BodyLabel"));
			game.Tap("SelectionAlertPanel(Clone)/YesButton");   // its purchase through IAPManager, which sells it not: the game's message
			Ok(game, "Could not connect to the server. Please check your connection.");
			// No payment is recorded for sub-chapter 2 after the failed purchase.
			Assert.False(UserPaymentModel.IsPayedWithSubChapterId(2));
			Close(game, "StoreAlbumDetailPanel(Clone)/CloseButton", 1);
			Close(game, "StorePanel(Clone)/CloseButton");

			game.Tap("UI Root/SideMenu/NewsButton");
			Ok(game, "Could not connect to the server. Please check your connection.");
			Close(game, "NewsPanel(Clone)/CloseButton");

			game.Tap("UI Root/SideMenu/BackupButton");
			Ok(game, "Could not connect to the server. Please check your connection.");
			// Offline, the backup opens no panel at all: only the alert shows, and the count is
			// back to 0 once it closes.
			Assert.Equal(0, ListSceneManager.s_instance.panelManager.getCount());

			game.Tap("UI Root/SideMenu/ContactButton");
			game.Type("ContactPanel(Clone)/EmailAdressLabel", "me@example.com");
			game.Type("ContactPanel(Clone)/MessageLabel", "Hello");
			game.Tap("ContactPanel(Clone)/SendButton");
			// Only the address and the message are typed, and the send is refused with the fill-in
			// message.
			Ok(game, "Please fill in every field.");
			Close(game, "ContactPanel(Clone)/CloseButton");

			game.Tap("UI Root/SideMenu/ChallengeButton");
			Ok(game, "A connection error occurred. Please try again.");
			// The challenge's error leaves no panel open, so the calendar button can be tapped
			// straight away.
			game.Tap("UI Root/SideMenu/ChallengeCalendarButton");
			Ok(game, "Could not connect to the server. Please check your connection.");
			Assert.Equal(0, ListSceneManager.s_instance.panelManager.getCount());
			Assert.Empty(EngineHost.Exceptions.Skip(failures).Select(e => e.ToString()));
		}
		finally { server.Maintenance(false); }
	}

	[Fact]
	public void WhenTheMaintenanceEndsThePanelsShowTheServersAnswers()
	{
		using var game = new GameDriver();
		try
		{
			OldListTests.OpenTheOldListOffline(game, server);
			// The maintenance ends only after the old list is open, so the game stays on the old
			// list while its panels now reach the server.
			server.Maintenance(false);
			int failures = EngineHost.Exceptions.Count;
			// The lag-shifted current time, the same clock the panels date themselves by; on 5
			// March it gives "05 March" below.
			var today = CLTime.TimeManager.GetCurrent();
			// A fixed culture keeps the month names in English whatever the test machine's locale.
			var en = CultureInfo.CreateSpecificCulture("en-US");

			game.Tap("UI Root/SideMenu/NewsButton");
			game.WaitShown("NewsItem(Clone)", 30);
			Assert.Equal(new[] { "【Info】Welcome", "2020-01-01 00:00:00" }, GameDriver.Texts("NewsItem(Clone)"));
			game.Tap("NewsItem(Clone)");
			Assert.Equal(new[] { "【Info】Welcome", "This server is a local stand-in." }, GameDriver.Texts("NewsDetailView/ScrollView"));
			Close(game, "NewsPanel(Clone)/CloseButton");

			game.Tap("UI Root/SideMenu/ChallengeButton");
			game.WaitShown("ChallengeDayPanel(Clone)", 30);
			// On opening, the challenge panel shows its help alert before anything else; its help
			// button then shows the same text again.
			Ok(game, "Play today's challenge song. Your best score enters today's ranking.");
			game.Tap("ChallengeDayPanel(Clone)/HelpButton");
			Ok(game, "Play today's challenge song. Your best score enters today's ranking.");
			// The expected song and difficulty come from the daily challenge model the game
			// received, not from fixed strings.
			var challenge = Score.GetScoreWithId(DataManager.GetInstance().dailyChallengeModel.commonScoreID);
			string song = Music.GetDataWithId(challenge.music).name;
			Assert.Equal(new[] { today.ToString("dd MMMM", en), song, Score.GetDifficulty(challenge.difficulty) },
				GameDriver.Texts("ChallengeDayPanel(Clone)"));
			Close(game, "ChallengeDayPanel(Clone)/CloseButton");

			game.Tap("UI Root/SideMenu/ChallengeCalendarButton");
			game.WaitShown("ChallengeCalendarPrefab(Clone)", 30);
			// Day labels are filtered out, leaving the month headers: on 5 March these are
			// "February" and "March".
			Assert.Equal(new[] { today.AddMonths(-1).ToString("MMMM", en), today.ToString("MMMM", en) },
				GameDriver.Texts("ChallengeCalendarPrefab(Clone)/CalendarScrollView").Where(t => !t.StartsWith("Day")));
			Assert.Equal(new[] { "Day" + today.ToString("dd MMMM", en), song, Score.GetDifficulty(challenge.difficulty) },
				GameDriver.Texts("ChallengeCalendarPrefab(Clone)/RankingView"));
			game.Tap("ChallengeCalendarPrefab(Clone)/HelpButton");
			Ok(game, "Each day of the calendar has its own challenge song. Your best score of the day enters the ranking.");
			Close(game, "ChallengeCalendarPrefab(Clone)/CloseButton");

			Assert.Empty(EngineHost.Exceptions.Skip(failures).Select(e => e.ToString()));
		}
		finally { server.Maintenance(false); }
	}
}
