/*
 * Runs the mission screen. Start shows the guide once, restores the last tab toggle from
 * PlayerPrefs, and sends the permanent mission list request with the daily list request chained
 * after it; the tab views are built only when the daily list succeeds. Buttons on the item views
 * send reward, rune-completion, execute and shuffle requests. Each success callback branches on a
 * status string from the response, updates the shared model managers and item counts locally, then
 * refreshes the tab views and badges. Tab changes that arrive before Setup has run are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;
using LitJson;
using CLLocalization;
using CLDialogSystem;
using CLViews;

public class STMissionSceneController : STSceneController<STMissionSceneController>
{
	[SerializeField]
	STNormalMissionTabMenuView _normalTabMenuView;

	[SerializeField]
	STDailyMissionTabMenuView _dailyTabMenuView;

	[SerializeField]
	CLBadgeView _normalMissionTabBadge;

	[SerializeField]
	CLBadgeView _dailyMissionTabBadge;

	[SerializeField]
	GameObject _normalTabButton;

	[SerializeField]
	GameObject _dailyTabButton;

	/// <summary>
	/// Stays false until Setup has built both tabs; OnTabChanged does nothing while it is false.
	/// </summary>
	bool _setupFlag = false;

	public override void Awake()
	{
		// Only the registered Instance keeps running. A duplicate destroys just this component,
		// not its GameObject, and skips the base Awake.
		if (this != Instance)
		{
			GameObject.Destroy(this);
			return;
		}

		base.Awake();
	}

	public override string GetSceneName()
	{
		return STSceneNameConstants.STMISSION_SCENE;
	}

	protected override void OnSceneEnable()
	{
		STRootSceneManager.instance.SetMainMenuVisible(true);
		STRootSceneManager.instance.ChangeActiveBackButton(true);
	}

	// Use this for initialization
	void Start ()
	{
		STSystemGuideManager.instance.ShowGuideIfNotShown(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_MISSION);

		SetupBasicUI();
		
		SendGetUserMissionRequest();
	}

	void SetupBasicUI()
	{
		// Falls back to DAILY when no tab has been stored. A stored value matching neither case
		// leaves both toggles unchanged.
		switch ((MissionCategoryTab)PlayerPrefs.GetInt(STMissionContents.LAST_TAB, (int)MissionCategoryTab.DAILY))
		{
		case MissionCategoryTab.DAILY:
			_dailyTabButton.GetComponent<Toggle>().isOn = true;
			break;
		case MissionCategoryTab.NORMAL:
			_normalTabButton.GetComponent<Toggle>().isOn = true;
			break;
		default:
			break;
		}
	}
	
	void Setup()
	{
		// Runs only from the daily list success handler. Both model maps are read here, so both
		// lists must already have been parsed.
		_normalTabMenuView.Setup(STModelManager<STUserNormalMissionManager>.instance.userNormalMissionGroupMap);
		_dailyTabMenuView.Setup(STModelManager<STUserDailyMissionManager>.instance.userDailyMissionMap);

		UpdateBadge();

		_setupFlag = true;
	}
		
	void UpdateBadge()
	{
		// Counts groups with a reward waiting, meaning completed progress is ahead of received
		// progress. A group with completeProgressCount 3 and receivedProgressCount 2 adds 1 to the
		// badge.
		int i = 0;
		foreach (STUserNormalMissionGroup userNormalMissionGroup in STModelManager<STUserNormalMissionManager>.instance.userNormalMissionGroupMap.Values)
		{
			if (userNormalMissionGroup.completeProgressCount > userNormalMissionGroup.receivedProgressCount)
			{
				i++;
			}
		}
		_normalMissionTabBadge.SetCount(i);

		// The daily badge is forced to 0 when no executions remain. Otherwise it counts missions
		// in COMPLETED or ENFORCED_COMPLETED state.
		if (0 >= STModelManager<STUserDailyMissionManager>.instance.canExecuteCount)
		{
			_dailyMissionTabBadge.SetCount(0);
		}
		else
		{
			i = 0;
			foreach (STUserDailyMission userDailyMission in STModelManager<STUserDailyMissionManager>.instance.userDailyMissionMap.Values)
			{
				if (userDailyMission.status == MissionState.COMPLETED || userDailyMission.status == MissionState.ENFORCED_COMPLETED)
				{
					i++;
				}
			}
			_dailyMissionTabBadge.SetCount(i);
		}
	}

	#region Private Methods
	public void OnTabChanged(MissionCategoryTab tab)
	{
		if (!_setupFlag)
		{
			return;
		}

		string analysticsTabStatus = string.Empty;

		// Stores the chosen tab so that SetupBasicUI can restore it on the next visit. Any tab
		// value other than the two known ones is stored as NORMAL.
		switch (tab)
		{
		case MissionCategoryTab.NORMAL:
			analysticsTabStatus = STMissionContents.LOCALIZE_KEY_NORMAL;
			PlayerPrefs.SetInt(STMissionContents.LAST_TAB, (int)MissionCategoryTab.NORMAL);
			break;
		case MissionCategoryTab.DAILY:
			analysticsTabStatus = STMissionContents.LOCALIZE_KEY_DAILY;
			PlayerPrefs.SetInt(STMissionContents.LAST_TAB, (int)MissionCategoryTab.DAILY);
			break;
		default:
			PlayerPrefs.SetInt(STMissionContents.LAST_TAB, (int)MissionCategoryTab.NORMAL);
			break;
		}
	}

	#region NormalMission Action

	public void OnClickNormalMissionReceivedButton(int missionGroupId, int step)
	{
		SendReceivePermanentMissionRequest(missionGroupId, step);
	}

	#endregion

	#region DailyMission Action

	public void OnClickDailyMissionReceivedButton(int missionId)
	{
		SendReceiveEachDayMissionRequest(missionId);
	}

	public void OnClickCompleteByRuneButton(STUserDailyMission mission)
	{
		// The rune cost depends on the daily mission's level in the master data. If the cost is 5
		// and the player holds 3 runes, the shop prompt is shown and no request is sent.
		STMissionMaster missionMaster = STModelManager<STMissionMaster>.instance;

		STDailyMission missionData = missionMaster.FindDailyMissionById(mission.missionId);
		STDailyMissionEnforceCompleteCost enforcecompletecost = missionMaster.FindMissionEnforceCompleteCostByMissionLevel(missionData.level);
		int currentRune = STModelManager<STItemManager>.instance.GetItemCount((int)ItemType.RUNE);

		//不足
		if (currentRune < enforcecompletecost.cost)
		{
			ShowShopAlert();
		}
		else
		{
			SendCompleteEachDayMissionByRuneRequest(mission.missionId);
		}
	}

	void ShowShopAlert()
	{
		// Builds the not-enough-item message with the localized rune name, plus a prompt naming
		// the shop. Pressing OK goes to OnClickOkButton, which moves to the shop scene.
		string itemName = CLLanguageManager.Instance.GetLocalizedText(SmileConstants.LOCALIZATION_RUNE_KEY);
		string inductionMessage = string.Format(CLLanguageManager.Instance.GetLocalizedText(SmileConstants.LOCALIZATION_NOT_ENOUGH_ITEM_KEY), itemName);
		string sceneName = CLLanguageManager.Instance.GetLocalizedText(SmileConstants.LOCALIZATION_SHOP_KEY);
		string sceneMessage = string.Format(CLLanguageManager.Instance.GetLocalizedText(SmileConstants.LOCALIZATION_INDUCE_TO_SCENE_KEY), sceneName);

		GameObject _blockingDialog = CLDialogController.Instance.ShowOkCancelDialog(inductionMessage, sceneMessage, OnClickOkButton);
	}

	public void OnClickOkButton()
	{
		STRootSceneManager.instance.MoveShopScene(false);
	}

	public void OnClickStartDailyMissionButton(int missionId)
	{
		// The first-time-experience analytics event is sent on every start click, before the
		// execute request.
		STAnalyticsController.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_DAILY_MISSION_START);

		SendExecuteEachDayMissionRequest(missionId);
	}	

	public void OnClickShuffleButton()
	{
		string dialogTitle = "LOCALIZATION_DAILY_MISSION_SHUFFLE_TITLE";
		string dialogBody = string.Empty;
		string bodyMessage = string.Empty;

		// Free shuffles remain while the configured free count exceeds the shuffles already used.
		// The dialog body is formatted with the free count in that case, otherwise with the rune
		// cost.
		if (CanFreeShuffle())
		{
			dialogBody = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_CONFIRM_DAILY_MISSION_FREE_SHUFFLE");
			bodyMessage = string.Format(dialogBody,
				STServerConfigManager.instance.GetInt(STServerConfigConstants.DAILY_MISSION_FREE_SHUFFLE_COUNT, 0).ToString());
		}
		else
		{
			dialogBody = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_CONFIRM_DAILY_MISSION_SHUFFLE");
			bodyMessage = string.Format(dialogBody,
				STServerConfigManager.instance.GetInt(STServerConfigConstants.DALIY_MISSION_SHUFFLE_COST, 0).ToString());
		}

		CLDialogController.Instance.ShowOkCancelDialog(dialogTitle, bodyMessage, OnClickShuffleDialogOkButton);
	}

	void OnClickShuffleDialogOkButton()
	{
		// Re-checked when OK is pressed. The shop alert appears only when runes are short and no
		// free shuffle is left. With a cost of 10, 4 runes and a free count of 1, one used shuffle
		// shows the alert, while zero used sends the request.
		if (STModelManager<STItemManager>.instance.GetItemCount((int)ItemType.RUNE)
			< STServerConfigManager.instance.GetInt(STServerConfigConstants.DALIY_MISSION_SHUFFLE_COST, 0) && !CanFreeShuffle())
		{
			ShowShopAlert();
		}
		else
		{
			SendShuffleDailyMissionRequest();
		}		
	}

	bool CanFreeShuffle()
	{
		// The comparison is strict. With a free count of 2 and 2 shuffles used, this returns false
		// and the shuffle costs runes.
		return (STServerConfigManager.instance.GetInt(STServerConfigConstants.DAILY_MISSION_FREE_SHUFFLE_COUNT, 0) >
			STModelManager<STUserDailyMissionManager>.instance.dailyMissionShuffleCount);
	}
	#endregion
	#endregion // Private Methods

	#region Network
	#region GetUserMissionList
	void SendGetUserMissionRequest()
	{
		// Both list requests are built, but only the permanent one is sent here. The daily request
		// is attached to it as the next request.
		ParseMethodDelegate successMethod = SendGetPermanentMissionListRequestSuccess;
		CustomErrorHandlerDelegate errorMethod = SendGetPermanentMissionListRequestError;
		var request = HttpRequestCreator.GetPermanentMissionListRequest(successMethod, errorMethod);

		ParseMethodDelegate successMethodEachDay = OnSuccessGetEachDayMissionListRequest;
		CustomErrorHandlerDelegate errorMethodEachDay = OnErrorGetEachDayMissionListRequest;
		var requestEachDay = HttpRequestCreator.GetEachDayMissionListRequest(successMethodEachDay, errorMethodEachDay);

		request.setNextRequest(requestEachDay);
		request.send();
	}

	public void SendGetPermanentMissionListRequestSuccess(JsonData jd)
	{
		// An empty response is ignored. Any status other than MI200 shows the connection error
		// dialog, including a missing key, which reads as an empty string.
		if (0 >= jd.Count)
		{
			return;
		}

		string status = STJsonHelper.getString(jd, "get_mission_status", string.Empty);
		switch (status)
		{
		case STNetworkConstants.STATUS_MI200: // Success get user mission list.
			NetworkDataParser.ParseUserNormalMissionListData(jd);
			break;
		default:
			CLHttpRequest.OnRequestFailed(SmileConstants.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE_KEY, "LOCALAZATION_CONNECTION_ERROR");
			break;
		}
	}

	public static void SendGetPermanentMissionListRequestError(HTTPRequest request, HTTPResponse response)
	{
		// エラー
	}

	void OnSuccessGetEachDayMissionListRequest(JsonData jd)
	{
		if (0 >= jd.Count)
		{
			return;
		}

		string status = STJsonHelper.getString(jd, "get_mission_status", string.Empty);

		// Only MI200 parses the daily list and runs Setup. An empty or missing status shows the
		// connection error. Any other status does nothing, so the tabs stay unbuilt and tab
		// changes stay ignored.
		switch (status)
		{
		case STNetworkConstants.STATUS_MI200: // Success get user mission list.
			NetworkDataParser.ParseUserDailyMissionListData(jd);
			Setup();
			break;
		case "": // Error.
			CLHttpRequest.OnRequestFailed(SmileConstants.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE_KEY, "LOCALAZATION_CONNECTION_ERROR");
			break;
		default:
			break;
		}
	}

	void OnErrorGetEachDayMissionListRequest(HTTPRequest request, HTTPResponse response)
	{
		// エラー
	}
	#endregion GetUserMissionList

	#region ReceivePermanentMissionReward
	void SendReceivePermanentMissionRequest(int missionGroupId, int step)
	{
		ParseMethodDelegate successMethod = SendReceivePermanentMissionRequestSuccess;
		CustomErrorHandlerDelegate errorMethod = SendReceivePermanentMissionRequestError;
		var request = HttpRequestCreator.ReceivePermanentMissionRequest(missionGroupId, step, successMethod, errorMethod);
		request.send();
	}

	void SendReceivePermanentMissionRequestSuccess(LitJson.JsonData jd)
	{
		string status = STJsonHelper.getString(jd, "receive_mission_reward_status", string.Empty);
		switch (status)
		{
		case STNetworkConstants.STATUS_MI200: // 受け取り成功
			// A missing mission_group_id reads as -1 and is handled as a failed request.
			int missionGroupId = STJsonHelper.getInt(jd, "mission_group_id", -1);

			// 通信失敗
			if (missionGroupId < 0)
			{
				CLHttpRequest.OnRequestFailed(SmileConstants.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE_KEY, "LOCALAZATION_CONNECTION_ERROR");
				break;
			}

			// 受け取った後の、次のステップの進行度数
			STUserNormalMissionGroup userNormalMissionGroup = STModelManager<STUserNormalMissionManager>.instance.FindUserNormalMissionGroupById(missionGroupId);

			// Reward items are granted locally from the group's current mission, and this lookup
			// happens before receivedProgressCount is overwritten below.
			STNormalMission normalMission = userNormalMissionGroup.GetCurrentUserNormalMission();
			STModelManager<STItemManager>.instance.AddItemByItemCountIdList(normalMission.itemCountIdList);

			// The server's cleared progress count becomes the local received count; a missing key
			// stores -1.
			int beforeStepClearProgressCount = STJsonHelper.getInt(jd, "cleared_progress_count", -1);

			// 受け取りが終わったので、ローカルの受け取り回数を更新する。
			userNormalMissionGroup.receivedProgressCount = beforeStepClearProgressCount;

			// 次ステップの進捗数.
			// マイナスの場合は全ステップ受け取り済み・・・というか、マスター内の最後のステップ受け取り済み
			int nextProgressCount = STJsonHelper.getInt(jd, "next_progress_count", -1);
			// A negative next progress count means the last step in the master data has been
			// received. In that case the group is removed from the model and its row destroyed;
			// otherwise the row is rebuilt for the next step.
			if (nextProgressCount < 0)
			{
				STModelManager<STUserNormalMissionManager>.instance.RemoveUserNormalMissionGroup(missionGroupId);
				_normalTabMenuView.DestroyUserNormalMissionItem(missionGroupId);
			}
			else
			{
				_normalTabMenuView.UpdateUserNormalMission(userNormalMissionGroup);
			}

			// The badge is recomputed on both paths, because received progress has changed either
			// way.
			UpdateBadge();

			break;
		case STNetworkConstants.STATUS_MI400: // 通信処理にて失敗
			CLHttpRequest.OnRequestFailed(SmileConstants.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE_KEY, "LOCALAZATION_CONNECTION_ERROR");
			break;
		case STNetworkConstants.STATUS_MI401: // 謎Error
			break;
		case STNetworkConstants.STATUS_MI402: // 謎Error
			break;
		default:
			break;
		}
	}

	void SendReceivePermanentMissionRequestError(HTTPRequest request, HTTPResponse response)
	{
		// エラー
	}
	#endregion ReceivePermanentMissionReward

	#region ReceiveEachDayMissionReward
	void SendReceiveEachDayMissionRequest(int missionId)
	{	
		ParseMethodDelegate successMethod = SendReceiveEachDayMissionRequestSuccess;
		CustomErrorHandlerDelegate errorMethod = SendReceiveEachDayMissionRequestError;
		var request = HttpRequestCreator.ReceiveEachDayMissionRequest(missionId, successMethod, errorMethod);
		request.send();
	}

	void SendReceiveEachDayMissionRequestSuccess(LitJson.JsonData jd)
	{
		// On success the mission is marked RECIEVED and its master-data reward items are added.
		// The daily list is then re-parsed from this same response and the daily tab and shuffle
		// button are refreshed.
		string status = (string)jd["receive_mission_reward_status"];
		switch (status)
		{
		case STNetworkConstants.STATUS_MI200: // 受け取り成功
			int missionId = (int)jd["mission_id"];
			STDailyMission userDailyMission = STModelManager<STMissionMaster>.instance.FindDailyMissionById(missionId);
			STModelManager<STUserDailyMissionManager>.instance.ChangeState(missionId, MissionState.RECIEVED);
			STModelManager<STItemManager>.instance.AddItemByItemCountIdList(userDailyMission.itemCountIdList);
			
			NetworkDataParser.ParseUserDailyMissionListData(jd);
			_dailyTabMenuView.UpdateUserDailyMission(STModelManager<STUserDailyMissionManager>.instance.userDailyMissionMap);
			// 残りシャッフル可能回数を算出
			_dailyTabMenuView.UpdateShuffleButton();
			
			break;
		case STNetworkConstants.STATUS_MI400: // 通信処理にて失敗
			CLHttpRequest.OnRequestFailed(SmileConstants.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE_KEY, "LOCALAZATION_CONNECTION_ERROR");
			break;
		case STNetworkConstants.STATUS_MI401: // 謎Error
			break;
		case STNetworkConstants.STATUS_MI402: // 謎Error
			break;
		default:
			break;
		}
	}

	void SendReceiveEachDayMissionRequestError(HTTPRequest request, HTTPResponse response)
	{
		// エラー
	}
	#endregion ReceiveEachDayMissionReward

	#region CompleteEachDayMissionByRune
	void SendCompleteEachDayMissionByRuneRequest(int missionId)
	{
		ParseMethodDelegate successMethod = SendCompleteEachDayMissionByRuneRequestSuccess;
		CustomErrorHandlerDelegate errorMethod = SendCompleteEachDayMissionByRuneRequestError;
		var request = HttpRequestCreator.CompleteEachDayMissionByRuneRequest(missionId, successMethod, errorMethod);
		request.send();
	}

	void SendCompleteEachDayMissionByRuneRequestSuccess(LitJson.JsonData jd)
	{
		string status = (string)jd["complete_mission_reward_status"];
		switch (status)
		{
		case STNetworkConstants.STATUS_MI200: // 完了成功
			// The enforce-complete cost is looked up again by mission level and subtracted locally
			// as a negative item count. MI401 and MI403 show their own error dialogs, and any
			// other status takes no action.
			int missionId = (int)jd["mission_id"];
			STDailyMission userDailyMission = STModelManager<STMissionMaster>.instance.FindDailyMissionById(missionId);
			STModelManager<STUserDailyMissionManager>.instance.ChangeState(missionId, MissionState.COMPLETED);
			STDailyMissionEnforceCompleteCost enforcecompletecost = STModelManager<STMissionMaster>.instance.FindMissionEnforceCompleteCostByMissionLevel(userDailyMission.level);
			STModelManager<STItemManager>.instance.AddItemCount((int)ItemType.RUNE, -enforcecompletecost.cost);
			UpdateBadge();
			_dailyTabMenuView.UpdateUserDailyMission(STModelManager<STUserDailyMissionManager>.instance.userDailyMissionMap);
			break;
		case STNetworkConstants.STATUS_MI400: // 通信処理にて失敗
			CLHttpRequest.OnRequestFailed(SmileConstants.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE_KEY, "LOCALAZATION_CONNECTION_ERROR");
			break;
		case STNetworkConstants.STATUS_MI401:
			ShowErrorDialog(SmileConstants.LOCALIZATION_MISSION_ERROR_MESSAGE_401_KEY);
			break;
		case STNetworkConstants.STATUS_MI403:
			ShowErrorDialog(SmileConstants.LOCALIZATION_MISSION_ERROR_MESSAGE_403_KEY);
			break;
		}
	}

	void SendCompleteEachDayMissionByRuneRequestError(HTTPRequest request, HTTPResponse response)
	{
		// エラー
	}

	#endregion CompleteEachDayMissionByRune


	#region ExecuteDailyMission
	void SendExecuteEachDayMissionRequest(int missionId)
	{
		ParseMethodDelegate successMethod = SendExecuteEachDayMissionRequestSuccess;
		CustomErrorHandlerDelegate errorMethod = SendExecuteEachDayMissionRequestError;
		var request = HttpRequestCreator.ExecuteEachDayMissionRequest(missionId, successMethod, errorMethod);
		request.send();
	}

	void SendExecuteEachDayMissionRequestSuccess(LitJson.JsonData jd)
	{
		string status = (string)jd["execute_each_day_mission_status"];
		switch (status)
		{
		case STNetworkConstants.STATUS_MI200:
			int missionId = (int)jd["mission_id"];

			// 開始時間をExecuteの時間に変更する
			string startDateTimeString = STJsonHelper.getString(jd, "start_execute_date_time", string.Empty);
			System.DateTime startDateTime = System.DateTime.Parse(startDateTimeString);
			STModelManager<STUserDailyMissionManager>.instance.SetTimeToComplete(missionId, startDateTime);

			// Looks up the row anywhere in the scene by its name prefix plus mission id. If no row
			// exists, the status change is skipped.
			GameObject obj = GameObject.Find(STMissionContents.DAILY_MISSION_INSTANCE_NAME + missionId.ToString());

			if (obj != null)
			{
				STDailyMissionItemView itemView = obj.GetComponent<STDailyMissionItemView>();
				itemView.ChangeStatus(MissionState.EXECUTING);
			}

			UpdateBadge();

			// The executable count drops locally. The count label, start buttons and shuffle
			// button are then refreshed to reflect it.
			STModelManager<STUserDailyMissionManager>.instance.DecrementCanExecuteCount();
			_dailyTabMenuView.UpdateCanExecuteCountLabel();
			_dailyTabMenuView.DisabledStartButton();
			_dailyTabMenuView.UpdateShuffleButton();

			break;
		case STNetworkConstants.STATUS_MI400: // エラー
			CLHttpRequest.OnRequestFailed(SmileConstants.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE_KEY, "LOCALAZATION_CONNECTION_ERROR");
			break;
		default:
			break;
		}
	}

	void SendExecuteEachDayMissionRequestError(HTTPRequest request, HTTPResponse response)
	{
		// エラー
	}
	#endregion ExecuteDailyMission

	#region ShuffleDailyMission
	void SendShuffleDailyMissionRequest()
	{
		ParseMethodDelegate successMethod = OnSuccessShuffleDailyMissionRequest;
		CustomErrorHandlerDelegate errorMethod = OnErrorShuffleDailyMissionRequest;
		var request = HttpRequestCreator.ShuffleEachDayMissionRequest(successMethod, errorMethod);
		request.send();
	}

	void OnSuccessShuffleDailyMissionRequest(LitJson.JsonData jd)
	{
		string status = STJsonHelper.getString(jd, "shuffle_each_day_mission_status", string.Empty);
		switch (status)
		{
		case STNetworkConstants.STATUS_MI200:
			// Storeの判断基準が回数になったので、シャッフル成功=失敗判定ですべてうまくいっているはず
			if (STServerConfigManager.instance.GetInt(STServerConfigConstants.DAILY_MISSION_FREE_SHUFFLE_COUNT, 0)
				<= STModelManager<STUserDailyMissionManager>.instance.dailyMissionShuffleCount)
			{
				// コンフィグのコストを超えていれば引けるのでそのまま計算
				int shuffleCost = STServerConfigManager.instance.GetInt(STServerConfigConstants.DALIY_MISSION_SHUFFLE_COST, 0);
				STModelManager<STItemManager>.instance.AddItemCount((int)ItemType.RUNE, -shuffleCost);
			}

			// Previous daily entries are dropped before the shuffled missions from the response
			// are parsed in.
			STModelManager<STUserDailyMissionManager>.instance.ClearUserDailyMission();
			
			NetworkDataParser.ParseUserDailyMissionListData(jd);
			_dailyTabMenuView.UpdateUserDailyMission(STModelManager<STUserDailyMissionManager>.instance.userDailyMissionMap);
			break;	
		case STNetworkConstants.STATUS_MI401:
			ShowErrorDialog(SmileConstants.LOCALIZATION_SHUFFLE_ERROR_KEY);
			break;
		case STNetworkConstants.STATUS_MI402:
			ShowErrorDialog(SmileConstants.LOCALIZATION_INSUFFICIENT_RUNE_KEY);
			break;
		case STNetworkConstants.STATUS_MI400: // エラー
			CLHttpRequest.OnRequestFailed(SmileConstants.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE_KEY, "LOCALAZATION_CONNECTION_ERROR");
			break;
		default:
			break;
		}
		// Logs the status for every response, including the unhandled ones.
		Debug.Log("check status " + status);
	}
	void OnErrorShuffleDailyMissionRequest(HTTPRequest request, HTTPResponse response)
	{
		// エラー
	}

	#endregion ShuffleDailyMission ShuffleDailyMission

	/// <summary>
	/// Shows an OK dialog titled with the connection error key and the given message key as its
	/// body.
	/// </summary>
	void ShowErrorDialog(string bodyMessage)
	{
		// ダイアログ作成
		GameObject errorDialog = CLDialogController.Instance.ShowOkDialog(SmileConstants.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE_KEY, bodyMessage);
	}
	#endregion Network
}
