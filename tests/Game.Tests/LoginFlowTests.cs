using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The setup that follows the title screen (STNetWorkConnectionScene: StartSetup ... OnSetupUserFinished)
/// against the game-server stand-in, with a fresh device each time.</summary>
[Collection("PersistentDataPath")]
public class LoginFlowTests : IClassFixture<GameServerFixture>, IDisposable
{
	readonly GameServerFixture server;
	readonly string oldDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "login-flow-" + Guid.NewGuid().ToString("N"));

	public LoginFlowTests(GameServerFixture server)
	{
		this.server = server;
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
		STPlayer.instance = null;
		// STSceneLoader keeps its scene stack in static fields, which live as long as the app; each boot here is a new app.
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
		((System.Collections.Generic.Stack<STIntent>)typeof(STSceneLoader).GetField("_intentList", flags).GetValue(null)).Clear();
		((System.Collections.Generic.List<string>)typeof(STSceneLoader).GetField("_removeSceneNameList", flags).GetValue(null)).Clear();
		EngineHost.Boot();
		Pump(1);
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", oldDataPath);
		// The next test is a new app: it opens its own database under its own persistentDataPath, not this deleted one.
		DatabaseManager.myDataBase.Close();
		typeof(DatabaseManager).GetField("_myDataBase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		try { if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true); } catch (IOException) { }
	}

	// Frames paced with real time: the game's requests answer from the frame loop while the server works.
	static bool Pump(double seconds, Func<bool> until = null)
	{
		var sw = Stopwatch.StartNew();
		while (sw.Elapsed.TotalSeconds < seconds)
		{
			if (until != null && until()) return true;
			EngineHost.Step(1f / 60f);
			Thread.Sleep(10);
		}
		return until != null && until();
	}

	static bool IsLoaded(string sceneName) =>
		Enumerable.Range(0, SceneManager.sceneCount).Any(i => SceneManager.GetSceneAt(i).name == sceneName);

	[Fact]
	public void SetupOnAFreshDeviceFillsTheMastersConfigAndPlayerAndEndsInTheTutorial()
	{
		Assert.StartsWith(server.Url, NetworkConstants.HOST_NAME);
		STModelManager<STMusicMaster>.instance.Clear();
		STModelManager<STItemMaster>.instance.Clear();
		STModelManager<STCharacterMaster>.instance.ClearCharacterData();
		STModelManager<STClassMaster>.instance.Clear();
		STModelManager<STIconMaster>.instance.Clear();

		// What the title screen's start button does.
		SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveNetWorkConnectionScene();

		// OnSetupUserFinished sends a first run (tutorial not done) to the tutorial.
		Assert.True(Pump(90, () => IsLoaded(STSceneNameConstants.TUTORIAL_SCENE)), "the setup did not reach OnSetupUserFinished");

		// master data: downloaded, saved and registered into the ST masters
		Assert.True(File.Exists(Path.Combine(dataPath, NetworkDataParser.MASTER_DATA_FILE_NAME)));
		Assert.Equal(1.5f, PlayerPrefs.GetFloat(NetworkConstants.CLIENT_MASTERDATA_VERSION));
		STMusicMaster music = STModelManager<STMusicMaster>.instance;
		Assert.Equal(3, music.musicList.Count);
		Assert.Equal(4, music.FindMusicById(1).scoreList.Count);
		Assert.NotNull(STModelManager<STItemMaster>.instance.FindItemById(ItemType.ORB));
		Assert.NotNull(STModelManager<STItemMaster>.instance.FindItemById(ItemType.CHARACTER_EXP_ITEM));
		Assert.NotNull(STModelManager<STCharacterMaster>.instance.FindCharacterById(CharacterType.CHARACTER_ID_01));
		Assert.Equal("Silver", STModelManager<STClassMaster>.instance.GetRankByRating(1500).name);
		Assert.Equal(3, STModelManager<STIconMaster>.instance.iconList.Count);
		Assert.NotEmpty(STModelManager<STMissionMaster>.instance.normalMissionList);
		Assert.NotEmpty(STModelManager<STRewardMaster>.instance.loginRewardMap);
		Assert.True(STModelManager<STUserMaster>.instance.maxRank > 1);
		Assert.Equal(5, STServerConfigManager.instance.GetInt("continue_cost", -1));

		// the logged-in player: profile, items (welcome items of the server), character, skin, icon
		STPlayer player = STPlayer.instance;
		Assert.False(player.isGuestUser);
		Assert.Equal(PlayerPrefs.GetString(NetworkConstants.USERNAME), player.playerData.username);
		Assert.Equal(1, player.playerData.rank);
		Assert.Equal(10, STModelManager<STItemManager>.instance.GetItemCount(ItemType.ORB));
		Assert.Equal(2, STModelManager<STItemManager>.instance.GetItemCount(ItemType.RUNE));
		Assert.NotNull(STModelManager<STCharacterManager>.instance.GetCurrentUserCharacter());
		Assert.Contains(1, STModelManager<STUserSkinManager>.instance.userCharacterSkinList);
		Assert.NotNull(player.playerData.GetCurrentIcon());
	}

	[Fact]
	public void ARefusedLoginStopsTheSetupAtTheConnectionRetryDialog()
	{
		Assert.StartsWith(server.Url, NetworkConstants.HOST_NAME);
		// A device that registered before, with a user and password the server does not know.
		PlayerPrefs.SetInt(NetworkConstants.IS_FIRST_ACCESS, 1);
		PlayerPrefs.SetString(NetworkConstants.USERNAME, "99");
		PlayerPrefs.SetString(NetworkConstants.PASSWORD, "not-the-password");

		SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveNetWorkConnectionScene();

		// The login answers status 401; CLHttpRequest gives up on it with its retry dialog (the ST root has a dialog controller).
		Assert.True(Pump(30, () => UnityEngine.Object.FindObjectsOfType<CLDialogView>().Any(v => v.gameObject.activeInHierarchy)),
			"no connection error dialog");
		Pump(7);
		Assert.True(IsLoaded(STSceneNameConstants.STNETWORK_CONNECTION_SCENE));
		Assert.False(IsLoaded(STSceneNameConstants.TUTORIAL_SCENE));
		Assert.False(IsLoaded(STSceneNameConstants.STHOME_SCENE));
		Assert.True(STPlayer.instance.isGuestUser);
		Assert.Null(STPlayer.instance.playerData);
		Assert.False(File.Exists(Path.Combine(dataPath, NetworkDataParser.MASTER_DATA_FILE_NAME)));
	}
}
