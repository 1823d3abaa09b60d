using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The game started in this process as host/ starts it (a fresh app on its own data folder, against the game-server
/// stand-in), played through the same taps and typing as the host's commands. Dispose ends the app.</summary>
public sealed class GameDriver : IDisposable
{
	public readonly string DataPath;
	readonly string oldDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");

	/// <summary>Boots the first scene on the data folder (a new one if null: a new device).</summary>
	public GameDriver(string dataPath = null)
	{
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
		Boot();
	}

	void Boot()
	{
		// Statics live as long as the app (STSceneLoader's scene stack, the player, the local database handle of the last app's
		// data folder, the data manager, the models' tables and the current play, the fade lock, the restore mode); each boot
		// here is a new app.
		STPlayer.instance = null;
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
		((System.Collections.Generic.Stack<STIntent>)typeof(STSceneLoader).GetField("_intentList", flags).GetValue(null)).Clear();
		((System.Collections.Generic.List<string>)typeof(STSceneLoader).GetField("_removeSceneNameList", flags).GetValue(null)).Clear();
		var db = typeof(DatabaseManager).GetField("_myDataBase", flags);
		(db.GetValue(null) as SQLiteDB)?.Close();
		db.SetValue(null, null);
		typeof(DataManager).GetField("_manager", flags).SetValue(null, null);
		foreach (var model in typeof(DataManager).Assembly.GetTypes())   // the models' tables read from the last app's database
			if (model.GetField("_dataList", flags) is System.Reflection.FieldInfo table && table.FieldType.Name.StartsWith("Dictionary")) table.SetValue(null, null);
		typeof(STPlayDataManager).GetField("_currentPlayData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(STPlayDataManager.instance, null);
		FadeSceneManager.isFading = false;
		SetUpUserController.isRestoreMode = false;
		EngineHost.Boot();
		Pump(1);
	}

	/// <summary>Quits and starts the app again on the same data folder.</summary>
	public void Restart()
	{
		EngineHost.Quit();
		EngineHost.Reset();
		Boot();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", oldDataPath);
	}

	/// <summary>Frames paced with real time (the game's requests answer from the frame loop while the server works), for the
	/// given seconds or until the condition holds; returns whether it held.</summary>
	public bool Pump(double seconds, Func<bool> until = null)
	{
		var sw = Stopwatch.StartNew();
		while (sw.Elapsed.TotalSeconds < seconds)
		{
			if (until != null && until()) return true;
			EngineHost.Step(1f / 60f);
			Thread.Sleep(5);
		}
		return until != null && until();
	}

	public static bool IsLoaded(string sceneName) =>
		Enumerable.Range(0, SceneManager.sceneCount).Any(i => SceneManager.GetSceneAt(i).name == sceneName && SceneManager.GetSceneAt(i).isLoaded);

	/// <summary>Waits (up to the seconds) for the scene to be loaded.</summary>
	public void WaitFor(string sceneName, double seconds = 30) => Assert.True(Pump(seconds, () => IsLoaded(sceneName)), sceneName + " did not load");

	/// <summary>Waits (up to the seconds) for an active object at the path.</summary>
	public void WaitShown(string path, double seconds = 5) => Assert.True(Pump(seconds, () => EngineHost.FindActive(path) != null), "no active object: " + path);

	/// <summary>Taps OK on each dialog that comes up within a second of the last.</summary>
	public void CloseDialogs()
	{
		while (Pump(1, () => EngineHost.FindActive("NormalButton(Clone)[OK]") != null)) Tap("NormalButton(Clone)[OK]");
	}

	/// <summary>The host's "tap PATH", then a few frames.</summary>
	public void Tap(string path)
	{
		WaitShown(path);
		EngineHost.Tap(path);
		Pump(0.2);
	}

	/// <summary>The host's "type PATH TEXT", then a few frames.</summary>
	public void Type(string path, string text)
	{
		WaitShown(path);
		Assert.True(EngineHost.Type(path, text), "no input field on: " + path);
		Pump(0.2);
	}

	/// <summary>The texts shown at and under the active object at the path.</summary>
	public static string[] Texts(string path)
	{
		var go = EngineHost.FindActive(path);
		if (go == null) return new string[0];
		return go.GetComponentsInChildren<Component>().Select(c => c.GetType().GetProperty("text", typeof(string))?.GetValue(c) as string)
			.Where(s => !string.IsNullOrEmpty(s)).ToArray();
	}

	/// <summary>From the title to home: a new device logs in (the first start ends in the tutorial), then starts again, as a
	/// player who skipped it would, and reaches home (and waits out the loader's lock on touches).</summary>
	public void LogInToHome()
	{
		WaitFor(STSceneNameConstants.STSTART_SCENE);
		Pump(1);   // the title takes taps once its opening has run
		Tap("Title/TapToStartButton/Button");
		Assert.True(Pump(60, () => IsLoaded(STSceneNameConstants.TUTORIAL_SCENE) || IsLoaded(STSceneNameConstants.STHOME_SCENE)), "the login did not end");
		if (IsLoaded(STSceneNameConstants.STHOME_SCENE)) { Pump(1); return; }
		Restart();
		WaitFor(STSceneNameConstants.STSTART_SCENE);
		Pump(1);
		Tap("Title/TapToStartButton/Button");
		WaitFor(STSceneNameConstants.STHOME_SCENE, 60);
		Pump(1);
	}
}

/// <summary>The game-server stand-in on GameServerFixture's port, keeping its state in a file that a test reads, or changes as a
/// player's history would have (the server is stopped, the state edited, the server started again).</summary>
public sealed class KeptStateServerFixture : IDisposable
{
	readonly string state = Path.Combine(Path.GetTempPath(), "kept-" + Guid.NewGuid().ToString("N") + ".server.json");
	Process server;
	bool maintenance;

	public KeptStateServerFixture() { Start(); }

	/// <summary>The server started again under maintenance (every request is answered so), or out of it.</summary>
	public void Maintenance(bool on) { Stop(); maintenance = on; Start(); }

	void Start()
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "stubs", "GameServer"))) dir = Path.GetDirectoryName(dir);
		var psi = new ProcessStartInfo("dotnet", "run --project \"" + Path.Combine(dir, "stubs", "GameServer") + "\" -- --port " + GameServerFixture.Port)
		{ RedirectStandardOutput = true, UseShellExecute = false };
		psi.Environment["GAME_SERVER_STATE"] = state;
		psi.Environment["GAME_SERVER_MAINTENANCE"] = maintenance ? "1" : "0";
		// the port may still be held a moment by the server that had it before (it then exits without listening)
		for (int tries = 0; tries < 20; tries++, Thread.Sleep(500))
		{
			server = Process.Start(psi);
			string line;
			while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on ")) { }
			if (line != null) return;
		}
	}

	void Stop() { if (!server.HasExited) { server.Kill(true); server.WaitForExit(); } }

	/// <summary>The user as the server keeps it (saved after every request).</summary>
	public System.Text.Json.Nodes.JsonNode User(string username) => System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(state))["Users"][username];

	public void Change(Action<System.Text.Json.Nodes.JsonNode> edit)
	{
		Stop();
		var kept = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(state));
		edit(kept);
		File.WriteAllText(state, kept.ToJsonString());
		Start();
	}

	public void Dispose() { Stop(); File.Delete(state); }
}
