/*
 * Exercises the newer option screens reached from home's footer, each test logging in afresh and
 * opening the options through OpenOptions. Settings changed in the sound and graphic tabs and
 * their clap and skin scenes are checked again after a restart. The timing adjust scene replaces
 * the options scene and returns to it with the saved latency. The backup and contact forms are
 * checked for refusing incomplete input before they succeed, and the credits are compared with the
 * composers in the music master.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

/// <summary>The options reached from home's footer: settings kept, the judge timing adjust, the backup, credits and
/// contact.</summary>
public class OptionTests : IClassFixture<GameServerFixture>
{
	public OptionTests(GameServerFixture server) { }

	static void OpenOptions(GameDriver game)
	{
		game.LogInToHome();
		// Home needs a moment to settle before its footer takes the tap.
		game.Pump(2);
		game.Tap("Root/FrontCanvas/Footer/Option");
		game.WaitFor(STSceneNameConstants.STOPTION_SCENE);
		game.Pump(1);
	}

	static void Back(GameDriver game, string scene)
	{
		// The pump lets the sub-scene finish starting before its back button is tapped; the
		// assertion then waits up to 5 s for the scene to unload.
		game.Pump(1);
		game.Tap("Root/FrontCanvas/BackButton");
		Assert.True(game.Pump(5, () => !GameDriver.IsLoaded(scene)), scene + " stayed");
	}

	static void TapDialog(GameDriver game, string label)
	{
		// Dialog buttons are found by their label in brackets; the pump after the tap gives the
		// dialog time to close.
		game.WaitShown("NormalButton(Clone)[" + label + "]", 10);
		game.Tap("NormalButton(Clone)[" + label + "]");
		game.Pump(1);
	}

	[Fact]
	public void VolumeGraphicSkinAndClapChosenAreKeptAfterARestart()
	{
		using var game = new GameDriver();
		OpenOptions(game);
		game.Tap("Option/TabMenu/SoundTab");
		// The BGM slider is typed as 8, which after the restart must read back as the value 8f and
		// the text "8".
		game.Type("Option/Sound/BGMSlider", "8");
		game.Tap("Option/Sound/ClapSelectionButton");
		game.WaitFor(STSceneNameConstants.STCLAP_SELECTION_SCENE);
		game.Pump(1);
		// One step past the first clap, so after the restart the selector's current page is 1.
		game.Tap("SingleClap/Selector/Next");
		Back(game, STSceneNameConstants.STCLAP_SELECTION_SCENE);
		game.Tap("Option/TabMenu/GraphicTab");
		game.Tap("Option/Graphic/EffectNoneToggle");
		game.Tap("Option/Graphic/NotesSkinButton");
		game.WaitFor(STSceneNameConstants.STNOTES_SKIN_SCENE);
		game.Pump(1);
		game.Tap("NotesSkin/SkinPager/Next");
		Back(game, STSceneNameConstants.STNOTES_SKIN_SCENE);
		Assert.Equal(new[] { "Flare" }, GameDriver.Texts("Option/Graphic/_notesSkinName"));

		game.Restart();
		OpenOptions(game);
		game.Tap("Option/TabMenu/SoundTab");
		Assert.Equal(8f, EngineHost.FindActive("Option/Sound/BGMSlider").GetComponent<Slider>().value);
		Assert.Equal(new[] { "8" }, GameDriver.Texts("Option/Sound/_bgmVolumeText"));
		game.Tap("Option/TabMenu/GraphicTab");
		Assert.True(EngineHost.FindActive("Option/Graphic/EffectNoneToggle").GetComponent<Toggle>().isOn);
		Assert.False(EngineHost.FindActive("Option/Graphic/EffectHighToggle").GetComponent<Toggle>().isOn);
		Assert.Equal(new[] { "Flare" }, GameDriver.Texts("Option/Graphic/_notesSkinName"));
		game.Tap("Option/TabMenu/SoundTab");
		game.Tap("Option/Sound/ClapSelectionButton");
		game.WaitFor(STSceneNameConstants.STCLAP_SELECTION_SCENE);
		game.Pump(1);
		Assert.Equal(1, EngineHost.FindActive("SingleClap/Selector/ScrollSnap").GetComponent<HorizontalScrollSnap>().CurrentPage);
		// A freshly made sound model picks up the saved clap, the same sound the old list's flick
		// choice gives.
		Assert.Equal("se_tap_perfect_flicknote_01", new DefaultSeModel().SINGLE_PERFECT);
	}

	[Fact]
	public void TheTimingAdjustPlaysItsNotesAndFinishSavesTheValueShownInTheOptions()
	{
		using var game = new GameDriver();
		OpenOptions(game);
		game.Tap("Option/User/TimingButton");
		game.WaitFor(SceneNameConstants.JUDGE_ADJUST_SCENE);
		// The adjust replaces the options scene instead of opening over it.
		Assert.False(GameDriver.IsLoaded(STSceneNameConstants.STOPTION_SCENE));
		// the first visit explains the adjust first; the notes start once it is read
		Assert.True(game.Pump(30, () => EngineHost.FindActive("ConsentAlertPanel(Clone)/OkButton") != null), "no help on the first visit");
		game.Tap("ConsentAlertPanel(Clone)/OkButton");
		Assert.True(game.Pump(30, () => EngineHost.FindActive("SingleNote") != null), "no note came");

		game.Tap("UI Root/TouchAdjustFooter/FastButton");
		game.Tap("UI Root/TouchAdjustFooter/FastButton");
		game.Tap("UI Root/TouchAdjustFooter/LateButton");
		// Each fast tap moves the timing up by 0.010 and a late tap down by 0.010: 0 + 0.010 +
		// 0.010 − 0.010 gives "+0.010".
		Assert.Equal(new[] { "+0.010" }, GameDriver.Texts("UI Root/TouchAdjustFooter/latencySecondLabel"));
		game.Tap("UI Root/TouchAdjustFooter/FinishButton");
		game.Tap("SelectionAlertPanel(Clone)/YesButton");

		game.WaitFor(STSceneNameConstants.STOPTION_SCENE);
		Assert.True(game.Pump(5, () => !GameDriver.IsLoaded(SceneNameConstants.JUDGE_ADJUST_SCENE)), "the adjust stayed");
		// The saved latency is compared to 4 decimal places; time must also run at normal speed
		// again once the adjust is left.
		Assert.Equal(0.01f, DataManager.MusicLatencySecond, 4);
		Assert.Equal(1f, Time.timeScale);
		// The options label shows the value without its sign, and may take up to 2 s to update.
		Assert.True(game.Pump(2, () => GameDriver.Texts("Option/User/_timingLabel").SequenceEqual(new[] { "0.010" })), "the options do not show it");
	}

	[Fact]
	public void ABackupIsMadeWithItsPasswordAndAShortOneIsRefused()
	{
		using var game = new GameDriver();
		OpenOptions(game);
		game.Tap("Option/TabMenu/BackupTab");
		// A three-letter password is refused with the fill-in message before any request is sent.
		game.Type("Option/Backup/PasswordInput", "abc");
		game.Tap("Option/Backup/BackupButton");
		Assert.Contains("Please fill in every field.", GameDriver.Texts("dialogController"));
		TapDialog(game, "OK");

		game.Type("Option/Backup/PasswordInput", "secret1");
		game.Tap("Option/Backup/BackupButton");
		Assert.Contains("Send it?", GameDriver.Texts("dialogController"));
		TapDialog(game, "OK");
		// The backup is sent only after the confirmation's OK; its success message may take up to
		// 10 s.
		Assert.True(game.Pump(10, () => GameDriver.Texts("dialogController").Contains("The backup is made. Keep your User ID and password.")), "the backup was not made");
		TapDialog(game, "OK");

		Assert.Equal(new[] { STUserHelper.GetUserName() }, GameDriver.Texts("Option/Backup/_userIdInput"));
		Assert.Equal("secret1", EngineHost.FindActive("Option/Backup/PasswordInput").GetComponent<InputField>().text);
		Assert.Equal(new[] { "Make a backup to move your data to another device. Set a password, and keep the User ID and password shown." }, GameDriver.Texts("Option/Backup/_message"));
		// After a backup the user ID is shown, the password stays in its field, and the backup
		// button can no longer be used.
		Assert.False(EngineHost.FindActive("Option/Backup/BackupButton").GetComponent<Button>().interactable);
	}

	[Fact]
	public void CreditsListTheirNamesApartAndAContactMessageIsSentButAnEmptyOneRefused()
	{
		using var game = new GameDriver();
		OpenOptions(game);
		game.Tap("Option/TabMenu/OtherTab");
		game.Tap("Option/Other/CreditButton");
		game.WaitFor(STSceneNameConstants.STCREDIT_SCENE);
		// Waits until the credits have filled in their labels before reading them.
		Assert.True(game.Pump(2, () => GameDriver.Texts("Credit/LeadIllustrator").Length > 0));
		// The expected composers are each music's author name, every name once, in alphabetical
		// order.
		var composers = STModelManager<STMusicMaster>.instance.musicList.Values.Select(m => STModelManager<STAuthorMaster>.instance.GetAuthorNameById(m.author)).Distinct().OrderBy(n => n);
		Assert.Equal(composers, GameDriver.Texts("Credit/ComposerLayout"));
		Assert.Equal(new[] { "Sora" }, GameDriver.Texts("Credit/LeadIllustrator"));
		Back(game, STSceneNameConstants.STCREDIT_SCENE);

		game.Tap("Option/Other/ContactButton");
		game.WaitFor(STSceneNameConstants.STCONTACT_SCENE);
		game.Pump(1);
		game.Type("Contact/MailAdressInput", "player@example.com");
		game.Type("Contact/TitleInput", "Hello");
		game.Tap("Contact/SubmitButton");
		// With the body still empty, the submit is refused.
		Assert.Contains("Please fill in every field.", GameDriver.Texts("dialogController"));
		TapDialog(game, "OK");

		game.Type("Contact/BodyInput", "The notes are late");
		game.Tap("Contact/SubmitButton");
		// This OK confirms the send; the "Sent." message then comes within 10 s and the body field
		// is emptied.
		TapDialog(game, "OK");
		Assert.True(game.Pump(10, () => GameDriver.Texts("dialogController").Contains("Sent.")), "the message was not sent");
		Assert.Equal("", EngineHost.FindActive("Contact/BodyInput").GetComponent<InputField>().text);
	}
}
