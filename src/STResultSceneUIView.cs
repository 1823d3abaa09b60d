/*
 * Runs the result screen after a play. Awake first resets music and time scale. It then takes the
 * current play data, computes its rank, fills the child views and, unless the play ended in game
 * over, records the score. Finally it sends a player-activity request. When that request succeeds,
 * guests go straight to the result animation. Logged-in players instead send analytics, count the
 * play and send the play log; in challenge mode the daily mission score is sent before the log.
 * When the play log response arrives, it fills the got-items phase, works out any class change and
 * only then starts the animation.
 */
using UnityEngine;
using CLViews;
using System;
using LitJson;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// リザルト画面を制御するクラス。
/// </summary>
public class STResultSceneUIView : CLUIComponentView {

	/// <summary>
	/// The level text.
	/// </summary>
	[SerializeField]
	private CLTextView _LevelText;
	public CLTextView LevelText {
		get {
			return this._LevelText;
		}
		set {
			this._LevelText = value;
		}
	}

	/// <summary>
	/// もう一度ボタン
	/// </summary>
	[SerializeField]
	private CLSimpleButtonView _replayButton;
	public CLSimpleButtonView replayButton {
		get {
			return this._replayButton;
		}
		set {
			this._replayButton = value;
		}
	}

	[SerializeField] private CLSimpleButtonView _FacebookButton;
	public CLSimpleButtonView FacebookButton {
		get {
			return this._FacebookButton;
		}
		set {
			this._FacebookButton = value;
		}
	}

	[SerializeField] private CLSimpleButtonView _TwitterButton;
	public CLSimpleButtonView TwitterButton {
		get {
			return this._TwitterButton;
		}
		set {
			this._TwitterButton = value;
		}
	}

	[SerializeField]
	private STMusicWithScoreInfoView _MusicInfoView;
	public STMusicWithScoreInfoView MusicInfoView {
		get {
			return this._MusicInfoView;
		}
		set {
			this._MusicInfoView = value;
		}
	}

	[SerializeField]
	private STResultScorePhaseView _scorePhaseView;

	[SerializeField]
	private STResultGotItemsPhaseView _gotItemsPhaseView;

	[SerializeField]
	private STCharacterView _characterView;

	[SerializeField]
	private CLButtonView _againButton;

	/// <summary>
	/// Kept in a field so that the first send and every retry from ErrorSendLog post the same log
	/// object.
	/// </summary>
	private STUserPlayLog _playLog;
	private STPlayData _playData;
	/// <summary>
	/// Class change direction passed to the score phase: 1 means the class went up, -1 means it
	/// went down, and 0 means no change or a guest player.
	/// </summary>
	private int _classStatus = 0;
	private bool _isChangeClass = false;
	private bool _isNewRecord = false;
	private JSONObject _sendJsonData;

	void Awake () {
		STRootSceneManager.Instance.SetMainMenuVisible (false);
		STRootSceneManager.Instance.ChangeActiveBackButton (false);

		STMusicPlayer musicPlayer = STMusicPlayer.Instance;
		if (musicPlayer.IsPlayMusic) {
			musicPlayer.StopMusic ();
		}
		musicPlayer.PlayBgm (ResourceNameConstants.RESULTBGM);
		// WaitForSeconds in the score phase runs on scaled time, so the scale must be 1 for the
		// result animations to run at normal speed.
		Time.timeScale = 1;

		STPlayDataManager.instance.PushCurrentPlayData ();

		STPlayData data = STPlayDataManager.instance.currentPlayData;
		// With no play data nothing below runs, including the activity request, so the result
		// animation never starts.
		if (data == null) {
			Debug.LogError ("[Error] PlayData is null!!!");
			return;
		}

		// The rank must be stored before UpdateScore below, which reads data.scoreRank.
		data.SetScoreRank (STUserScore.GetScoreRankWithLevelAndDifficulty (data.playScore, data.score.level, data.score.difficulty));

		this._playData = data;
		// SetUp runs before the stored user score is updated, so IsNewRecord compares against the
		// score as it stood before this play.
		this.SetUp (data);

		if (!data.isGameOver) {
			// ユーザスコアを設定する
			STUserScore us = STModelManager<STUserScoreManager>.instance.FindUserScore (data.score.id);
			// On the first clear of this score there is no record yet, so one is created and
			// registered for UpdateScore to write into.
			if (us == null) {
				us = new STUserScore ();
				us.scoreId = data.score.id;
				STModelManager<STUserScoreManager>.instance.RegisterUserScore (us);
			}
			us.UpdateScore (data.playScore, data.scoreRank, data.GetIsFullCombo (), data.GetIsAllPerfect ());

		}

		if (!STPlayer.instance.isGuestUser) {
			// Guests keep whatever character the view already has.
			_characterView.characterType = (CharacterType)STPlayer.instance.playerData.currentCharacterId;
		}

        // プレイヤーアクティビティの情報を送信
        STPlayerActivityManager.instance.SendCheckPlayerActivityResultRequest (OnSendResultSuccess);

		// The replay button is usable only when DataManager.RecordFlag is set.
		_replayButton.SetEnable (DataManager.RecordFlag);
	}

