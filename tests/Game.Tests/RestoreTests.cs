using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Account restore from the title: a backup made on device A is restored on a fresh device B; on the way, B's
/// contact form on the old list is sent, and its first start of a song there plays the tutorial.</summary>
public class RestoreTests : IClassFixture<KeptStateServerFixture>
{
	readonly KeptStateServerFixture server;
	public RestoreTests(KeptStateServerFixture server) { this.server = server; }

	/// <summary>Sends a request the game's code builds and runs frames until it is answered.</summary>
	static void Send(GameDriver game, System.Func<ParseMethodDelegate, CLHttpRequest> build)
	{
		bool done = false;
		build(jd => done = true).send();
		Assert.True(game.Pump(30, () => done), "no answer");
	}

	/// <summary>A dialog's OK, tapped once the dialog is up (as a person would), and its close.</summary>
	static void TapOk(GameDriver game)
	{
		game.WaitShown("NormalButton(Clone)[OK]", 90);
		game.Pump(0.5);
		game.Tap("NormalButton(Clone)[OK]");
		Assert.True(game.Pump(5, () => EngineHost.FindActive("Dialog(Clone)") == null), "the dialog did not close");
	}

	/// <summary>On the backup screen: A's id with a wrong password passes check_backup_data (it takes the id only); restoration_backup
	/// refuses it in the connection scene: the retry dialog, then Cancel's old alert, whose OK loads the old title (StartScene).</summary>
	static void RefuseARestore(GameDriver b, string idA)
	{
		b.Type("Backup/UserIdView", idA);
		b.Type("Backup/PasswordView", "wrong-password");
		b.Tap("Backup/RestoreButton/Button");
		TapOk(b);
		b.WaitShown("NormalButton(Clone)[Cancel]", 90);
		b.Tap("NormalButton(Clone)[Cancel]");
		Assert.Equal(new[] { "The restore failed." }, GameDriver.Texts("ConsentAlertPanel(Clone)/BodyLabel"));
		b.Tap("ConsentAlertPanel(Clone)/OkButton");
		b.WaitFor(SceneNameConstants.START_SCENE);
		Assert.True(b.Pump(10, () => !FadeSceneManager.isFading), "the fade into the old title did not end");
	}

