using System;
using System.IO;
using Xunit;

// Needs in the build: CLTime.TimeManager, DiffenceOfTime. It sets the process-wide lag, so it sits in the
// non-parallel collection.
[Collection("PersistentDataPath")]
public class OwnClassesTests
{
	[Fact]
	public void CurrentTimeIsShiftedBackByTheServerLag()
	{
		int old = CLTime.TimeManager.lagSeconds;
		try
		{
			// The client clock runs one hour ahead of the server.
			CLTime.TimeManager.lagSeconds = 3600;
			TimeSpan behind = DateTime.Now - CLTime.TimeManager.GetCurrent();
			Assert.InRange(behind.TotalSeconds, 3599, 3601);

			// The client clock runs one hour behind: a moment 30 minutes ahead on the client is
			// already past on the server, so no time is left.
			CLTime.TimeManager.lagSeconds = -3600;
			Assert.Equal("00:00:00", DiffenceOfTime.DifferFromFuture(DateTime.Now.AddMinutes(30)));

			CLTime.TimeManager.lagSeconds = 0;
			string left = DiffenceOfTime.DifferFromFuture(DateTime.Now.AddHours(26).AddMinutes(5).AddSeconds(30));
			Assert.StartsWith("26:05:", left);
		}
		finally
		{
			CLTime.TimeManager.lagSeconds = old;
		}
	}
}

// Needs in the build: AlertController, ConsentAlertPanel and SelectionAlertPanel (with MusicPlayer for their button sound),
// the NGUI stand-in (UILabel, TweenAlpha, NGUITools) and the engine stand-in's frame loop and Resources prefabs.
// The engine's state is process-wide, so it sits in the non-parallel collection.
[Collection("PersistentDataPath")]
public class AlertControllerTests : IDisposable
{
	public AlertControllerTests() { UnityEngine.EngineHost.Reset(); }
	public void Dispose() { UnityEngine.EngineHost.Reset(); }

	[Fact]
	public void ConsentAlertShowsItsTextRunsItsCallbackOnOkAndThenClosesItself()
	{
		bool oked = false;
		UnityEngine.GameObject alert = AlertController.CreateConsentAlert("body text", () => oked = true);
		Assert.Equal("body text", alert.GetComponentInChildren<UILabel>().text);
		UnityEngine.EngineHost.Step();

		alert.GetComponent<ConsentAlertPanel>().OnClickOkButtonCallBack();
		Assert.True(oked);
		UnityEngine.EngineHost.RunFor(3f);
		Assert.True(alert == null);
		Assert.Empty(UnityEngine.EngineHost.Exceptions);
	}

	[Fact]
	public void SelectionAlertRunsOnlyTheChosenAnswer()
	{
		int yes = 0, no = 0;
		UnityEngine.GameObject alert = AlertController.CreateSelectionAlert(AlertController.ReplaceText("latency {0}?", "0.030"), () => yes++, () => no++);
		Assert.Equal("latency 0.030?", alert.GetComponentInChildren<UILabel>().text);
		UnityEngine.EngineHost.Step();

		var panel = alert.GetComponent<SelectionAlertPanel>();
		panel.OnClickNoButtonCallBack();
		panel.OnClickYesButtonCallBack();
		Assert.Equal(0, yes);
		Assert.Equal(1, no);
	}
}

// Needs in the build: CLLanguageList with SerializableDictionay (joined onto Serialize.TableBase) and the engine
// stand-in's ScriptableObject.
public class LanguageListTests
{
	[Fact]
	public void RegisteredTextIsFoundAndAMissingKeyComesBackAsItself()
	{
		var list = UnityEngine.ScriptableObject.CreateInstance<CLLanguageList>();
		list.Register("LOCALIZATION_OK", "OK");

		Assert.Equal("OK", list.GetLocalizedText("LOCALIZATION_OK"));
		Assert.Equal("LOCALIZATION_NONE", list.GetLocalizedText("LOCALIZATION_NONE"));
		Assert.Equal(1, list.GetCount());
	}
}

// Needs in the build: PlayerPrefsUtils, DataUtility; the engine stand-in's PlayerPrefs (file under UNITY_PERSISTENT_DATA_PATH).
[Collection("PersistentDataPath")]
public class PlayerPrefsUtilsTests
{
	[Fact]
	public void BoolReadsAFlagStoredAsIntAndFallsBackOnlyWhenMissing()
	{
		string old = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
		string dir = Path.Combine(Path.GetTempPath(), "prefs-bool-" + Guid.NewGuid().ToString("N"));
		try
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
			Assert.True(PlayerPrefsUtils.GetBool("credit_show_flag", true));

			// The login answer stores the flag with SetInt, as SetUpUserController does.
			UnityEngine.PlayerPrefs.SetInt("credit_show_flag", DataUtility.ConvertBoolToInt(false));
			Assert.False(PlayerPrefsUtils.GetBool("credit_show_flag", true));

			PlayerPrefsUtils.SetBool("is_first_play", true);
			Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("is_first_play", 0));
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", old);
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
		}
	}
}
