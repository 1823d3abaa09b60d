/*
 * Runs the result scene using the PlayData left by the game scene. Start saves the result to the
 * local database, sends analytics, increases the play count, and posts a daily challenge score
 * when needed. It then uploads a play log to the server. Both upload callbacks tell PlayerActivity
 * that the score was handled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using BestHTTP;

public class ResultManager : MonoBehaviour
{

	[SerializeField]
	private ResultPanel _resultPanel;
	[SerializeField]
	private  ParticlePlayground.PlaygroundParticlesC m_sRankParticle;

	[HideInInspector]
	public bool m_isNewRecord;

	private UserPlayLogModel _playLog;

	/// <summary>
	/// Hooks a static Everyplay event. The matching unhook in OnDestroy stops a destroyed manager
	/// from being called after the scene unloads.
	/// </summary>
	private void Awake ()
	{
		Everyplay.WasClosed += WasClosed;
	}


	#region private method

	private void OnDestroy ()
	{
		Everyplay.WasClosed -= WasClosed;
	}

	#endregion

	private void Start ()
	{

		DataUtility.SetOrientation (true, true);

		// Resets the time scale in case the previous scene left play paused or slowed, so this
		// scene animates at normal speed.
		UnityEngine.Time.timeScale = 1f;

        MusicPlayer.Instance.PlayBgm (ResourceNameConstants.RESULTBGM);

		// データベースから取得したスコアの数値
		PlayData playData = DataManager.GetInstance ().playData;

		// Used when the scene opens without a play. It builds sample data for music and score id 1
		// and stores it in DataManager.
		if (playData == null) {
			Debug.Log ("プレイデータが無いです。");
			playData = new PlayData ();
			playData.music = Music.GetDataWithId (1);			//DataBaseから対象の譜面のデータを引っ張ってくる
			playData.score = RegularScore.GetDataWithId (1);	//DataBaseから対象の譜面のスコアの難易度のデータを引っ張ってくる
			playData.playScore = 1000000;
			playData.comboCount = 100;
			playData.perfectCount = 100;
			playData.greatCount = 100;
			playData.missCount = 1;
			playData.SetIsFullCombo (false);
			playData.SetIsAllPerfect (false);
			DataManager.GetInstance ().playData = playData;
		}

		// UIのセットアップ
		_resultPanel.SetUp (playData);
		ResultSceneController.UpdateDatabaseWithResultData (playData);
		ResultSceneController.SendAnalyseResultData (playData);
		SetUpBackGroundParticle (playData);
		DataManager.GetInstance ().UserData.AddPlayCount ();
		if (playData.isDailyChallenge)
			SendDailyChallengeResult (playData);
		
		// Login以外のAPI実装は以下

		// DB内部のログデータをセット
		_playLog = new UserPlayLogModel (playData);
		PlayerActivity.instance.playLog = _playLog;  

		// 送信してみる　
		JSONObject json = new JSONObject (JSONObject.Type.ARRAY);
		json.Add (_playLog.ToJsonData ());
		CLHttpRequest req = HttpRequestConnector.SavePlayLog ("result", json, CompletedSendLog, ErrorSendLog);//ScoreData events
		PlayerActivity.instance.request = req; 

        // すべてのデータ更新処理完了
		PlayerActivity.instance.SetResult ();

		// 初回プレイ判定
		if (!PlayerPrefsUtils.GetBool(ListSceneConstants.IS_FIRST_PLAY, false)){
			// The first-play flag is set by the first result reached; later results leave it
			// unchanged.
			PlayerPrefsUtils.SetBool(ListSceneConstants.IS_FIRST_PLAY, true);
		}
    }


	public void CompletedSendLog (JsonData jd)
	{
		Debug.Log ("ログの送信に成功しました。");
		PlayerActivity.instance.SentScore ();
		return;
	}

	public void ErrorSendLog (HTTPRequest request, HTTPResponse response)
	{
		Debug.Log ("ログの送信に失敗しました。");
		// On failure, SetData is called on the log, and PlayerActivity is still told the score was
		// handled, the same as on success.
		_playLog.SetData ();//シリアライズ
		PlayerActivity.instance.SentScore ();
	}

	public void WasClosed()
	{
        MusicPlayer.Instance.PlayBgm (ResourceNameConstants.RESULTBGM);

	}

	public void SetUpBackGroundParticle(PlayData data)
	{
		// S rank turns particle emission on; any other rank deactivates the particle object.
		if (ResultSceneController.GetRankWithScore (data.playScore) == "S")
		{
			m_sRankParticle.emit = true;
		}
		else
		{
			m_sRankParticle.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Stores the challenge JSON and score in static DataManager fields, then sends the score. The
	/// callbacks do nothing and exceptions are swallowed, so a failed send goes unnoticed.
	/// </summary>
	private void SendDailyChallengeResult(PlayData data)
	{
		try{
		Debug.Log("pass here SendDailyChallengeResult");
		DataManager.IsPlayDailyChallenge = true;
		string serializedString= DataManager.GetInstance().dailyChallengeModel.ToJson();
		DataManager.DaillyChallengeModelJson = serializedString;
		DataManager.DailyChallengeScore =data.playScore;
		CLHttpRequest clHttpRequest=DailyMissionConnector.SendDailyMissionScoreRequest((DataManager.GetInstance().dailyChallengeModel.dailyMissionID), data.playScore, delegate(JsonData jd) {
			return;
		}, delegate(HTTPRequest request, HTTPResponse response) {
			return;
		});
			clHttpRequest.send();
		}catch (System.Exception) {
		}
	}
}