	[Fact]
	public void ABackupOfAccountAIsRestoredFromTheTitleOfAFreshDevice()
	{
		string idA;
		using (var a = new GameDriver())
		{
			a.LogInToHome();
			idA = STUserHelper.GetUserName();
			Send(a, ok => HttpRequestCreator.CreateChangeNicknameRequest("Alice", ok, null));
			Send(a, ok => HttpRequestCreator.PurchaseOrbItemRequest(1, ok, null));   // 5 orbs for a rune: 5 orbs, 3 runes
			// what the option screen's backup view sends (STBackupSettingView.CreateBackupData)
			Send(a, ok => HttpRequestCreator.CreateBackupRequest("pass1234", ok, null));
		}

		using var b = new GameDriver();
		b.WaitFor(STSceneNameConstants.STSTART_SCENE);
		b.Tap("Title/DataRestoreButton/Button");
		TapOk(b);
		b.Tap("Backup/RestoreButton/Button");
		Assert.Equal(new[] { "Please fill in every field." }, GameDriver.Texts("Dialog(Clone)/DialogBody"));
		TapOk(b);

		RefuseARestore(b, idA);
		// the old title's movie tap: the old connection scene sets the device up and loads the old list
		b.Tap("StartScene/OpeningMovie");
		b.WaitFor(SceneNameConstants.LIST_SCENE, 60);
		// logged in there: the contact form's confirmation, cancelled, leaves Send usable, and confirmed, it is sent
		b.Tap("UI Root/SideMenu/ContactButton");
		b.Type("ContactPanel(Clone)/EmailAdressLabel", "b@example.com");
		b.Type("ContactPanel(Clone)/SubjectLabel", "Hi");
		b.Type("ContactPanel(Clone)/MessageLabel", "Hello");
		b.Tap("ContactPanel(Clone)/SendButton");
		b.Tap("SelectionAlertPanel(Clone)/NoButton");
		Assert.True(b.Pump(5, () => EngineHost.FindActive("SelectionAlertPanel(Clone)") == null), "the confirmation did not close");
		b.Tap("ContactPanel(Clone)/SendButton");
		b.Tap("SelectionAlertPanel(Clone)/YesButton");
		b.WaitShown("ConsentAlertPanel(Clone)/OkButton", 30);
		b.Tap("ConsentAlertPanel(Clone)/OkButton");
		Assert.True(b.Pump(5, () => ListSceneManager.s_instance.panelManager.getCount() == 0), "the contact form did not close");
		// B has not done the tutorial: a song's start from the old list plays it, and its skip goes on to that song
		int failures = EngineHost.Exceptions.Count;
		b.Tap("Tutorial Star");
		b.Tap("PlayViewPrefab(Clone)/StartButton");
		b.WaitFor(SceneNameConstants.TUTORIAL_SCENE);
		Assert.True(b.Pump(10, () => !FadeSceneManager.isFading), "the fade into the tutorial did not end");
		b.Tap("UI Root/Skip");
		b.WaitFor(SceneNameConstants.GAME_SCENE);
		Assert.Equal("Tutorial Star", DataManager.GetInstance().playData.music.name);
		Assert.Empty(EngineHost.Exceptions.Skip(failures).Select(e => e.ToString()));

		// the app started again: the right password restores A into this device's account
		b.Restart();
		b.WaitFor(STSceneNameConstants.STSTART_SCENE);
		b.Tap("Title/DataRestoreButton/Button");
		TapOk(b);
		b.Type("Backup/UserIdView", idA);
		b.Type("Backup/PasswordView", "pass1234");
		b.Tap("Backup/RestoreButton/Button");
		TapOk(b);
		b.WaitShown("ConsentAlertPanel(Clone)/OkButton", 90);
		Assert.Equal(new[] { "The restore is completed." }, GameDriver.Texts("ConsentAlertPanel(Clone)/BodyLabel"));
		b.Tap("ConsentAlertPanel(Clone)/OkButton");

		b.WaitFor(STSceneNameConstants.STHOME_SCENE, 30);
		Assert.Equal(new[] { "Alice" }, GameDriver.Texts("Root/FrontCanvas/Header/UserDetailView/NicknameLabel"));
		Assert.Equal(new[] { "5" }, GameDriver.Texts("Root/FrontCanvas/Header/OrbCountLabel"));
		Assert.Equal(new[] { "3" }, GameDriver.Texts("Root/FrontCanvas/Header/RuneCountLabel"));
	}

