/*
 * Runs the startup chain that brings a device's account and local database up to date before
 * leaving the connection scene. Most steps send one HTTP request, and that request's success or
 * error callback starts the next step. The order is: maintenance check, CSRF token, client
 * version, registration or login, optional backup restore, play-log upload, master data, score
 * files, user data, local score upload, event list, daily challenge, then dynamic user data and a
 * scene change. Database loading runs on a worker thread while a coroutine polls m_isFinishThread,
 * so the chain resumes on the main thread. PlayerPrefs keys such as CREATION_STATUS,
 * IS_FIRST_ACCESS and IS_FIRST_DOWNLOAD record progress and decide the branches taken on later
 * launches.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using BestHTTP;
using LitJson;

public class SetUpUserController : MonoBehaviour {

	public GameObject lodingPanel;

	/// <summary>
	/// Set by the first instance to wake and cleared in OnDestroy; GetInstance returns it.
	/// </summary>
	private static SetUpUserController _instance;
	/// <summary>
	/// One cached 0.01-second wait, reused by both polling coroutines so that each poll does not
	/// allocate a new WaitForSeconds.
	/// </summary>
	private WaitForSeconds wait;
	/// <summary>
	/// OS name of the account's previous device, taken from the restore response; GetUserData
	/// checks it for an iOS to Android move. It stays empty unless a restore ran.
	/// </summary>
	private string oldUserDeviceOs;
	/// <summary>
	/// Server master data version, captured in GetMasterData and later sent in the acknowledgement
	/// request.
	/// </summary>
	private float new_client_ver;
	private string m_loginToken = null;
	private string m_csrftoken_logind = null;
	private int m_creation_status = 0;
	/// <summary>
	/// Worker thread currently loading the database; the thread clears this field itself when it is
	/// done.
	/// </summary>
	private Thread m_thread;
	/// <summary>
	/// Written true by the worker thread and read by the polling coroutines on the main thread. It
	/// is reset to false before every new worker starts; otherwise a coroutine would continue on
	/// the previous worker's result.
	/// </summary>
	private bool m_isFinishThread;
	private int is_firstAccess = 0;
	/// <summary>
	/// Taken from the login response. When true, the client versions and database are discarded,
	/// play logs must upload successfully, and user data is fetched from the server again.
	/// </summary>
	private bool is_force_reset;
	/// <summary>
	/// Static, so the scene that starts a restore can set it before this controller runs. It
	/// switches the login, user data and finish steps to the backup path, and FinishedRestore
	/// clears it.
	/// </summary>
	public static bool isRestoreMode = false;

	/// <summary>
	/// Unity creates MonoBehaviours through this constructor, so only plain field setup is done
	/// here.
	/// </summary>
	public SetUpUserController() {
		this.wait = new WaitForSeconds(0.01f);
		this.oldUserDeviceOs = string.Empty;
	}

	/// <summary>
	/// Restore step after login: the backup username and cloud phrase saved in PlayerPrefs identify
	/// which backup to fetch.
	/// </summary>
	private void SendRequestBackUpData() {
		string username = PlayerPrefs.GetString(NetworkConstants.BACKUP_USERNAME);
		string cloudPhrase = PlayerPrefs.GetString (NetworkConstants.CLOUD_PHRASE);
		CLHttpRequest request = HttpRequestConnector.RestoreBackupDataRequest (username, cloudPhrase, this.GetRestoreData, this.GetRestoreDataError);
		request.send ();
	}

	/// <summary>
	/// Keeps the old device OS for the purchase check in GetUserData and drops this device's local
	/// play logs, so none are uploaded onto the restored account. It then continues into master
	/// data.
	/// </summary>
	public void GetRestoreData(JsonData jd) {
		this.oldUserDeviceOs = (string)jd ["old_user_device_os"];
		UserPlayLogModel.RemoveAll ();
		this.SendRequestMasterData ();
	}

	/// <summary>
	/// Any failure here returns the user to the start scene once they confirm the alert.
	/// </summary>
	public void GetRestoreDataError(HTTPRequest request, HTTPResponse response) {
		string text = string.Empty;
		AlertController.CreateConsentAlert (Localization.Get ("LOCALAZATION_RESTORE_FAILD"), () => {
			FadeSceneManager.s_instance.LoadScene (SceneNameConstants.START_SCENE, 0.5f, 5f);
		}, true);
	}

	/// <summary>
	/// Tells the server the restore finished; in restore mode both the success and the error
	/// callback of the user data acknowledgement reach this.
	/// </summary>
	public void SendRequestFinshedRestoreData() {
		string username = PlayerPrefs.GetString(NetworkConstants.BACKUP_USERNAME);
		string cloudPhrase = PlayerPrefs.GetString (NetworkConstants.CLOUD_PHRASE);
		CLHttpRequest request = HttpRequestConnector.CallbackRestorateBackupDataRequest (username, cloudPhrase, this.CompleteRequestFinshedRestoreData, this.ErrorRequestFinshedRestoreData);
		request.send ();
	}

	/// <summary>
	/// The restore completes only when the user confirms this alert, which runs FinishedRestore.
	/// </summary>
	private void CompleteRequestFinshedRestoreData(JsonData jd) {
		string text = string.Empty;
		text = Localization.Get ("LOCALAZATION_RESTORE_COMPLETED");
		AlertController.CreateConsentAlert (text, this.FinishedRestore, true);
	}

	private void ErrorRequestFinshedRestoreData(HTTPRequest request, HTTPResponse response) {
		string text = string.Empty;
		AlertController.CreateConsentAlert (Localization.Get ("LOCALAZATION_RESTORE_FAILD"), () => {
			FadeSceneManager.s_instance.LoadScene (SceneNameConstants.START_SCENE, 0.5f, 5f);
		}, true);
	}

	/// <summary>
	/// Clears the static restore flag before leaving, so the next launch of this scene runs the
	/// normal flow. The restored account has had its tutorial, so the device goes on to home.
	/// </summary>
	private void FinishedRestore() {
		SetUpUserController.isRestoreMode = false;
		DataManager.IsFirstTutorial = false;
		this.Finished ();
	}

	/// <summary>
	/// Known devices reach this right after the maintenance check; first-access devices reach it
	/// after receiving a new CSRF token.
	/// </summary>
	private void SendCheckClientVersionRequest() {
		CLHttpRequest request = HttpRequestConnector.CheckClientVersionRequest (this.CheckClientVersionRequestSuccess, this.CheckClientVersionRequestError);
		request.send ();
	}

	/// <summary>
	/// When an update is needed, the alert only opens the store page, so this run stops here and
	/// never reaches registration or login.
	/// </summary>
	private void CheckClientVersionRequestSuccess(JsonData jd) {
		bool need_update = (bool)jd["need_update"];
		if (need_update) {
			AlertController.CreateConsentAlert (Localization.Get ("LOCALAZATION_UPDATE_CONTENT"),() => {
				Application.OpenURL(NetworkConstants.APP_STORE_LINK);
			},false);
		}else{
			this.CreateOrLoginUser ();
		}


	}

	/// <summary>
	/// A failed version check goes to the shared connection error alert and its offline fallback.
	/// </summary>
	private void CheckClientVersionRequestError(HTTPRequest request, HTTPResponse response) {
		this.SetUpConnectError ();
	}

	// ユーザー登録
	private void SendUserRegistrationRequest() {
		// Runs only for devices whose IS_FIRST_ACCESS preference is still at its default.
		Debug.Log ("pass here Registration");
		CLHttpRequest request = HttpRequestConnector.UserRegistrationRequest (this.UserRegistrationRequestSuccess, this.UserRegistrationRequestError);
		request.send ();
	}

	/// <summary>
	/// Writes creation status 2 and IS_FIRST_ACCESS 1, so the next launch logs in instead of
	/// registering. The numeric username is stored as a string. The same response is then passed to
	/// UserLoginRequestSuccess, so it must carry every field that login reads.
	/// </summary>
	private void UserRegistrationRequestSuccess(JsonData jd) {
		Debug.Log ("success Registration!!");
		this.SetUserStatus (2);
		PlayerPrefs.SetInt (NetworkConstants.IS_FIRST_ACCESS, 1);
		string username = ((int)jd["username"]).ToString();
		PlayerPrefs.SetString (NetworkConstants.USERNAME, username);
		PlayerPrefs.SetString ("sessionid", (string)jd ["sessionid"]);
		CLTime.TimeManager.lagSeconds = (int)jd ["difference_time"];

		MemoryDescription.CreateKey ();

		// With the test flag set, the chain stops after the account is stored and no login step
		// runs.
		if (NetworkConstants.isSuccessRequestTest) {
			return;
		} else {
			this.UserLoginRequestSuccess (jd);
		}
	}

	private void UserRegistrationRequestError(HTTPRequest request, HTTPResponse response) {
		this.SetUpConnectError ();
	}

	// Csrf取得
	private void SendGetCsrftokenRequest() {
		// Status 0 is written first, so an interrupted token request leaves the device on the
		// first-access path and CheckMaintenance asks for the token again on the next launch.
		this.SetUserStatus (0);
		CLHttpRequest request = HttpRequestConnector.CsrfTokenRequest (this.SendGetCsrftokenRequestSuccess, this.SendGetCsrftokenRequestError);
		request.send ();
	}

	/// <summary>
	/// The token is saved to PlayerPrefs for later launches and to HttpRequestConnector for this
	/// session; the public key goes to the native keychain. Status 1 then sends later launches
	/// straight to the version check.
	/// </summary>
	private void SendGetCsrftokenRequestSuccess(JsonData jd) {
		var csrftoken = (string)jd["csrftoken"];
		PlayerPrefs.SetString (NetworkConstants.CSRFTOKEN, csrftoken);
		HttpRequestConnector.csrftoken = csrftoken;
		var publicKey = (string)jd["public_key"];
		CLKeychainNative.SetString (NetworkConstants.PUBLIC_KEY, publicKey);
		this.SetUserStatus (1);
		if (NetworkConstants.isSuccessRequestTest) {
			return;
		} else {
			this.SendCheckClientVersionRequest ();
		}
	}

	private void SendGetCsrftokenRequestError(HTTPRequest request, HTTPResponse response) {
		this.SetUpConnectError ();
	}

	// デイリーチャレンジ結果送信
	private void SendDailyChallengeResultRequest(){
		// Daily challenge data arrives through DataManager. A null or empty string means no
		// challenge was played, so setup finishes at once.
		var daillyChallengeModelJson = DataManager.DaillyChallengeModelJson;
		if (string.IsNullOrEmpty (daillyChallengeModelJson)) {
			this.Finished ();
		} else {
			// デイリーミッションで渡されたデイリーチャレンジの情報をデシリアライズ
			DailyChallengeModel daillyChallenge = DailyChallengeModel.Deserialize (daillyChallengeModelJson);
			// デイリーミッション挑戦した楽曲のスコアを送信
			CLHttpRequest request = DailyMissionConnector.SendDailyMissionScoreRequest (daillyChallenge.dailyMissionID,DataManager.DailyChallengeScore ,
				this.SendDailyChallengeResultRequestSuccess, this.SendDailyChallengeResultRequestError);
			request.send ();
		}
	}

	/// <summary>
	/// Success and failure both end in Finished, so a failed score upload does not block setup.
	/// </summary>
	private void SendDailyChallengeResultRequestSuccess(JsonData jd) {
		Debug.Log ("pass here SendDailyChallengeResultRequestSuccess");
		this.Finished ();
	}

	private void SendDailyChallengeResultRequestError(HTTPRequest request, HTTPResponse response) {
		Debug.Log ("pass here SendDailyChallengeResultRequestError");
		this.Finished ();
	}


	//イベントリスト取得
	private void SendEventListRequest(){
		Debug.Log ("pass here SetUp Event Data");
		CLHttpRequest request = HttpRequestConnector.RequestEventList (this.EventListRequestSuccess, this.EventListRequestError);
		request.send ();
	}

	/// <summary>
	/// Event scores are attached only after the event list is parsed, because they are matched
	/// against that list.
	/// </summary>
	private void EventListRequestSuccess(JsonData jd) {
		Debug.Log ("success get event list!!");
		EventMusicModel.ParseData (jd);
		this.SetEventScoreToEventMusic ();
		this.SendDailyChallengeResultRequest ();
	}

	/// <summary>
	/// A failed event list still continues to the daily challenge step.
	/// </summary>
	private void EventListRequestError(HTTPRequest request, HTTPResponse response) {
		this.SendDailyChallengeResultRequest ();
	}

	/// <summary>
	/// Rebuilds each event music's scoreDict from scratch, then files every EventScore under its
	/// event music by difficulty, skipping scores whose event music is not in the list. The
	/// progress bar advances once per event music and once per score, so 3 events and 5 scores give
	/// 8 steps. Dictionary.Add throws if one event music receives two scores with the same
	/// difficulty.
	/// </summary>
	public void SetEventScoreToEventMusic(){
		List<EventMusicModel> eventMusics = new List<EventMusicModel> (EventMusicModel.GetDataList ());
		foreach (EventMusicModel eventModel in eventMusics) {
			eventModel.scoreDict = new Dictionary<string, Score> ();
			ProgressManager.s_instance.NextProgress ();
		}

		List<EventScore> eventScores = new List<EventScore> (EventScore.GetDataList ());
		foreach (EventScore eventScore in eventScores) {
			EventMusicModel eventMusic = EventMusicModel.GetDataWithId (eventScore.eventMusic);
			if (eventMusic != null) {
				eventMusic.scoreDict.Add (eventScore.difficulty, eventScore);
			}
			ProgressManager.s_instance.NextProgress ();
		}
	}

	// ユーザーログイン
	private void SendUserLoginRequest() {
		Debug.Log ("pass here UserLogin");
		CLHttpRequest request = HttpRequestConnector.UserLoginRequest (this.UserLoginRequestSuccess, this.UserLoginRequestError);
		Debug.Log (PlayerPrefs.GetString (NetworkConstants.USERNAME));
		request.send ();
	}

	/// <summary>
	/// Stores the server versions, staff flag, session and clock offset in PlayerPrefs and shared
	/// managers before branching. Restore mode fetches the backup; otherwise local play logs are
	/// uploaded.
	/// </summary>
	private void UserLoginRequestSuccess(JsonData jd) {
		Debug.Log ("success login!!");
		PlayerActivity.instance.isLogin = true;
		// LitJson's explicit double conversion requires these values to be held as doubles, so
		// they must arrive as decimal numbers; they are narrowed to float for PlayerPrefs.
		PlayerPrefs.SetFloat (NetworkConstants.SERVER_MASTERDATA_VERSION, (float)(double)jd ["master_data_version"]);
		PlayerPrefs.SetFloat (NetworkConstants.SERVER_SCORE_MANAGE_VERSION, (float)(double)jd ["score_management_version"]);
		float root_score_version = 0;
		// root_score_version is optional. When it is missing, 0 is stored, which never raises the
		// client version in GetScoreData.
		if (jd.Keys.Contains ("root_score_version")) {
			root_score_version = (float)(double)jd["root_score_version"];
		}
		PlayerPrefs.SetFloat (NetworkConstants.ROOT_SCORE_MANAGE_VERSION, root_score_version);
		// Read here but acted on later, in FinishSendPlayLogRequest, ErrorSaveLocalPlayLog and
		// SendRequestUserData.
		this.is_force_reset = (bool)jd ["force_reset"];
		var isStaff = (bool)jd ["is_staff"];
		PlayerPrefs.SetInt (NetworkConstants.IS_STAFF, DataUtility.ConvertBoolToInt(isStaff));
		PlayerPrefs.SetString ("sessionid", (string)jd ["sessionid"]);
		CLTime.TimeManager.lagSeconds = (int)jd ["difference_time"];
		// The login reward count; the day's first login shows the login bonus dialog at home.
		STUserRewardManager userRewardManager = STModelManager<STUserRewardManager>.instance;
		userRewardManager.rewardLoginCount = STJsonHelper.getInt (jd, "login_reward_count");
		userRewardManager.showLoginRewardDialog = STJsonHelper.getBool (jd, "is_login_reward");

		if (NetworkConstants.isSuccessRequestTest) {
			return;
		} else {
			if (SetUpUserController.isRestoreMode) {
				this.SendRequestBackUpData ();
			} else {
				this.SendRequestSaveLocalPlayLog ();
			}
		}
	}

	private void UserLoginRequestError(HTTPRequest request, HTTPResponse response) {
		this.SetUpConnectError ();
	}

	// メンテナンス確認
	private void MaintenanceRequest(){
		CLHttpRequest request = HttpRequestConnector.CheckMaintenanceRequest (this.MaintenanceRequestSuccess, this.MaintenanceRequestError);
		request.send ();
	}

	private void MaintenanceRequestSuccess(JsonData jd) {
		bool isMaintenance = false;
		isMaintenance = (bool)jd ["is_maintenance"];
		this.CheckMaintenance (isMaintenance);
	}

	/// <summary>
	/// A failed maintenance check is treated as no maintenance, so setup continues.
	/// </summary>
	private void MaintenanceRequestError(HTTPRequest request, HTTPResponse response) {
		Debug.Log ("MaintenanceRequest fail");
		this.CheckMaintenance (false);
	}

	// メンテナンス確認
	private void CheckMaintenance(bool isMaintenance) {
		// During maintenance, the connection error alert is reused with maintenance text, and that
		// alert also runs its offline fallback.
		if (isMaintenance) {
			string maintenanceText = Localization.Get("LOCALAZATION_MAINTENANCE_ALERT_TEXT") + Localization.Get("LOCALAZATION_MAINTENANCE_PLAY_BUTTON_TEXT");
			this.SetUpConnectError (maintenanceText);
		} else {
			// Restores the token saved by a previous launch before any request needs it; the value
			// is empty when none was saved.
			HttpRequestConnector.csrftoken = PlayerPrefs.GetString (NetworkConstants.CSRFTOKEN, string.Empty);
			// When CREATION_STATUS was never written, it reads as IS_FIRST_ACCESS (0), so a fresh
			// install asks for a CSRF token first.
			if (PlayerPrefs.GetInt (NetworkConstants.CREATION_STATUS, (int)UserCreationStatus.IS_FIRST_ACCESS) == (int)UserCreationStatus.IS_FIRST_ACCESS) {
				this.SendGetCsrftokenRequest ();
			} else {
				this.SendCheckClientVersionRequest();
			}
		}
	}

	// マスターデータ送信
	private void SendRequestMasterData() {
		// Adds any missing tables and columns before either branch loads the database.
		this.SetUpAddDatabaseTable();
		 
		// masterdataが最新なら
		float masterVersion = PlayerPrefs.GetFloat (NetworkConstants.SERVER_MASTERDATA_VERSION, 0);
		float clientVersion = PlayerPrefs.GetFloat (NetworkConstants.CLIENT_MASTERDATA_VERSION, 0);
		Debug.Log ("client_ver < master_ver"+ clientVersion + " < " + masterVersion);
		// Master data is downloaded only when the server version is newer. For example, client 1.5
		// and server 1.5 load locally, while server 1.6 downloads. Both versions default to 0.
		if (clientVersion >= masterVersion) {
			string keyname = @"belmelix.com.unity_encryption.AndroidKeyStoreManager";
			// Reads the key from the Android keystore through a JNI wrapper that the using block
			// disposes, and keeps it in NetworkConstants for later database access.
			using (AndroidJavaObject keystore_obj = new AndroidJavaObject(keyname, new object[]{}))
			{
				NetworkConstants._encAssignKey = keystore_obj.Call<string>("ClGetString", NetworkConstants.USER_ASSIGNED_KEY);
			}
			string masterDataJson = NetworkDataParser.LoadMasterDataJson ();
			// Parsing is skipped when no local master JSON exists.
			if (masterDataJson != null) {
				NetworkDataParser.ParseMasterData (JsonMapper.ToObject (masterDataJson));
			}
			// ローカルデータのDB登録処理
			this.m_isFinishThread = false;
			// Loads all tables on a worker thread; InstantiateObjects polls m_isFinishThread and
			// then continues with GetScoreData on the main thread.
			this.m_thread = new Thread (() => {	
				DatabaseManager.GetInstance ().SetAllData ();
				this.m_isFinishThread = true;
				this.m_thread = null;
			});
			this.m_thread.Start();

			InstantiateObjects();
		} else {
			Debug.Log ("pass here SendRequestMasterData");
			STMasterDataDownloader downloader = new STMasterDataDownloader ();
			// A download failure reaches GetMasterDataError with a null request and response,
			// which that method does not read.
			downloader.Download (() => this.GetMasterData (downloader.downloadedMasterData), () => this.GetMasterDataError (null, null));
		}
	}
		
	/// <summary>
	/// Records the server version as the client version before the worker finishes or the server is
	/// told, so a later launch treats this master data as current.
	/// </summary>
	private void GetMasterData(JsonData jd) {
		Debug.Log ("pass here GetMasterData");
		PlayerPrefs.SetInt (NetworkConstants.CREDIT_SHOW_FLAG, DataUtility.ConvertBoolToInt((bool)jd["credit_show_flag"]) );
		this.new_client_ver =  PlayerPrefs.GetFloat(NetworkConstants.SERVER_MASTERDATA_VERSION,0);
		PlayerPrefs.SetFloat(NetworkConstants.CLIENT_MASTERDATA_VERSION,new_client_ver);
		NetworkDataParser.ParseMasterData (jd);
		this.m_isFinishThread = false;
		// Serialized to a string on the main thread, so the worker gets its own copy instead of
		// the JsonData tree.
		string data = JsonMapper.ToJson(jd);
		this.m_thread = new Thread(() => {
			NetworkDataParser.ParseStaticData (data);
			DatabaseManager.GetInstance().SetAllData ();
			this.m_isFinishThread = true;
			this.m_thread = null;
			Debug.Log ("here");
		});
		this.m_thread.Start();

		this.InstantiateGetMasterDataInternal ();
	}

	public void InstantiateGetMasterDataInternal() {
		StartCoroutine(this.GetMasterDataInternal());
	}

	/// <summary>
	/// Waits for the parse-and-load worker, then acknowledges the download with the version stored
	/// in new_client_ver.
	/// </summary>
	private IEnumerator GetMasterDataInternal() {
		while (true) {
			if (this.m_isFinishThread) {
				this.SendRequestGetMasterDataSuccess (this.new_client_ver);
				yield break;
			}
			yield return this.wait;
		}
	}

	/// <summary>
	/// Lets the user continue offline. After confirming, bundled static data is parsed and loaded
	/// synchronously, and the flow goes straight to user data without the score file check.
	/// </summary>
	private void GetMasterDataError(HTTPRequest request, HTTPResponse response) {
		this.lodingPanel.SetActive (false);
		string text = Localization.Get ("LOCALAZATION_CONNECTION_ERROR") + Localization.Get("LOCALAZATION_MAINTENANCE_PLAY_BUTTON_TEXT");
		AlertController.CreateConsentAlert (text, () => {
			Debug.Log ("Fail Get Local Data ! And Get Local Master Data");
			NetworkDataParser.ParseStaticLocalData ();
			this.GetLocalMasterDataSuccess ();
		}, true);
	}

	private void GetLocalMasterDataSuccess() {
		DatabaseManager.GetInstance().SetAllData ();
		this.SendRequestUserData ();
	}

	/// <summary>
	/// Both success and error of this acknowledgement reload the database on a worker and continue
	/// to score data.
	/// </summary>
	private void SendRequestGetMasterDataSuccess(float new_client_ver) {
		Debug.Log ("pass here SendRequestGetMasterDataSuccess");
		CLHttpRequest request = HttpRequestConnector.RequestMasterDataSuccess (new_client_ver, this.GetMasterDataSuccess, this.ErrorGetMasterData);
		request.send ();
	}

	private void GetMasterDataSuccess(JsonData jd) {
		Debug.Log ("pass here GetMasterDataSuccess");
		this.m_isFinishThread = false;
		this.m_thread = new Thread(() => {
			DatabaseManager.GetInstance().SetAllData ();
			this.m_isFinishThread = true;
			this.m_thread = null;
		});
		this.m_thread.Start();

		this.InstantiateObjects ();
	}

	/// <summary>
	/// A failed acknowledgement is not retried; setup continues exactly as on success.
	/// </summary>
	private void ErrorGetMasterData(HTTPRequest request, HTTPResponse response) {
		Debug.Log ("pass here GetMasterDataError");

		this.m_isFinishThread = false;
		this.m_thread = new Thread(() => {
			DatabaseManager.GetInstance().SetAllData ();
			this.m_isFinishThread = true;
			this.m_thread = null;
		});
		this.m_thread.Start();
		this.InstantiateObjects ();
	}

	public void InstantiateObjects() {
		StartCoroutine(this.InstantiateObjectsInternal());
	}

	/// <summary>
	/// Polls every 0.01 s until the worker sets m_isFinishThread, then runs GetScoreData once.
	/// </summary>
	private IEnumerator InstantiateObjectsInternal() {
		while (true) {
			if (this.m_isFinishThread) {
				this.GetScoreData ();
				yield break;
			}
			yield return this.wait;
		}
	}
	/// <summary>
	/// Compares the server master data JSON with the local copy key by key, skipping raw_data and
	/// hash_value, and logs each difference. It returns false on any difference. A top-level key
	/// missing locally stops the whole check; a shorter local array stops only that array. Scalars
	/// and array-element fields are compared by their ToString text.
	/// </summary>
	bool CheckMasterDataDiff(JsonData serverData) {
		bool flag = true;
		var localData = JsonMapper.ToObject (NetworkDataParser.GetLocalJsonData ());
		foreach (string key in serverData.Keys) {
			if (key == "raw_data" || key == "hash_value") {
			} else {
				if (!localData.Keys.Contains (key)) {
					Debug.Log ("<color=red>ローカルデータに不足事項があります。</color>" + "サーバーデータ: " + key + ", " + "ローカルデータ: なし");
					flag = false;
					break;
				}
				JsonData server_jd = serverData [key];
				JsonData client_jd = localData [key];
				if (server_jd.IsArray == false) {
					if (server_jd.ToString () != client_jd.ToString ()) {
						Debug.Log ("<color=red>" + key + ": " + "サーバーデータ"
						+ "(" + key + ": " + server_jd + ")"
						+ "とローカルデータ" + "(" + key + ": " + client_jd + ")"
						+ "が違います。</color>");
						flag = false;
					}
				} else {
					// Arrays are compared element by element by index; extra local elements are
					// not checked.
					for (int i = 0; i < server_jd.Count; i++) {
						if (i >= client_jd.Count) {
							Debug.Log ("<color=red>" + key + ": " + "ローカルデータに不足事項があります。</color>"
							+ "サーバーデータ: " + server_jd.Count + ", " + "ローカルデータ: " + client_jd.Count);
							flag = false;
							break;
						}
						JsonData server_jd_inside = server_jd [i];
						JsonData client_jd_inside = client_jd [i];
						foreach (string key_inside in server_jd_inside.Keys) {
							if (!client_jd [i].Keys.Contains (key_inside)) {
								Debug.Log ("<color=red>" + key + ": サーバーデータとローカルデータが違います。</color>" + "\n"
								+ server_jd_inside.ToJson () + "\n"
								+ client_jd_inside.ToJson ());
								flag = false;
							} else {
								if (server_jd_inside [key_inside].ToString () != client_jd_inside [key_inside].ToString ()) {
									Debug.Log ("<color=red>" + key + ": " + "サーバーデータ"
									+ "(" + key_inside + ": " + server_jd_inside [key_inside] + ")"
									+ "とローカルデータ" + "(" + key_inside + ": " + client_jd_inside [key_inside] + ")"
									+ "が違います。</color>"
									+ "\n" + "server : " + server_jd_inside.ToJson () + "\n"
									+ "local : " + client_jd_inside.ToJson ());
									flag = false;
								}
							}
						}
					}
				}
			}
		}
		return flag;
	}
	// ローカルのプレイログ送信
	private void SendRequestSaveLocalPlayLog() {
		Debug.Log ("pass here SendRequestSaveLocalPlayLog");
		// With no stored logs, nothing is sent and the flow moves on directly.
		if (UserPlayLogModel.GetDataList ().Count == 0) {
			this.FinishSendPlayLogRequest ();
		} else {
			CLHttpRequest request = HttpRequestConnector.SavePlayLog("start", UserPlayLogModel.GetLocalJsonData(), this.CompletedSaveLocalPlayLog,this.ErrorSaveLocalPlayLog);
			request.send ();
		}
	}

	/// <summary>
	/// Local logs are removed only after the server accepts them.
	/// </summary>
	private void CompletedSaveLocalPlayLog(JsonData jd) {
		UserPlayLogModel.RemoveAll ();
		this.FinishSendPlayLogRequest ();
	}

	/// <summary>
	/// On force reset, both client version keys are deleted, so they read as 0 and master data and
	/// score files are downloaded again. For example, a server master version of 2.0 against the
	/// deleted client version gives 0 &lt; 2.0.
	/// </summary>
	private void FinishSendPlayLogRequest() {
		if (this.is_force_reset) {
			PlayerPrefs.DeleteKey (NetworkConstants.CLIENT_MASTERDATA_VERSION);
			PlayerPrefs.DeleteKey (NetworkConstants.CLIENT_SCORE_MANAGE_VERSION);
			DatabaseManager.GetInstance ().DeleteDB ();
			DatabaseManager.GetInstance ();
		}
		this.SendRequestMasterData ();
	}

	/// <summary>
	/// When a reset is required, an upload failure aborts setup and returns to the start scene;
	/// otherwise the logs stay stored and setup continues.
	/// </summary>
	private void ErrorSaveLocalPlayLog(HTTPRequest request, HTTPResponse response) {
		if (this.is_force_reset) {
			AlertController.CreateConsentAlert (Localization.Get ("LOCALAZATION_CONNECTION_ERROR"), () => {
				FadeSceneManager.s_instance.LoadScene (SceneNameConstants.START_SCENE, 0.5f, 5f);
			}, true);
		} else {
			this.SendRequestMasterData ();
		}
	}

	// スコアデータ送信
	private void GetScoreData() {
		Debug.Log ("pass here GetScoreData");
		// The root version acts as a floor. Client 1.0, root 2.0 and server 2.0 give 2.0 < 2.0,
		// which is false, so nothing is downloaded; a server version of 3.0 would trigger a
		// download.
		float clientVersion = PlayerPrefs.GetFloat (NetworkConstants.CLIENT_SCORE_MANAGE_VERSION, 0f);
		float serverVersion = PlayerPrefs.GetFloat (NetworkConstants.SERVER_SCORE_MANAGE_VERSION);
		float rootVersion = PlayerPrefs.GetFloat (NetworkConstants.ROOT_SCORE_MANAGE_VERSION);
		if (rootVersion > clientVersion) {
			clientVersion = rootVersion;
		}
		Debug.Log ("clientVersion < serverVersion : " + clientVersion + " < " + serverVersion);
		if (clientVersion < serverVersion) {
			// DownloadScoreModelController must sit on this same GameObject, or GetComponent
			// returns null.
			base.gameObject.GetComponent<DownloadScoreModelController> ().RequestScoreFiles (serverVersion);
		} else {
			this.SendRequestUserData ();
		}
	}

	// ゲッター
	public static SetUpUserController GetInstance() {
		return _instance;
	}

	/// <summary>
	/// Only the first controller registers as the instance. DataManager.GetInstance is called so
	/// its singleton exists before setup starts.
	/// </summary>
	void Awake(){
		if (_instance == null) {
			_instance = this;
		}
		DataManager.GetInstance();
	}

	void OnDestroy() {
		_instance = null;
	}

	/// <summary>
	/// In the old NetworkConnectionScene no ST connection manager calls StartSetup, so setup starts itself.
	/// </summary>
	void Start() {
		if (FindObjectOfType<STNetworkConnectionSceneManager> () == null) {
			this.StartSetup ();
		}
	}

	/// <summary>
	/// Entry point of the chain; the maintenance check runs first.
	/// </summary>
	public void StartSetup() {
		this.MaintenanceRequest();
	}

	/// <summary>
	/// Uses the IS_FIRST_ACCESS preference, which only registration sets to 1; the default 0 means
	/// the device is not yet registered.
	/// </summary>
	private void CreateOrLoginUser() {
		//初回アクセスかチェック
		if (PlayerPrefs.GetInt (NetworkConstants.IS_FIRST_ACCESS, (int)UserCreationStatus.IS_FIRST_ACCESS) == (int)UserCreationStatus.IS_FIRST_ACCESS) {
			Debug.Log ("createuser");
			this.SendUserRegistrationRequest ();
		} else {
			Debug.Log ("Login");
			this.SendUserLoginRequest ();
		}
	}

	/// <summary>
	/// Final step: refreshes dynamic user data, parses it only on success, and moves on either way.
	/// </summary>
	public void Finished(){
		Debug.Log ("Finished");
		CLHttpRequest request = HttpRequestCreator.RequestDynamicUserData ((jd) => {
			NetworkDataParser.ParseDynamicUserData (jd);
			this.FinishedWithUserData ();
		}, (req, res) => this.FinishedWithUserData ());
		request.send ();
	}

	/// <summary>
	/// Waits 5 seconds before leaving. The billing alert is shown only when IAPManager exists and
	/// UnityAdsManager.IsPayedAdsHide returns false; in that case the wait starts after the alert
	/// closes, and playedAds is reset.
	/// </summary>
	private void FinishedWithUserData(){
		float delay = 5f;

		if (IAPManager.s_instance == null) {
			Debug.Log ("IAPManager.s_instanceがnullです");
			StartCoroutine (this.FinishedDelay (delay));
		} else if (UnityAdsManager.IsPayedAdsHide ()) {
			StartCoroutine (this.FinishedDelay (delay));
		} else {
			IAPManager.s_instance.CreateBillingInductionAlert (() => {
				StartCoroutine (this.FinishedDelay (delay));
			});
			UnityAdsManager.playedAds = false;
		}
	}

	/// <summary>
	/// Without the ST scene manager, the list scene is loaded directly; otherwise that manager is
	/// told that setup finished.
	/// </summary>
	private IEnumerator FinishedDelay(float delay) {
		yield return new WaitForSeconds(delay);
		if (FindObjectOfType<STNetworkConnectionSceneManager> () == null) {
			FadeSceneManager.s_instance.LoadScene(SceneNameConstants.LIST_SCENE,0.5f);
		} else {
			SingletonMonoBehaviour<STNetworkConnectionSceneManager>.Instance.OnSetupUserFinished();
		}
	}

	/// <summary>
	/// Persists one of the UserCreationStatus values 0, 1 or 2 under CREATION_STATUS.
	/// </summary>
	private void SetUserStatus(int status) {
		Debug.Log ("user cration status : " + status);
		PlayerPrefs.SetInt (NetworkConstants.CREATION_STATUS, status);
	}

	/// <summary>
	/// Offline first-run setup from bundled data, used only when user data has never been
	/// downloaded. A device whose creation status is not 2 first gets the local database key in the
	/// keychain. Default user data is then filled in through GetUserNullDatas.
	/// </summary>
	private void LocalDownLoad() {
		//ローカルDataベースのダウンロード
		if (PlayerPrefs.GetInt (NetworkConstants.IS_FIRST_DOWNLOAD, 0) == 0) {
			if (PlayerPrefs.GetInt (NetworkConstants.CREATION_STATUS, 0) != 2) {
				CLKeychainNative.SetString (NetworkConstants.USER_ASSIGNED_KEY, DataBaseConstants.LOCALDBKEY);
			}
			this.SetUpAddDatabaseTable ();
			NetworkDataParser.ParseStaticLocalData ();
			DatabaseManager.GetInstance ().SetAllData ();
			this.GetUserNullDatas ();
		}
	}

	/// <summary>
	/// Shared failure handler that shows the alert and, on confirm, falls back to offline play. A
	/// device without downloaded user data builds a local database; otherwise the existing database
	/// is loaded and the list scene opens.
	/// </summary>
	public void SetUpConnectError(string text = "") {
		if (string.IsNullOrEmpty (text)) {
			text = Localization.Get ("LOCALAZATION_CONNECTION_ERROR") + Localization.Get("LOCALAZATION_MAINTENANCE_PLAY_BUTTON_TEXT");
		}
		AlertController.CreateConsentAlert ( text ,() => {

			if(PlayerPrefs.GetInt(NetworkConstants.IS_FIRST_DOWNLOAD,0) != 1){
				LocalDownLoad ();
			}else{
				this.SetUpAddDatabaseTable ();
				DatabaseManager.GetInstance ().SetAllData ();
				UserScore.RewriteAllUserScoreId();
				UserScore.GetDataList (true);
				FadeSceneManager.s_instance.LoadScene (SceneNameConstants.LIST_SCENE, 0.5f, 5f);
			}
		},true);
	}

	/// <summary>
	/// Each change is applied only when it is absent, so calling this on every setup does not
	/// repeat schema changes.
	/// </summary>
	public void SetUpAddDatabaseTable(){
		 //新規ロジックによって生じた、新しく保存すべき変数を、DBのテーブルへ保存する。
		DatabaseManager.GetInstance ().CreateEventScoreTableIfNotExist ();

		//display_bpm(float)を、musicテーブルに追加
		if (!DatabaseManager.GetInstance ().IsExistCloumn (Music.TABLE_NAME, "display_bpm")) {
			DatabaseManager.GetInstance ().SetColumn<float> (Music.TABLE_NAME, "display_bpm", 0);
		}
			
		//is_payed_ads_hide(bool)を、user_modelテーブルに追加
		if (!DatabaseManager.GetInstance ().IsExistCloumn (UserModel.TABLE_NAME, "is_payed_ads_hide")) {
			DatabaseManager.GetInstance ().SetColumn<bool> (UserModel.TABLE_NAME, "is_payed_ads_hide", DataUtility.ConvertBoolToInt(false));
		}
	}

	/// <summary>
	/// User data is fetched from the server on force reset, in restore mode, or before the first
	/// download has completed; otherwise the local scores are uploaded.
	/// </summary>
	public void SendRequestUserData() {
		Debug.Log ("pass here SendRequestUserData");
		Debug.Log ( this.is_force_reset + " || " + SetUpUserController.isRestoreMode + " || " + !DataUtility.ConvertIntToBool (PlayerPrefs.GetInt (NetworkConstants.IS_FIRST_DOWNLOAD, 0)));
		// ユーザーデータダウンロード完了フラグが無い または isRestoreMode でユーザーデータ取得
		if (this.is_force_reset || SetUpUserController.isRestoreMode || !DataUtility.ConvertIntToBool (PlayerPrefs.GetInt (NetworkConstants.IS_FIRST_DOWNLOAD, 0))) {
			CLHttpRequest request = HttpRequestConnector.RequestUserData (this.GetUserData, this.GetUserDataError);
			request.send ();
		} else {
			this.SendLocalUserData ();
		}
	}

	/// <summary>
	/// IS_FIRST_DOWNLOAD is set only after parsing, so later launches skip the server fetch and
	/// upload local scores instead.
	/// </summary>
	private void GetUserData(JsonData jd) {
		Debug.Log ("pass here GetUserData");
		// リストア前OS判定
		if (SetUpUserController.isRestoreMode) {
			// When an account moves from iOS to Android, this logs a restore of the listed
			// purchase through IAPManager, which must exist at this point.
			if ( DataUtility.GetDeviceOS ().Contains ("Android") && this.oldUserDeviceOs.Contains ("iOS")) {
				IAPManager.s_instance.SendCreateRestorePurchaseLogSuccess ("com.belmelix.stellightmusicgame.adshide");
			}
		}

		NetworkDataParser.ParseUserData (JsonMapper.ToJson(jd));
		PlayerPrefs.SetInt (NetworkConstants.IS_FIRST_DOWNLOAD, 1);
		this.SendRequestGetUserDataSuccess ();
	}

	/// <summary>
	/// Without server user data, the defaults are loaded instead.
	/// </summary>
	private void GetUserDataError(HTTPRequest request, HTTPResponse response) {
		this.GetUserNullDatas ();
	}

	private void SendRequestGetUserDataSuccess() {
		Debug.Log ("pass here SendRequestGetUserDataSuccess");
		CLHttpRequest request = HttpRequestConnector.RequestUserDataSuccess (this.GetUserDataSuccess,this.ErrorGetUserData);
		request.send ();
	}

	/// <summary>
	/// The acknowledgement only chooses between finishing the restore and uploading local scores.
	/// </summary>
	private void GetUserDataSuccess(JsonData jd) {
		Debug.Log ("pass here GetUserDataSuccess");
		if (SetUpUserController.isRestoreMode) {
			this.SendRequestFinshedRestoreData ();
		} else {
			this.SendLocalUserData ();
		}
	}

	/// <summary>
	/// On failure outside restore mode, setup finishes directly and skips the local score upload,
	/// event list and daily challenge.
	/// </summary>
	private void ErrorGetUserData(HTTPRequest request, HTTPResponse response) {
		Debug.Log ("pass here GetUserDataError");
		if (SetUpUserController.isRestoreMode) {
			this.SendRequestFinshedRestoreData ();
		} else {
			this.Finished ();
		}
	}

	/// <summary>
	/// Loads empty user and score data. In restore mode this ends the restore with an alert and a
	/// return to the start scene; otherwise setup finishes.
	/// </summary>
	public void GetUserNullDatas() {
		Debug.Log ("pass here GetUserNullDatas");
		NetworkDataParser.ParseUserNullData ();
		NetworkDataParser.ParseUserScoreNullData ();
		UserScore.RewriteAllUserScoreId();
		UserScore.GetDataList (true);
		if (SetUpUserController.isRestoreMode) {
			this.lodingPanel.SetActive (false);
			AlertController.CreateConsentAlert (Localization.Get ("LOCALAZATION_CONNECTION_ERROR_ATTENTION"), () => {
				FadeSceneManager.s_instance.LoadScene (SceneNameConstants.START_SCENE, 0.5f);
			}, true);
		} else {
			this.Finished ();
		}
	}

	private void SendLocalUserData() {
		// Scores are collected in this difficulty order for every music whose scoreDict holds that
		// difficulty; musics with no scoreDict are skipped.
		string[] diffArray = {"E","N","H","SP"};
		JSONObject scores_JsonArray = new JSONObject (JSONObject.Type.ARRAY);
		foreach (Music music in Music.GetDataList()) {
			if (music.scoreDict == null) {
				continue;
			}
			for (int i = 0; i < diffArray.Length; i++) {
				string difficulty = diffArray [i];
				if (!music.scoreDict.ContainsKey (difficulty)) {
					continue;
				}
				// The user score is looked up by the id of the music's score data for that
				// difficulty, and that user score must exist.
				UserScore userScore = UserScore.GetDataWithScoreId (music.GetScoreData (difficulty).id);
				JSONObject score_JsonObject = new JSONObject ();
				score_JsonObject.AddField ("score", userScore.score);
				score_JsonObject.AddField ("high_score", userScore.hiScore);
				// Booleans are sent as integers through ConvertBoolToInt.
				score_JsonObject.AddField ("is_full_combo", DataUtility.ConvertBoolToInt (userScore.isFullCombo));
				score_JsonObject.AddField ("is_allperfect", DataUtility.ConvertBoolToInt (userScore.isAllPerfect));
				score_JsonObject.AddField ("rank", userScore.hiRank);
				scores_JsonArray.Add (score_JsonObject);
			}
		}
		Debug.Log (scores_JsonArray.ToString ());
		CLHttpRequest request = HttpRequestConnector.SendLocalUserScoreRequest (scores_JsonArray,this.CompleteSendLocalUserData,this.ErrorSendLocalUserData);
		request.send ();
	}

	/// <summary>
	/// Score ids are rewritten and the cached list reloaded whether or not the upload succeeded;
	/// the event list is requested next.
	/// </summary>
	private void CompleteSendLocalUserData(JsonData jd) {
		UserScore.RewriteAllUserScoreId();
		UserScore.GetDataList (true);
		this.SendEventListRequest ();
	}

	private void ErrorSendLocalUserData(HTTPRequest request, HTTPResponse response) {
		UserScore.RewriteAllUserScoreId();
		UserScore.GetDataList (true);
		this.SendEventListRequest ();
	}

	/// <summary>
	/// Values written to CREATION_STATUS: 0 before the CSRF request, 1 after the token arrives, 2
	/// after registration. CheckMaintenance compares against 0, and CreateOrLoginUser compares
	/// IS_FIRST_ACCESS against the same 0.
	/// </summary>
	enum UserCreationStatus
	{
		IS_FIRST_ACCESS = 0,
		IS_REQUEST_CSRFTOKEN = 1,
		IS_USER_RASISTRATION = 2
	}
}
