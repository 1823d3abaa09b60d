// The start: does the Unity player's part. Loads the first scene of scenes.txt, runs frames at a fixed
// step paced to real time, and reads typed commands from standard input (see README).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	const float Step = 1f / 60f;
	static readonly BlockingCollection<string> lines = new BlockingCollection<string>();

	public static int Main(string[] args)
	{
		// Loads the game's assembly so the scene list can name its types.
		typeof(STRootSceneManager).Assembly.GetTypes();
		new Thread(() => { string l; while ((l = Console.In.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		EngineHost.Boot();
		var clock = Stopwatch.StartNew();
		double gameTime = 0, waitUntil = 0;
		while (!EngineHost.HasQuit)
		{
			while (gameTime >= waitUntil && !EngineHost.HasQuit && lines.TryTake(out string line))
			{
				double wait = Run(line.Trim());
				if (wait > 0) waitUntil = gameTime + wait;
			}
			if (lines.IsCompleted && gameTime >= waitUntil) break;
			EngineHost.Step(Step);
			gameTime += Step;
			double ahead = gameTime - clock.Elapsed.TotalSeconds;
			if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
		}
		if (!EngineHost.HasQuit) EngineHost.Quit();
		return 0;
	}

	/// <summary>Runs one command; returns the seconds to wait before the next one.</summary>
	static double Run(string line)
	{
		if (line.Length == 0 || line.StartsWith("#")) return 0;
		string[] parts = line.Split(' ', 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "wait": return double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
			case "tap": Tap(arg); return 0;
			case "type": Type(arg); return 0;
			case "touch":
				var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
				EngineHost.SetTouch(xy[0], xy[1]); return 0;
			case "release": EngineHost.ReleaseTouch(); return 0;
			case "pause": EngineHost.Pause(true); return 0;
			case "resume": EngineHost.Pause(false); return 0;
			case "dump": Dump(); return 0;
			case "quit": EngineHost.Quit(); return 0;
			default: Console.WriteLine("? unknown command: " + line); return 0;
		}
	}

	static void Tap(string path) { if (!EngineHost.Tap(path)) Console.WriteLine("? no active object: " + path); }

	static void Type(string arg)
	{
		string[] parts = arg.Split(' ', 2);
		if (EngineHost.FindActive(parts[0]) == null) Console.WriteLine("? no active object: " + parts[0]);
		else if (!EngineHost.Type(parts[0], parts.Length > 1 ? parts[1] : "")) Console.WriteLine("? no input field on: " + parts[0]);
	}

	/// <summary>The "screen": the active objects of the loaded scenes with their texts.</summary>
	static void Dump()
	{
		foreach (var root in EngineHost.AllRootObjects()) Dump(root.transform, 0);
		Console.WriteLine("-- end of dump");
	}

	static void Dump(Transform t, int depth)
	{
		if (!t.gameObject.activeInHierarchy) return;
		string texts = "";
		foreach (var c in t.GetComponents<Component>())
		{
			if (c == null || c is Transform) continue;
			var prop = c.GetType().GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
			if (prop != null && prop.PropertyType == typeof(string) && prop.GetValue(c) is string s && s.Length > 0)
				texts += " \"" + s.Replace("\n", "\\n") + "\"";
		}
		Console.WriteLine(new string(' ', depth * 2) + t.name + texts);
		for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), depth + 1);
	}
}