	/// <summary>A's first song and a song played on the old list offline (sent by A's next login) are backed up;
	/// B, whose visit to the old list gave it its own score rows, restores A on the old title's restore view through the old
	/// connection scene: A's best scores in the old list, and B's next start goes home as A, with them in the song list.</summary>
	[Fact]
	public void ABackupIsRestoredFromTheOldTitleIntoTheOldList()
	{
		string idA;
		int best, hard;
		using (var a = new GameDriver())
		{
			PlayTests.StartTheFirstSong(a);   // the tutorial's easy song
			Assert.True(new NotePlayer().Play(200, () => GameDriver.IsLoaded(STSceneNameConstants.STRESULT_SCENE)), "no result");
			Assert.True(a.Pump(30, () => GameDriver.Texts("Result/GotItemsPhaseView/DeltaText").Length > 0), "the play was not sent");
			best = STPlayDataManager.instance.currentPlayData.playScore;
			idA = STUserHelper.GetUserName();
			a.Restart();
			try
			{
				OldListTests.OpenTheOldListOffline(a, server);
				OldListTests.DragBySong(a);
				a.Tap("Night Runner");
				a.Tap("PlayViewPrefab(Clone)/Difficulty/Hard");
				a.Tap("PlayViewPrefab(Clone)/StartButton");
				a.WaitFor(SceneNameConstants.GAME_SCENE);
				Assert.True(new NotePlayer().Play(200, () => GameDriver.IsLoaded(SceneNameConstants.RESULT_SCENE)), "the play did not reach the old result");
				hard = DataManager.GetInstance().playData.playScore;
			}
			finally { server.Maintenance(false); }
			a.Restart();
			a.LogInToHome();
			Send(a, ok => HttpRequestCreator.CreateBackupRequest("pass1234", ok, null));
		}

		using var b = new GameDriver();
		b.WaitFor(STSceneNameConstants.STSTART_SCENE);
		b.Tap("Title/DataRestoreButton/Button");
		TapOk(b);
		RefuseARestore(b, idA);
		int failures = EngineHost.Exceptions.Count;
		b.Tap("StartScene/OpeningMovie");
		b.WaitFor(SceneNameConstants.LIST_SCENE, 60);
		b.Restart();
		b.WaitFor(STSceneNameConstants.STSTART_SCENE);
		b.Tap("Title/DataRestoreButton/Button");
		TapOk(b);
		RefuseARestore(b, idA);
		b.Tap("UI Root/DataRestoreButton");
		b.Tap("RestorePanel(Clone)/RestoreButton");
		Assert.Equal(new[] { "Please fill in every field." }, GameDriver.Texts("ConsentAlertPanel(Clone)/BodyLabel"));
		b.Tap("ConsentAlertPanel(Clone)/OkButton");
		b.Type("RestorePanel(Clone)/UserIdInput", idA);
		b.Type("RestorePanel(Clone)/PasswordInput", "pass1234");
		b.Tap("RestorePanel(Clone)/RestoreButton");
		b.Tap("SelectionAlertPanel(Clone)/YesButton");
		b.WaitShown("ConsentAlertPanel(Clone)/OkButton", 90);
		b.Pump(0.5);
		Assert.Equal(new[] { "The restore is completed." }, GameDriver.Texts("ConsentAlertPanel(Clone)/BodyLabel"));
		b.Tap("ConsentAlertPanel(Clone)/OkButton");
		b.WaitFor(SceneNameConstants.LIST_SCENE, 30);
		// the list opens on the first song at normal; the side's difficulty button goes on to hard, then easy
		b.Tap("UI Root/ListSideView/DifficultyButton");
		b.Tap("UI Root/ListSideView/DifficultyButton");
		Assert.True(b.Pump(2, () => GameDriver.Texts("UI Root/ListSideView/_scoreLabel").SequenceEqual(new[] { best.ToString("D7") })), "A's best score is not shown");
		OldListTests.DragBySong(b);
		b.Tap("UI Root/ListSideView/DifficultyButton");
		b.Tap("UI Root/ListSideView/DifficultyButton");
		Assert.True(b.Pump(2, () => GameDriver.Texts("UI Root/ListSideView/_scoreLabel").SequenceEqual(new[] { hard.ToString("D7") })), "A's old list score is not shown");

		b.Restart();
		b.WaitFor(STSceneNameConstants.STSTART_SCENE);
		b.Pump(1);
		b.Tap("Title/TapToStartButton/Button");
		b.WaitFor(STSceneNameConstants.STHOME_SCENE, 60);
		b.Pump(1);
		Assert.Equal(new[] { "Alice" }, GameDriver.Texts("Root/FrontCanvas/Header/UserDetailView/NicknameLabel"));   // A's data in B's account
		b.Tap("Home/GameModeButtons0");
		b.WaitFor(STSceneNameConstants.STLIST_SCENE);
		b.Pump(1);
		b.Tap("List/HardButton");
		b.Pump(1);
		b.Tap("ListItemPrefab(Clone)[Night Runner]/ButtonView/Button");
		Assert.Equal(new[] { hard.ToString("D7") }, GameDriver.Texts("List/UserScore/HiscoreText"));
		Assert.Empty(EngineHost.Exceptions.Skip(failures).Select(e => e.ToString()));
	}
}
