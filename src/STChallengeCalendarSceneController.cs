using System;
using BestHTTP;
using LitJson;
using UnityEngine;

/// <summary>
/// Scene controller for the challenge calendar. On start it requests the daily challenge results
/// and parses them into the challenge manager, then sets up the calendar canvas unless the parsed
/// data is null. Day buttons call back into it. A past day is looked up by result id. A future day
/// gets a placeholder model whose numeric fields are -1, so the canvas shows only the date. The
/// challenge button moves to the challenge scene.
/// </summary>
public class STChallengeCalendarSceneController : STSceneController<STChallengeCalendarSceneController>
{
	[SerializeField]
	GameObject _calendarCanvas;
	//初期化
	public override void Awake()
	{
		// A duplicate instance destroys itself and skips base setup, so only the registered
		// singleton handles the day-button callbacks.
		if (this != SingletonMonoBehaviour<STChallengeCalendarSceneController>.Instance)
		{
			Destroy(this);
			return;
		}
	    base.Awake();
    }

	public override String GetSceneName()
	{
		return STSceneNameConstants.STCHALLENGE_CALENDAR_SCENE;
	}
	
	//SceneLoader.changeSceneが呼ばれたときに、Enableになる
	protected override void OnSceneEnable()
	{
		// Shows the main menu and the back button whenever this scene is enabled.
		SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(true);
		SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);
	}

	private void Start()
	{
		SendChallengeMonthlyInfomationRequest();
	}


	//[FUNCTION]デイリーチャレンジ結果を取得するリクエストを送る
	public void SendChallengeMonthlyInfomationRequest()
	{
		
		Debug.Log("カレンダー情報を取得");
		CLHttpRequest req = HttpRequestCreator.GetDailyMissionResultRequest(GetDailyMissionResultRequestSuccess, GetDailyMissionResultRequestError);

		req.send();
	}

	private void GetDailyMissionResultRequestSuccess(JsonData jd)
	{
		// The response is turned back into a JSON string because the parser takes a string.
		string jsonData = JsonMapper.ToJson(jd);
		Debug.Log("jsondata = " + jsonData);
		//デイリーチャレンジ結果の取得に成功したらローカルに保存
		NetworkDataParser.ParseUserDailyChallengeResultData(jsonData);

		//ローカルに保存した内容が何かおかしい場合
		if (STModelManager<STChallengeManager>.instance.userDailyChallengeResultData == null)
		{
			// Returning here keeps the canvas from being built from missing data.
			STChallengeManager.ShowConnectionErrorDialog();
			return;

		}
		
		
		_calendarCanvas.GetComponent<STCalendarCanvasView>().Setup();


		


	}

	private void GetDailyMissionResultRequestError(HTTPRequest request, HTTPResponse response)
	{
	}

	public void OnClickDayButton(Int32 dailyChallengeResultId)
	{
		// The result found by id is passed on as is; if the lookup yields null,
		// UpdateMissionContent treats it as no result.
		DailyChallengeResultModel resultModel = STModelManager<STChallengeManager>.instance.FindDailyChallengeResultById(dailyChallengeResultId);
		_calendarCanvas.GetComponent<STCalendarCanvasView>().UpdateMissionContent(resultModel);
	}

	public void OnClickFutureDayButton(DateTime day) {
		DailyChallengeResultModel resultModel = new DailyChallengeResultModel();
		// These -1 values make UpdateMissionContent hide the music info and score text, while the
		// tapped date is still shown.
		resultModel.commonScoreID = -1;
		resultModel.dateTime = day;
		resultModel.id = (-1);
		resultModel.userRanking = -1;
		resultModel.userScore = -1;
		_calendarCanvas.GetComponent<STCalendarCanvasView>().UpdateMissionContent(resultModel);
	}

	public void OnClickChallengeButton()
	{
		SingletonMonoBehaviour<STRootSceneManager>.instance.MoveChallengeScene();
	}
}