	void Start () {
	}


	void SetUp (STPlayData data) {
		_MusicInfoView.Setup (data.music, data.score, true);
		_scorePhaseView.Setup (data);
		this._isNewRecord = this.IsNewRecord (data);
	}

	/// <summary>
	/// The JSON response is not read here. Guests start the animation at once with class status 0
	/// and send no play log. Logged-in players see the animation only after OnCompletedSendLog gets
	/// a CR200 response.
	/// </summary>
	private void OnSendResultSuccess (JsonData json) {
		if (DataManager.GetInstance ().playMode != PlayMode.RATING) {
			_scorePhaseView.HideRating ();
		}

		if (STPlayer.instance.isGuestUser) {
			this.StartResultShowAnimation ();

		} else {
			ResultSceneController.SendAnalyseResultData (_playData);

			SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience (STAnalyticsConstants.FIRST_TIME_EXPERIENCE_FIRST_RESULT);

			STPlayer.instance.playerData.AddPlayCount ();

			if (!PlayerPrefsUtils.GetBool (ListSceneConstants.IS_FIRST_PLAY, false)) {
				PlayerPrefsUtils.SetBool (ListSceneConstants.IS_FIRST_PLAY, true);
			}

			// Challenge and random plays cannot be started again from this screen, so the again
			// button is both hidden and disabled.
			if(DataManager.GetInstance().playMode == PlayMode.CHALLENGE || DataManager.GetInstance().playMode == PlayMode.RANDOM) {
				_againButton.gameObject.SetActive (false);
				_againButton.SetEnable (false);
			}

			// In challenge mode the play log is sent from OnSendDailyChallengeSuccess, so it
			// always follows a successful challenge score post.
			if (DataManager.GetInstance().playMode == PlayMode.CHALLENGE) {
                Debug.Log("this play mode is challenge");
				this.SendDailyChallengeResult ();
			} else {
				this.SendPlayLog (this._playData);
			}
		}
	}
		
	private void StartResultShowAnimation () {
		// The Animator state plays on layer 1, while the score phase drives its own Animator on
		// layer 0.
		this.GetComponent<Animator> ().Play ("EnterScene", 1);
		this._scorePhaseView.StartAnimation (this._isNewRecord, this._classStatus);
	}

    public void SendDailyChallengeResult() {
        Debug.Log("pass here SendDailyChallengeResult");
		this.CreateDailyChallengeRequest ().send ();
	}

	private CLHttpRequest CreateDailyChallengeRequest () {
		CLHttpRequest request =
			HttpRequestCreator.SendDailyMissionScoreRequest (
				STModelManager<STChallengeManager>.instance.dailyChallengeData.dailyMissionID,
				this._playData.playScore,
				this.OnSendDailyChallengeSuccess,
				this.OnSendDailyChallengeError
			);
		// The request gets the same error message key and restart-on-cancel setting that the play
		// log request uses.
		request.SetIsRestartGameOnRetryCancel (true);
		request.SetErrorDialogMessage ("LOCALIZATION_SEND_PLAY_LOG_ERROR_MESSAGE");
		return request;
	}

	private void OnSendDailyChallengeSuccess (JsonData jd) {
		this.SendPlayLog (this._playData);
	}

	private void OnSendDailyChallengeError (BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response) {

	}

