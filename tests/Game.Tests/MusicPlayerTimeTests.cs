/*
 * Checks STMusicPlayer's song clock through a late start, a pause, a stop and a replay by stepping
 * frames with EngineHost.RunFor and reading MusicTime. PlayMusicLate with 1500 starts at 1.5 s, so
 * one second later it reads 2.5, and a paused second leaves 2.5. After StopMusic a new PlayMusic
 * must advance again. The process-wide data path is swapped to a temp folder and restored in
 * finally.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Needs: STMusicPlayer, DataManager (src) in the build; the CRIWARE stand-in CriAtomSource (stubs/Plugins/CRIWARE); EngineHost.
// Uses the process-wide EngineHost and UNITY_PERSISTENT_DATA_PATH, so it sits in a non-parallel collection.
[Collection("EngineHost")]
public class MusicPlayerTimeTests
{
	[Fact]
	public void SongTimeStartsAtTheLateStartStopsWhilePausedAndStopUnpausesForTheNextPlay()
	{
		string old = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
		string dir = Path.Combine(Path.GetTempPath(), "music-" + Guid.NewGuid().ToString("N"));
		try
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
			EngineHost.Reset();
			STMusicPlayer player = new GameObject("Music").AddComponent<STMusicPlayer>();

			player.PlayMusicLate("song", 1500);
			Assert.True(player.IsPlayMusic);
			Assert.Equal(1.5f, player.MusicTime, 2);

			EngineHost.RunFor(1f);
			Assert.Equal(2.5f, player.MusicTime, 1);

			player.PauseMusic();
			EngineHost.RunFor(1f);
			Assert.Equal(2.5f, player.MusicTime, 1);

			player.StopMusic();
			Assert.False(player.IsPlayMusic);

			player.PlayMusic("song");
			EngineHost.RunFor(0.5f);
			Assert.True(player.MusicTime > 0.4f, "a stopped song must not stay paused on the next play");
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", old);
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
		}
	}
}
