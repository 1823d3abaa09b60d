using UnityEngine;
using Xunit;

/// <summary>Account restore from the title (issue 29): a backup made on device A is restored on a fresh device B.</summary>
public class RestoreTests : IClassFixture<GameServerFixture>
{
	public RestoreTests(GameServerFixture server) { }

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

		// A wrong password passes check_backup_data (it takes the id only); restoration_backup refuses it in the connection
		// scene: the retry dialog, then Cancel's old alert, whose OK loads the old StartScene.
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
		// the old title's movie tap: the old connection scene sets the device up and loads the old list
		b.Tap("StartScene/OpeningMovie");
		b.WaitFor(SceneNameConstants.LIST_SCENE, 60);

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
}
