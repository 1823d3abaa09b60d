using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The old list's side menu, offline: options, clap selection, note skin and colour scheme, stats and credit panels.</summary>
public class OldListPanelsTests : IClassFixture<KeptStateServerFixture>
{
	readonly KeptStateServerFixture server;
	public OldListPanelsTests(KeptStateServerFixture server) { this.server = server; }

	static bool IsOn(string path) => EngineHost.FindActive(path).GetComponent<UIToggle>().value;

	/// <summary>Taps the side menu's button and waits for its panel.</summary>
	static void Open(GameDriver game, string button, string panel)
	{
		game.Tap("UI Root/SideMenu/" + button);
		game.WaitShown(panel);
	}
	/// <summary>Taps the panel's close button and waits for the panel to be gone.</summary>
	static void Close(GameDriver game, string panel)
	{
		game.Tap(panel + "/CloseButton");
		Assert.True(game.Pump(5, () => EngineHost.FindActive(panel) == null), panel + " did not close");
	}

	[Fact]
	public void EachPanelShowsItsContentAndTheClapAndColourChosenServeTheNextPlayWhoseScoreTheStatsCount()
	{
		using var game = new GameDriver();
		try
		{
			OldListTests.OpenTheOldListOffline(game, server);
			int failures = EngineHost.Exceptions.Count;

			Open(game, "OptionButton", "OptionPanel(Clone)");
			Assert.Equal(new[] { "0.000" }, GameDriver.Texts("OptionPanel(Clone)/JudgeAdjustButton"));
			Assert.True(IsOn("OptionPanel(Clone)/ColorChangeButton"));
			Assert.False(IsOn("OptionPanel(Clone)/RecordButton"));
			Close(game, "OptionPanel(Clone)");

			Open(game, "ClapSelectionButton", "ClapSelectionPanel(Clone)");
			Assert.True(IsOn("ClapSelectionPanel(Clone)/Single/Clap"));
			game.Tap("ClapSelectionPanel(Clone)/Single/Flick");
			Assert.False(IsOn("ClapSelectionPanel(Clone)/Single/Clap"));
			Close(game, "ClapSelectionPanel(Clone)");

			Open(game, "CustomPanelOpenButton", "CustomPanel(Clone)");
			Assert.Equal(new[] { "Default" }, GameDriver.Texts("CustomPanel(Clone)/SkinNameLabel"));
			game.Tap("CustomPanel(Clone)/Arrows/ArrowRightButton");
			Assert.Equal(new[] { "Flare" }, GameDriver.Texts("CustomPanel(Clone)/SkinNameLabel"));
			game.Tap("CustomPanel(Clone)/Arrows/ArrowLeftButton");
			Close(game, "CustomPanel(Clone)");

			Open(game, "ColorSchemeOpenButton", "CustomPanel(Clone)");
			Assert.True(IsOn("CustomPanel(Clone)/ColorSchemeToggleParent/On"));
			game.Tap("CustomPanel(Clone)/ColorSchemeToggleParent/Off");
			game.Pump(1.5);   // the previews fade out and in with the normal colours
			var previews = Object.FindObjectsOfType<ColorSchemeMainView>().SelectMany(v => v.GetComponentsInChildren<UI2DSprite>()).Select(s => s.sprite2D?.name);
			Assert.Equal(6, previews.Count(n => n == "m_singleNoteSprite" || n == "m_doubleNoteSprite"));   // 3 skins' single and double notes
			Close(game, "CustomPanel(Clone)");

			Open(game, "CreditButton", "CreditPanel(Clone)");
			Assert.Equal(new[] { "Composer A", "Composer B" }, GameDriver.Texts("CreditPanel(Clone)/ComposerLabel/Grid"));
			Close(game, "CreditPanel(Clone)");

			// a play from the old list: its claps and note colours are the ones chosen
			game.Tap("Tutorial Star");
			game.Tap("PlayViewPrefab(Clone)/StartButton");
			game.WaitFor(SceneNameConstants.GAME_SCENE);
			Assert.Equal("se_tap_perfect_flicknote_01", Object.FindObjectOfType<GameSceneManager>().gameSceneSeModel.SINGLE_PERFECT);
			var player = new NotePlayer();
			bool schemed = false;
			Assert.True(player.Play(200, () =>
			{
				schemed |= Object.FindObjectsOfType<BaseNoteAnimatorController>().Any(n => n.isNoteColorScheme);
				return GameDriver.IsLoaded(SceneNameConstants.RESULT_SCENE);
			}), "the play did not reach the old result");
			Assert.False(schemed);
			var play = DataManager.GetInstance().playData;
			game.Pump(3);
			game.Tap("UI Root/ResultPanel/NextButton");
			game.WaitFor(SceneNameConstants.LIST_SCENE);
			Assert.True(game.Pump(10, () => !FadeSceneManager.isFading));

			Open(game, "StatsButton", "StatsPanel(Clone)");
			var stats = GameDriver.Texts("StatsPanel(Clone)");
			Assert.Equal(new[] { "1 / 12", "1 / 12", "1 / 12" }, stats.Take(3));   // the play's S rank, full combo and all perfect, of 3 songs' 9 charts and 3 specials
			Assert.Equal(play.playScore, int.Parse(stats[3]));
			Close(game, "StatsPanel(Clone)");
			Assert.Empty(EngineHost.Exceptions.Skip(failures).Select(e => e.ToString()));
		}
		finally { server.Maintenance(false); }
	}