	/// <summary>
	/// Builds the log from the play data and attaches the current activity id, the "result" scene
	/// key and the note list JSON. The detailed play data is destroyed right after the send starts,
	/// so the note list has to be captured first, as it is here.
	/// </summary>
	private void SendPlayLog (STPlayData data) {
		this._playLog = new STUserPlayLog (data);
		this._playLog.playerActivityId = STPlayerActivityManager.instance.GetCurrentPlayerActivity ().id;
		this._playLog.from_scene_key = "result";
		this._playLog.noteListJson = STDetailPlayDataManager.instance.CreateNoteListJson ();

		CLHttpRequest request = CreatePlayLogRequest ();
		request.send ();

		STDetailPlayDataManager.instance.DestroyDetailPlayData ();
	}

	/// <summary>
	/// Used both for the first send and for the retry dialog, each time as a new request around the
	/// same _playLog.
	/// </summary>
	private CLHttpRequest CreatePlayLogRequest () {
		CLHttpRequest request =
			HttpRequestCreator.SavePlayLog (
				this._playLog,
				this.OnCompletedSendLog,
				this.ErrorSendLog
			);

		request.SetErrorDialogMessage ("LOCALIZATION_SEND_PLAY_LOG_ERROR_MESSAGE");
		request.SetIsRestartGameOnRetryCancel (true);
		return request;
	}

	/// <summary>
	/// Only status "CR200" counts as success. Any other value, including a missing field that
	/// defaults to empty, opens the retry dialog.
	/// </summary>
	public void OnCompletedSendLog (JsonData jd) {
		string status = STJsonHelper.getString(jd, "change_rate_status", string.Empty);

		switch (status) {
		case "CR200":
			Debug.Log ("ログの送信に成功しました。");

			// A rate of -1 (field absent) means no rating update: the class check, SetPlayerRating
			// and the class view update are all skipped, and afterRating stays below 1, so the
			// score phase skips its rating animation.
			int rate = STJsonHelper.getInt(jd, "changed_rate", -1);
			int addExp = STJsonHelper.getInt (jd, "added_user_exp", 0);
			int exp = STJsonHelper.getInt (jd, "user_exp", 0);
			int level = STJsonHelper.getInt(jd, "user_level", 0);
			STPlayerData playerData = STPlayer.instance.playerData;
			Dictionary<int, int> addedItemList = new Dictionary<int, int>();
			JsonData addedItemJd = STJsonHelper.getJson(jd, "added_item_dict", null);
			// Each entry is recorded for display and also added straight to the item manager's
			// counts.
			if(addedItemJd != null && addedItemJd.Count > 0) {
				foreach (JsonData data in addedItemJd) {
					int itemId = STJsonHelper.getInt(data, "item_id", 0);
					int addCount = STJsonHelper.getInt(data, "add_count", 0);
					addedItemList.Add (itemId, addCount);
					STModelManager<STItemManager>.instance.AddItemCount (itemId, addCount);
				}
			}

			{
				JsonData event_data = STJsonHelper.getJson(jd, "added_event_point_dict", null);
				if(event_data != null && event_data.Count > 0) {
					// Entries whose event id is not found in the event master are skipped; every
					// other entry adds its point image and amount to the got-items list.
					for (int i = 0; i < event_data.Count; i++) {
						int eventId = STJsonHelper.getInt(event_data[i], "eventId", 0);
						int addedPoint = STJsonHelper.getInt(event_data[i], "addedPoint", 0);

						STPointEvent pointEvent = STModelManager<STEventMaster>.instance.FindPointEventById(eventId);

						if(pointEvent == null) {
							continue;
						}

						this._gotItemsPhaseView.SetupEventPointList(pointEvent.pointImageModel.imageFileName, addedPoint);
					}
				}
			}

			// The old exp and rank are read from playerData here, before SetRank below overwrites
			// them, so the view can animate from the old values to the new ones.
			this._gotItemsPhaseView.Setup(playerData.exp, playerData.rank, exp, level, addExp, addedItemList);

			// This compares class order for the old rating with class order for the new rate, and
			// must run before SetPlayerRating changes the old one. Example: the old rating maps to
			// order 3 and the new rate maps to order 4, so the status is 1 (up); if the new rate
			// maps to order 2, the status is -1.
			if(rate >= 0 && STModelManager<STClassMaster>.instance.GetRankByRating(STPlayer.instance.playerData.rating).order < STModelManager<STClassMaster>.instance.GetRankByRating(rate).order) {
				this._classStatus = 1;
				this._isChangeClass = true;
			}
			else if(rate >= 0 && STModelManager<STClassMaster>.instance.GetRankByRating(STPlayer.instance.playerData.rating).order > STModelManager<STClassMaster>.instance.GetRankByRating(rate).order) {
				this._classStatus = -1;
				this._isChangeClass = true;
			}

			this._scorePhaseView.afterRating = rate;
			// The animation starts after _classStatus is settled, because StartAnimation reads it.
			this.StartResultShowAnimation();
			STPlayer.instance.SetRank(level, exp);
			if (rate >= 0) {
				STPlayer.instance.SetPlayerRating(rate);

				STRootSceneManager.Instance.userInformationController.UpdateClassView(rate);
			}
			break;
		default:
			this.ErrorSendLog();
			break;
		}

	}

