/*
 * Tests shared helpers: number grouping, language codes, the difficulty setting, chart loading
 * into play data, and an HTTP request whose answer is not JSON. The constructor points
 * UNITY_PERSISTENT_DATA_PATH at a fresh temp folder and resets the engine host. Dispose resets the
 * host again, restores the old variable and deletes the folder. The chart test writes a file under
 * Application.persistentDataPath, and the last test runs a local HTTP listener while it steps
 * engine frames.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Needs in the build: DataUtility, Constants, DataManager (+ STScore/STMusicSource for the difficulty codes, PlayerPrefsUtils),
// JsonPaser, STPlayData, Encryption, DataBaseConstants, GameSceneConstants, NoteVariables, CLHttpRequest (+ what it reaches)
// and the engine stand-in's PlayerPrefs, Application paths and frame loop; the BestHTTP stand-in.
// Switches the process-wide UNITY_PERSISTENT_DATA_PATH, so it sits in the non-parallel collection.
[Collection("PersistentDataPath")]
public class SharedMembersTests : IDisposable
{
	/// <summary>
	/// Kept so that Dispose can put it back; it may be null when the variable was never set.
	/// </summary>
	readonly string oldDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own folder and never sees
	/// another test's files.
	/// </summary>
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "shared-members-" + Guid.NewGuid().ToString("N"));

	public SharedMembersTests()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
		EngineHost.Reset();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", oldDataPath);
		// The folder exists only if a test wrote into it, hence the check; the delete is recursive
		// because the chart test creates a subfolder.
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	[Fact]
	public void ThreeDigitSeparatorGroupsByThousandsWhateverTheLocale()
	{
		Assert.Equal("1,234,567", DataUtility.ThreeDigitSeparator(1234567));
		Assert.Equal("999", DataUtility.ThreeDigitSeparator(999));
		Assert.Equal("1,000", DataUtility.ThreeDigitSeparator(1000));
		Assert.Equal("0", DataUtility.ThreeDigitSeparator(0));
		// A long argument beyond the int range is grouped the same way.
		Assert.Equal("12,345,678,901", DataUtility.ThreeDigitSeparator(12345678901L));
	}

	[Fact]
	public void LanguageCodeFollowsTheChosenLanguageAndFallsBackToEnglish()
	{
		Assert.Equal("ja", DataUtility.GetLanguageCode(Constants.LANGUAGE_JAPANESE));
		Assert.Equal("ko", DataUtility.GetLanguageCode(Constants.LANGUAGE_KOREAN));
		Assert.Equal("zh-hans", DataUtility.GetLanguageCode(Constants.LANGUAGE_CHINESE_SI));
		Assert.Equal("zh-hant", DataUtility.GetLanguageCode(Constants.LANGUAGE_CHINESE_TR));
		Assert.Equal("en", DataUtility.GetLanguageCode("French"));
	}

	[Fact]
	public void StDifficultyAndTheGameScenesDifficultyCodeAreOneSetting()
	{
		// This holds only because the constructor reset the engine host, so no earlier choice
		// carries over.
		Assert.Equal(Difficulty.NORMAL, DataManager.difficulty); // "N" until chosen

		// The enum and the two-letter code are one setting, so writing either one changes what the
		// other reads.
		DataManager.difficulty = Difficulty.EXTRA_HARD;
		Assert.Equal("EH", DataManager.difficultyType);

		DataManager.difficultyType = "SP";
		Assert.Equal(Difficulty.SPECIAL, DataManager.difficulty);
	}

	[Fact]
	public void StChartIsReadFromTheDownloadedScoresIntoThePlayData()
	{
		var score = new STRegularScore(12, 777, "H", 9, 100);
		var playData = new STPlayData();
		// With no chart file on disk yet, the call returns false instead of throwing.
		Assert.False(JsonPaser.AddNotesListWithScore(playData, score, string.Empty)); // not downloaded yet

		string chart = "{\"songLatency\":0.25,\"NotesList\":[" +
			"{\"ID\":0,\"ComeFrame\":240,\"Type\":5,\"SwipeType\":0,\"FlickType\":0,\"IsHoldEnd\":0,\"HoldStart\":-1,\"NoteType\":0}," +
			"{\"ID\":1,\"ComeFrame\":480,\"Type\":7,\"SwipeType\":0,\"FlickType\":1,\"IsHoldEnd\":0,\"HoldStart\":-1,\"NoteType\":5}]}";
		string folder = Path.Combine(Application.persistentDataPath, "ServerDatabase");
		Directory.CreateDirectory(folder);
		// The chart is encrypted with the same key the reader uses and named by
		// GetScoreJsonFileName, in the ServerDatabase folder where AddNotesListWithScore looks.
		File.WriteAllText(Path.Combine(folder, score.GetScoreJsonFileName()), Encryption.Encrypt(chart, DataBaseConstants.DECRYPT_SCORE_KEY));

		Assert.True(JsonPaser.AddNotesListWithScore(playData, score, string.Empty));
		Assert.Equal(2, playData.NotesList.Count);
		Assert.Equal(NoteVariables.NoteType.FLICK, playData.NotesList[1].noteType);
		Assert.Equal(1, playData.NotesList[1].flickType);
		Assert.Equal(0.25f, playData.SongLatency);
	}

	[Fact]
	public void AnAnswerThatIsNotJsonReachesTheErrorHandlerOnce()
	{
		var listener = new HttpListener();
		// Binding port 0 lets the OS pick a free port; the listener is stopped at once so that the
		// HttpListener can take that port.
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		string baseUrl = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
		l.Stop();
		listener.Prefixes.Add(baseUrl);
		listener.Start();
		// Answers every request with 200 and an HTML body. When the listener is closed,
		// GetContextAsync throws and the loop returns.
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); } catch { return; }
				byte[] bytes = Encoding.UTF8.GetBytes("<html>maintenance</html>");
				ctx.Response.StatusCode = 200;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		});
		try
		{
			int errors = 0;
			bool parsed = false;
			CLHttpRequest.GET(baseUrl + "api/x/", jd => parsed = true, null, (r, resp) => errors++).send();

			var sw = Stopwatch.StartNew();
			// The request's handlers run only as engine frames are stepped, so frames are stepped
			// until the error handler fires or 10 seconds pass.
			while (errors == 0 && sw.Elapsed.TotalSeconds < 10) { EngineHost.Step(); Thread.Sleep(5); }
			// Twenty more frames give a second error call or a late parse the chance to show up
			// before the exactly-once assertion.
			for (int i = 0; i < 20; i++) { EngineHost.Step(); Thread.Sleep(5); }

			Assert.Equal(1, errors);
			Assert.False(parsed);
		}
		finally
		{
			// Closing ends the background loop through GetContextAsync's exception.
			listener.Close();
		}
	}
}
