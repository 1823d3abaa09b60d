/*
 * Runs a timing-adjustment scene: once the screen fades in and the UI animation ends, a fixed
 * chart of notes and its music are replayed in a loop every pass. Start fades the cover,
 * ShowUIPanel starts the UI animation, and FinishedShowUIPanel (after a one-time help alert) calls
 * PlayAdjustNote, which parses the chart and starts the PlayNote coroutine. Each touched note
 * passes through NoteTouchedAction, which plays effects and clap sounds and records its timing
 * distance in _distanceList. At the end of a pass with auto adjust on, the average distance is
 * offered as the new music latency. The footer's update and finish buttons restart the loop or
 * save the latency and leave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Colorful;
using System.Linq;



public class JudgeAdjustManager : AbstractGameSceneManager
{
	[SerializeField]
	private JudgeAdjustUIController judgeAdjustUIController;
	[SerializeField]
	private JudgeAdjustNoteCreator _judgeAdjustNoteCreator;
	[SerializeField]
	private TouchAdjustFooter _touchAdjustFooter;

	private readonly string json_data = "Json/adjust_data";
	private IEnumerator _noteCreateCoroutine;
	/// <summary>
	/// Timing distances of the notes touched in the current pass; cleared at the start of each
	/// pass, so the average only covers that pass.
	/// </summary>
	private List<float> _distanceList = new List<float> ();
	/// <summary>
	/// Length of one pass, built in PlayAdjustNote once the chart's latency is known.
	/// </summary>
	private WaitForSeconds wait;
	/// <summary>
	/// Pause between passes, also used after an auto-adjust alert; one instance is reused for every
	/// wait.
	/// </summary>
	private WaitForSeconds nextDelay = new WaitForSeconds (2f);

	public static JudgeAdjustManager Instance
	{
		get
		{ 
			return s_instance as JudgeAdjustManager;
		}
	}

	void Awake ()
	{
		s_instance = this;
		base.Awake ();
	}

	void OnDestroy ()
	{
		s_instance = null;
	}

	void Start ()
	{
		int speed = TutorialConstants.TUTORIAL_SPEED;
		// Quadratic in speed; for example, a speed of 10 gives 6.2 - 13.7 + 8.3 = 0.8.
		GameSceneConstants.noteMovingTime = ( 0.062f * speed * speed ) - ( 1.370f * speed ) + 8.300f;

		//実行時間が0になるとフリックがえげつなく移動するので対策
		GameSceneConstants.gameSceneSecondsPerFrame = 60.0f / ( TutorialConstants.TUTORIAL_BGM_BPM * 24.0f );
		// ShowUIPanel runs only after the black cover has finished fading.
		judgeAdjustUIController.HideCoverBlackPanel(new EventDelegate.Callback(ShowUIPanel));
	}

	void ShowUIPanel ()
	{
		judgeAdjustUIController.ShowUIPanel ();
	}

	/// <summary>
	/// Entry point that starts the loop once the UI animation ends; on the first visit, the loop
	/// waits until the help alert is accepted, and accepting clears the first-visit flag.
	/// </summary>
	public void FinishedShowUIPanel ()
	{
		if(DataManager.isFirstAdjust) {
			AlertController.CreateConsentAlert(TouchAdjustHelpButton.helperText, ()=>{
				DataManager.isFirstAdjust = false;
				PlayAdjustNote();
			}, true);
		} else {
			PlayAdjustNote ();
		}
	}

	/// <summary>
	/// Reparses the chart on each call and starts a new enumerator, so any earlier loop must
	/// already be stopped, as OnClickUpdateButtonCallBack does.
	/// </summary>
	private void PlayAdjustNote()
	{
		var json = Resources.Load<TextAsset>(json_data);

		string jsonData = json.text;

		_judgeAdjustNoteCreator.noteList = JsonPaser.ParseScoreData(jsonData);
		GameSceneConstants.songLatency = JsonPaser.ParseSongLatency(jsonData);
		// A pass lasts the BGM length less the chart's latency.
		wait = new WaitForSeconds (TutorialConstants.TUTORIAL_BGM_LENGTH - GameSceneConstants.songLatency);

		_noteCreateCoroutine = PlayNote ();
		StartCoroutine (_noteCreateCoroutine);
	}

	/// <summary>
	/// Endless loop: stop the music, wait 2 s, spawn the notes, start the music late, then wait one
	/// pass.
	/// </summary>
	private IEnumerator PlayNote ()
	{
		while (true) {
			MusicPlayer.Instance.StopMusic ();
			yield return nextDelay;

			_distanceList.Clear ();
			TimerManager.ResetTimer ();
			_judgeAdjustNoteCreator.PlayNote ();
			TimerManager.ResetTimer (GameSceneConstants.startMusicDelayTime);

			// The chart latency plus the user's latency, in seconds, is scaled by 1000 and
			// truncated to an int; 0.05 + 0.02 gives about 70.
			MusicPlayer.Instance.PlayMusicLate ("STE_tutorial", (int)((GameSceneConstants.songLatency + DataManager.MusicLatencySecond) * 1000));
			yield return wait;

			// An empty list skips the alert, so a pass with no touches moves straight to the next
			// pass.
			if (DataManager.IsAutoAdjust && _distanceList.Count > 0) {
				// The coroutine stops itself: it halts at its next yield. Either alert button
				// calls StartCoroutine on the same enumerator, which resumes after that yield,
				// waits 2 s and loops.
				StopCoroutine (_noteCreateCoroutine);

				var avg = _distanceList.Average();
				// Rounds to hundredths before display; an average of 0.1234 becomes 12.34, then
				// 12, then 0.12, shown as "0.120".
				avg = Mathf.Round(avg * 100) / 100f;

				AlertController.CreateSelectionAlert(AlertController.ReplaceText(Localization.Get("LOCALAZATION_JUDGEADJUST_CHECK"), avg.ToString("F3")), () => {
					// Keeps the footer's label and stored value in step with the accepted average,
					// so a later update or finish uses it.
					_touchAdjustFooter.SetLatencySecondLabel(avg);		
					_touchAdjustFooter.SetLatencySecondNum(avg);
					DataManager.MusicLatencySecond = avg;
					Debug.Log("avg == " + avg);
					StartCoroutine (_noteCreateCoroutine);
				}, () => {
					StartCoroutine (_noteCreateCoroutine);
				});

				yield return null;

				yield return nextDelay;
			}
		}
	}

	/// <summary>
	/// Restarts the loop with a new latency: it stops the running loop, destroys the notes spawned
	/// last pass, saves the latency, and then PlayAdjustNote starts a new enumerator.
	/// </summary>
	public void OnClickUpdateButtonCallBack (float latencySecondNum)
	{
		if (_noteCreateCoroutine != null) {
			StopCoroutine (_noteCreateCoroutine);
		}

		_noteCreateCoroutine = null;

		for (int i = 0; i < _judgeAdjustNoteCreator.instanceNoteList.Count; i++) {
			Destroy (_judgeAdjustNoteCreator.instanceNoteList [i]);
		}

		MusicPlayer.Instance.PlaySe(ResourceNameConstants.PAYMUSIC);
		DataManager.MusicLatencySecond = latencySecondNum;
		PlayAdjustNote ();
	}

	public void OnClickFinishButtonCallBack (float latencySecondNum)
	{
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		// Freezes scaled time and pauses the music while the confirmation alert is open; each
		// button sets the time scale back to 1.
		Time.timeScale = 0.0f;
		MusicPlayer.Instance.PauseMusic();
		var helperText = AlertController.ReplaceText(Localization.Get("LOCALAZATION_JUDGEADJUST_CHECK"), latencySecondNum.ToString("F3"));

		AlertController.CreateSelectionAlert(helperText, () => {
			MusicPlayer.Instance.StopMusic();
			DataManager.MusicLatencySecond = latencySecondNum;
			// ST: entered from the options (STRootSceneManager.MoveJudgeAdjustScene), so it goes back there; time runs again.
			// Entered from the old list's options (JudgeAdjustButton, through the fade manager): back to the old list.
			Time.timeScale = 1.0f;
			if (FadeSceneManager.s_instance.beforeLoadSceneName == SceneNameConstants.LIST_SCENE) FadeSceneManager.s_instance.LoadScene(SceneNameConstants.LIST_SCENE, 1.0f);
			else SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveOptionScene(true);
		}, () => {
			Time.timeScale = 1.0f;
			MusicPlayer.Instance.ResumeMusic();
		});
	}

	/// <summary>
	/// Handles each touched note: an effect chosen by its tag, the judge text, recording the
	/// distance, a clap sound chosen by judge type and tag, and finally destroying the note.
	/// </summary>
	public override void NoteTouchedAction (JudgeInfo judgeInfo, int guidPosition, GameObject note)
	{
		switch (note.tag) {
			case "HoldNote":
				GameSceneEffectManager.s_instance.PlayHoldEffect ((int)judgeInfo.judgeType, guidPosition);
				break;
			case "FlickNote":
				GameSceneEffectManager.s_instance.PlayFlickNoteEffect ((int)judgeInfo.judgeType, guidPosition, note.GetComponent<FlickNoteController> ().noteDirection);
				break;
			case "ScratchNote":
				GameSceneEffectManager.s_instance.PlayScratchEffect ((int)judgeInfo.judgeType, guidPosition);
				break;
			default:
				break;
		}

		GameSceneEffectManager.s_instance.PlayJudgeTextAnimation ((int)judgeInfo.judgeType);
		judgeAdjustUIController.PlayJudgeText (judgeInfo.distance);
		// Every touched note is recorded, misses included, so misses count in the auto-adjust
		// average.
		_distanceList.Add (judgeInfo.distance);

		// PERFECT and GREAT share one set of claps, and MISS has its own; any other judge type
		// plays no clap.
		switch (judgeInfo.judgeType) {
			case GameSceneConstants.JudgeType.PERFECT:
			case GameSceneConstants.JudgeType.GREAT:
				switch (note.tag) {
					case "SingleNote":
						MusicPlayer.Instance.PlayClap (gameSceneSeModel.SINGLE_GREAT, DataManager.ClapSoundVolume);
						break;
					case "DoubleNote":
						MusicPlayer.Instance.PlayClap (gameSceneSeModel.DOUBLE_GREAT, DataManager.ClapSoundVolume);
						break;
					case "ScratchNote":
						MusicPlayer.Instance.PlayClap (gameSceneSeModel.SCRATCH_GREAT, DataManager.ClapSoundVolume);
						break;
					case "FlickNote":
						// Direction 0 plays the right flick clap and 1 plays the left; other
						// values play nothing.
						switch (note.GetComponent<FlickNoteController> ().noteDirection) {
							case 0:
								MusicPlayer.Instance.PlayClap (gameSceneSeModel.FLICK_GREAT_RIGHT, DataManager.ClapSoundVolume);
								break;
							case 1:
								MusicPlayer.Instance.PlayClap (gameSceneSeModel.FLICK_GREAT_LEFT, DataManager.ClapSoundVolume);
								break;
						}
						break;
				}
				break;
			case GameSceneConstants.JudgeType.MISS:
				switch (note.tag) {
					case "SingleNote":
						MusicPlayer.Instance.PlayClap (gameSceneSeModel.SINGLE_MISS, DataManager.ClapSoundVolume);
						break;
					case "DoubleNote":
						MusicPlayer.Instance.PlayClap (gameSceneSeModel.DOUBLE_MISS, DataManager.ClapSoundVolume);
						break;
					case "ScratchNote":
						MusicPlayer.Instance.PlayClap (gameSceneSeModel.SCRATCH_MISS, DataManager.ClapSoundVolume);
						break;
					case "FlickNote":
						MusicPlayer.Instance.PlayClap (gameSceneSeModel.FLICK_MISS, DataManager.ClapSoundVolume);
						break;
				}
				break;
			default:
				break;
		}

		Destroy (note);
	}

	public override void CallUIAnimation ()
	{
		ShowUIPanel (); 
	}

	private void OnApplicationPause(bool pauseStatus)
	{
	}

}