	[Fact]
	public void TheNoteColourTimingVolumeAndEffectChangedInTheOldOptionsAreKeptAfterARestart()
	{
		using var game = new GameDriver();
		try
		{
			OldListTests.OpenTheOldListOffline(game, server);
			Open(game, "OptionButton", "OptionPanel(Clone)");
			game.Tap("OptionPanel(Clone)/ColorChangeButton");
			Assert.False(IsOn("OptionPanel(Clone)/ColorChangeButton"));
			game.Type("OptionPanel(Clone)/OptionBGMSlider", "0.8");
			Assert.Equal(new[] { "8" }, GameDriver.Texts("OptionPanel(Clone)/OptionBGMSlider"));
			game.Tap("OptionPanel(Clone)/OptionEffectAdjust/LeftButton");   // from HIGH, the last, to MIDDLE: both arrows
			Assert.NotNull(EngineHost.FindActive("OptionPanel(Clone)/OptionEffectAdjust/RightButton"));
			// the timing is adjusted in its own scene, which goes back to the old list
			game.Tap("OptionPanel(Clone)/JudgeAdjustButton");
			game.WaitFor(SceneNameConstants.JUDGE_ADJUST_SCENE);
			game.Tap("UI Root/TouchAdjustFooter/LateButton");
			game.Tap("UI Root/TouchAdjustFooter/FinishButton");
			game.Tap("SelectionAlertPanel(Clone)/YesButton");
			game.WaitFor(SceneNameConstants.LIST_SCENE);

			game.Restart();
			server.Maintenance(false);
			OldListTests.OpenTheOldListOffline(game, server);
			Open(game, "OptionButton", "OptionPanel(Clone)");
			Assert.False(IsOn("OptionPanel(Clone)/ColorChangeButton"));
			Assert.Equal(new[] { "-0.010" }, GameDriver.Texts("OptionPanel(Clone)/JudgeAdjustButton"));
			Assert.Equal(new[] { "8" }, GameDriver.Texts("OptionPanel(Clone)/OptionBGMSlider"));
			game.Pump(0.2);   // the carousel centres the saved effect a frame after its start
			Assert.NotNull(EngineHost.FindActive("OptionPanel(Clone)/OptionEffectAdjust/LeftButton"));
			Assert.NotNull(EngineHost.FindActive("OptionPanel(Clone)/OptionEffectAdjust/RightButton"));
		}
		finally { server.Maintenance(false); }
	}
}
