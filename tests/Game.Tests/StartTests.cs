/*
 * Runs the host project as a child process, feeds it a script of commands on standard input and
 * checks the last scene dump it prints. Both runs share one data path, so the second start sees
 * what the first one saved.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>The start as README gives it: host/ against the game-server stand-in, driven by typed commands.</summary>
public class StartTests : IClassFixture<GameServerFixture>
{
	readonly GameServerFixture server;
	public StartTests(GameServerFixture server) { this.server = server; }

	static string Play(string dataPath, string commands)
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "host"))) dir = Path.GetDirectoryName(dir);
		var psi = new ProcessStartInfo("dotnet", "run --project \"" + Path.Combine(dir, "host") + "\"")
		{ RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
		psi.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataPath;
		using var host = Process.Start(psi);
		// Closing standard input after the script ends the command stream for the host.
		host.StandardInput.Write(commands);
		host.StandardInput.Close();
		// All output is read before waiting, so the host cannot block on a full output pipe;
		// WaitForExit then allows 180000 ms.
		string output = host.StandardOutput.ReadToEnd();
		Assert.True(host.WaitForExit(180000));
		// Only the text from the last "\nRoot\n" on is kept, minus its leading newline, so earlier
		// dumps cannot match; if none is found, -1 + 1 keeps the whole output.
		return output.Substring(output.LastIndexOf("\nRoot\n", StringComparison.Ordinal) + 1);
	}

	[Fact]
	public void TappingTheTitleLogsInToTheTutorialAndTheNextStartReachesHome()
	{
		string dataPath = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
		string first = Play(dataPath, "wait 3\ntap Title/TapToStartButton/Button\nwait 30\ndump\nquit\n");
		Assert.Contains("\nTutorialScene\n", first);

		string second = Play(dataPath, "wait 3\ntap Title/TapToStartButton/Button\nwait 25\ndump\nquit\n");
		Assert.Contains("\nHome\n", second);
		Assert.Contains("\n  GameModeButtons0\n", second);
		Assert.DoesNotContain("\nTitle\n", second);
	}
}