	private void ErrorSendLog (BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response) {

	}

	/// <summary>
	/// Opens the retry dialog with a new request wrapping the same play log.
	/// </summary>
	private void ErrorSendLog () {
		CLHttpRequest request = this.CreatePlayLogRequest ();
		STDialogHelper.ShowConnectionRetryDialog (request);
	}

	/// <summary>
	/// Returns false for guests, null data, a missing score or a game over. Otherwise it returns
	/// true when there is no stored record or when the stored high score is strictly lower than
	/// this play. Example: high score 900000 and play score 900000 gives false.
	/// </summary>
	private bool IsNewRecord (STPlayData data) {
		if (STPlayer.instance.isGuestUser) {
			return false;
		}
		if (data == null) {
			return false;
		}
		if (data.score == null || data.isGameOver) {
			return false;
		}
		STUserScore us = STModelManager<STUserScoreManager>.instance.FindUserScore (data.score.id);
		if (us == null) {
			return true;
		}
		if (us.highScore < data.playScore) {
			return true;
		} 
		return false;
	}

	public void OnHomeButtonClicked () {
		STRootSceneManager.Instance.BackFromGameScene ();
	}

	/// <summary>
	/// Hides the score phase before activating and animating the got-items phase.
	/// </summary>
	public void NextPhase () {
		this._scorePhaseView.gameObject.SetActive (false);
		this._gotItemsPhaseView.gameObject.SetActive (true);
		this._gotItemsPhaseView.StartAnimation ();
	}

	/// <summary>
	/// Logs two analytics events: one with "Play" and the music name, and one with the music name
	/// plus difficulty letter and a "Score:" string. Exceptions are swallowed, so a missing music
	/// or score cannot break the result flow.
	/// </summary>
	public void SendAnalyseResultData (STPlayData data) {
		try {
			StringBuilder scoreIdSb = new StringBuilder ();
			StringBuilder scoreSb = new StringBuilder ();
			scoreIdSb.Append (data.music.name);
			scoreIdSb.Append (data.score.GetDifficultyChar ());
			scoreSb.Append ("Score:");
			scoreSb.Append (data.playScore);

			DataUtility.GoogleAnalyticsLogEvent (STSceneNameConstants.RESULT_SCENE, "Play", data.music.name, 1);
			DataUtility.GoogleAnalyticsLogEvent (STSceneNameConstants.RESULT_SCENE, scoreIdSb.ToString (), scoreSb.ToString (), 1);
		} catch (Exception) {

		}
	}
		
	public void OnClickResultAgainButtonCallBack()
	{
		// Restarts the same music and difficulty taken from the current play data.
		STRootSceneManager.Instance.MoveGameStartScene (
			STPlayDataManager.instance.currentPlayData.music.id,
			STPlayDataManager.instance.currentPlayData.score.difficulty,
			false,
			OnUnloadGameStartScene
		);
	}		

	public void OnUnloadGameStartScene (STIntent intent)
	{
		Debug.Log("check path here ----- "+intent.sceneName);
		// The main menu and back button are hidden again once the game start scene is unloaded.
		STRootSceneManager.Instance.SetMainMenuVisible (false);
		STRootSceneManager.Instance.ChangeActiveBackButton (false);
	}

	public void OnClickResultReplayButtonCallBack()
	{
		// Plays back the last recording, plays a button sound effect, logs the click and stops the
		// result BGM.
		Everyplay.PlayLastRecording ();
		STMusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBUTTON);
		DataUtility.GoogleAnalyticsLogEvent (STSceneNameConstants.RESULT_SCENE, "OnClickButton", "Replay", 1);
		STMusicPlayer.Instance.StopBgm ();
	}
}
