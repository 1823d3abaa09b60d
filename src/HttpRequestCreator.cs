/*
 * Builds the requests the game client sends to its server, one static factory method per endpoint,
 * and returns each one configured but not yet sent. Most methods create a CLHttpRequest through
 * its POST or GET helper, passing an empty first callback plus the caller's completion and error
 * delegates, and then attach a JSONObject body with setPostData. Registration, login,
 * client-version, backup-restore and restore-callback requests use setPostDataBeforeLogin instead,
 * and most of them encrypt each field separately with the public key that STUserHelper returns. A
 * few methods build raw BestHTTP HTTPRequest objects and stamp them with BeforeSend, which reads
 * the shared static csrftoken, so that field must be assigned before those requests are built.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using LitJson;
using Tapjoy;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.Cookies;

/// <summary>
/// Holds no instance state: every member is static, and csrftoken is the only shared field, read by
/// the two BeforeSend helpers.
/// </summary>
public class HttpRequestCreator
{
	/// <summary>
	/// Nothing in this class assigns it, so whoever handles the token response must set it before
	/// RequestPublicKey or RequestSetAssignKey is built. Otherwise the cookie and the header carry
	/// whatever the field held at that moment.
	/// </summary>
	public static string csrftoken;

	#region temp method

	/// <summary>
	/// Sends the token twice, once as a csrftoken cookie and once as the X-CSRFToken header, adds
	/// the host name as Referer, and caps the request at 20 seconds. It only changes the request
	/// object, so it has to run before the request is sent.
	/// </summary>
	public static void BeforeSend(HTTPRequest request)
	{
		request.Cookies.Add(new Cookie("csrftoken", csrftoken));
		request.AddHeader("X-CSRFToken", csrftoken);
		request.AddHeader("Referer", NetworkConstants.HOST_NAME);
		// When the 20 seconds run out, BestHTTP ends the request in the TimedOut state, and
		// CheckRequestError reports that state as an error.
		request.Timeout = TimeSpan.FromSeconds (20);
	}
	/// <summary>
	/// Does exactly the same four steps as BeforeSend, so a change made to one of them does not
	/// carry over to the other.
	/// </summary>
	public static void BeforeSendLogined(HTTPRequest request)
	{
		request.Cookies.Add(new Cookie("csrftoken", csrftoken));
		request.AddHeader("X-CSRFToken", csrftoken);
		request.AddHeader("Referer", NetworkConstants.HOST_NAME);
		request.Timeout = TimeSpan.FromSeconds (20);
	}
	/// <summary>
	/// Replaces double quotes with single quotes first, then hashes that replaced string and posts
	/// it as raw_data, so hash_value always matches the raw_data actually sent. For example,
	/// {"a":1} becomes {'a':1}, and hash_value is Hash.HashingBySHA256 of {'a':1}.
	/// </summary>
	public static void AddHashToRequest(string rawData, HTTPRequest request)
	{
		rawData    = rawData.Replace("\"", "'");
		string hashValue = Hash.HashingBySHA256(rawData);
		request.AddField("hash_value", hashValue);
		request.AddField("raw_data", rawData);
	}
	/// <summary>
	/// Applies the same quote replacement and SHA-256 hash as AddHashToRequest, but writes both
	/// fields into the given JSONObject. It returns the serialized object, which includes any
	/// fields the object already held.
	/// </summary>
	public static string AddHashToJson (string rawData, JSONObject json)
	{
		rawData = rawData.Replace ("\"", "'");
		string hashValue = Hash.HashingBySHA256 (rawData);
		json.AddField ("hash_value", hashValue);
		json.AddField ("raw_data", rawData);
		return json.ToString ();
	}

	/// <summary>
	/// Returns true for failure. Error and TimedOut fail at once. Any other state counts as success
	/// only when a response exists and its status code is exactly 200, so a 201, 204 or 404
	/// response is reported as an error, just like a missing response.
	/// </summary>
	public static bool CheckRequestError(HTTPRequest request)
	{
		switch (request.State) {
		case HTTPRequestStates.Error:
			return true;
		case HTTPRequestStates.TimedOut:
			return true;
		default: 
			// The null check runs first, so a state that left no Response returns true instead of
			// throwing when StatusCode is read.
			if (request.Response != null && request.Response.StatusCode == 200)
			{
				return false;
			}
				else
			{
				return true;
			}
		}
	}
	#endregion

	/// <summary>
	/// Uses the constructor's default method and does not call BeforeSend, so no token cookie,
	/// header, Referer or 20-second timeout is attached. The result arrives through the BestHTTP
	/// delegate, not through CLHttpRequest parsing.
	/// </summary>
	public static HTTPRequest CsrfTokenRequest(OnRequestFinishedDelegate completes)
	{
		HTTPRequest request = new HTTPRequest(new Uri(NetworkConstants.FIRST_ACCESS), completes);
		return request;
	}
	/// <summary>
	/// Encrypts the username with the stored public key and sends it through the pre-login body
	/// path that registration, login and restore also use.
	/// </summary>
	public static CLHttpRequest CallbackRestorateBackupDataRequest(string username, string cloud_phrase, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.CALLBACK_DATA_RESTORE, (jd)=>{}, complete, error, false);
		var json = new JSONObject();
	
		string publicKey = STUserHelper.GetPublicKey();
		string encryptUserName = Encryption.EncriptKey(username,publicKey);
		json.AddField("username",encryptUserName);
		request.setPostDataBeforeLogin(json);
		return request;
	}
	/// <summary>
	/// Adds the username as a plain form field, straight on the underlying BestHTTP request through
	/// getRequest. It has no JSON body and no encryption, unlike the restore builders.
	/// </summary>
	public static CLHttpRequest CheckBackupDataRequest(string username, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.CHECK_BACKUP_DATA, (jd)=>{}, complete, error, false);
		request.getRequest().AddField("username", username);
		return request;
	}
	/// <summary>
	/// Returns null when deviceToken is null, so callers must check the result before sending it.
	/// An empty string is not rejected and is posted as it is.
	/// </summary>
	public static CLHttpRequest ResisitDeviceTokenRequest(string deviceToken, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		Debug.Log(deviceToken);
		if(deviceToken != null)
		{
			var request = CLHttpRequest.POST(NetworkConstants.GET_DEVICE_TOKEN, (jd)=>{}, complete, error, false);
			var json = new JSONObject();
			json.AddField("device_token", deviceToken);
			request.setPostData(json);
			return request;
		}
		else
		{
			Debug.Log("is not get device token");
			return null;
		}
	}
	/// <summary>
	/// Posts new_nickname exactly as given; this method does no trimming or length check.
	/// </summary>
	public static CLHttpRequest CreateChangeNicknameRequest(string nickname, ParseMethodDelegate complate, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.CHANGE_NICKNAME, (jd)=>{}, complate, error, false);

		var json = new JSONObject();
		json.AddField("new_nickname", nickname);
		request.setPostData(json);

		return request;
	}

	/// <summary>
	/// complete and error default to null, so the request can be built with no handlers at all. The
	/// stored password is read when the request is built, so a password changed afterwards is not
	/// reflected in this request.
	/// </summary>
	public static CLHttpRequest CreateBackupRequest(string cloud_phrase, ParseMethodDelegate complete = null, CustomErrorHandlerDelegate error = null)
	{
		var request = CLHttpRequest.POST(NetworkConstants.CREATION_BACKUP_DATA, (jd)=>{}, complete, error, false);
		JSONObject json = new JSONObject();
		json.AddField ("cloud_phrase", cloud_phrase);
		json.AddField ("password", STUserHelper.GetPassword());
		request.setPostData(json);
		return request;
	}

	/// <summary>
	/// Turns every plus sign into a space before adding the field as UTF-8, so "a+b" arrives as "a
	/// b". A literal plus cannot be sent through this helper.
	/// </summary>
	public static void addPostData(string name, string value, HTTPRequest request)
	{
		value = value.Replace("+", " ");
		request.AddField(name, value, Encoding.UTF8);
	}

	/// <summary>
	/// Posts the current language type from LocalizationUtility as language_type, with no other
	/// body fields.
	/// </summary>
	public static CLHttpRequest InformationRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.NEWS, (JSONData)=>{}, complete, null, false);
		string languageType = LocalizationUtility.GetLannguageType();
		JSONObject json = new JSONObject();
		json.AddField("language_type", languageType);
		request.setPostData(json);
		return request;
	}
	/// <summary>
	/// お問い合わせリクエスト 
	/// </summary>
	/// <returns>The request.</returns>
	/// <param name="mail">Mail.</param>
	/// <param name="subject">Subject.</param>
	/// <param name="message">Message.</param>
	/// <param name="complete">Complete.</param>
	/// <param name="error">Error.</param>
	public static CLHttpRequest ContactRequest(string mail, string subject, string message, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// mail, subject and message are posted unencrypted through setPostData. app_version always
		// takes the Android client version constant, whatever platform the client runs on.
		var request = CLHttpRequest.POST(NetworkConstants.CONTACT, (jd)=>{}, complete, error, false);
		JSONObject json = new JSONObject ();
		json.AddField ("mail"       , mail);
 		json.AddField ("subject"    , subject);
		json.AddField ("message"    , message);
		json.AddField ("app_version", NetworkConstants.ANDROID_CLIENT_VERSION);
		request.setPostData (json);
		return request;
	}

	/// <summary>
	/// A raw BestHTTP POST stamped by BeforeSend, so csrftoken must already hold the token. The
	/// caller adds any body fields and handles the response in the BestHTTP delegate.
	/// </summary>
	public static HTTPRequest RequestPublicKey(OnRequestFinishedDelegate complete)
	{
 		HTTPRequest request = new HTTPRequest(new Uri(NetworkConstants.REQUEST_PUBLIC_KEY), HTTPMethods.Post, complete);
		BeforeSend(request);
		return request;
	}
	/// <summary>
	/// Same shape as RequestPublicKey, but aimed at the assign-key URL. Any body fields are left
	/// for the caller to add before sending.
	/// </summary>
	public static HTTPRequest RequestSetAssignKey(OnRequestFinishedDelegate complete)
	{
		HTTPRequest request = new HTTPRequest(new Uri(NetworkConstants.SET_ASSIGN_KEY), HTTPMethods.Post, complete);
		BeforeSend(request);
		return request;
	}

	/// <summary>
	/// Posts the caller's JSONObject unchanged to the user-data URL. Unlike
	/// SendLocalUserScoreRequest, it adds no total_score, so the caller must include every field
	/// the server needs.
	/// </summary>
	public static CLHttpRequest SendLocalUserScoreRequestWithJson(JSONObject json, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.UPDATE_USER_DATA, (jd)=>{}, complete, error, false);
		request.setPostData(json);
		return request;
	}
	public static CLHttpRequest SendLocalUserScoreRequest(JSONObject userscore_list, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.UPDATE_USER_DATA, (jd)=>{}, complete, error, false);

		var json = new JSONObject ();
		json.AddField ("userscore_list", userscore_list);
		// The total comes from the score manager singleton when the request is built and is sent
		// as a string, so scores recorded after building are not included.
		json.AddField ("total_score", STModelManager<STUserScoreManager>.instance.GetTotalScore().ToString());
		request.setPostData(json);

		return request;
	}

	/// <summary>
	/// A GET with no body. The maintenance flag comes back through the complete delegate.
	/// </summary>
	public static CLHttpRequest CheckMaintenanceRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.GET(NetworkConstants.GET_MAINTENANCE_FLAG, (jd)=>{}, complete, error, false);
		return request;
	}
		
	/// <summary>
	/// Same FIRST_ACCESS URL as the BestHTTP overload above, but wrapped in CLHttpRequest so the
	/// result arrives through the parse and error delegates. The compiler picks between the two
	/// overloads by the delegate types passed in.
	/// </summary>
	public static CLHttpRequest CsrfTokenRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.GET(NetworkConstants.FIRST_ACCESS, (jd)=>{}, complete, error, false);
		return request;
	}

	/// <summary>
	/// os is the fixed string "Android" and the version is the Android constant, so a build running
	/// on any other platform still reports itself as the Android client.
	/// </summary>
	public static CLHttpRequest CheckClientVersionRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.CHECK_CLIENT_VERSION, (jd)=>{}, complete, error, false);

		JSONObject json = new JSONObject();
		string os = "Android";
		string version = NetworkConstants.ANDROID_CLIENT_VERSION;

		json.AddField ("os", os);
		json.AddField ("client_version", version);
		request.setPostDataBeforeLogin(json);
		return request;
	}

	/// <summary>
	/// Creates a new password and user assign key and saves both through STUserHelper when the
	/// request is built, so the stored copies are replaced even if the request is never sent or
	/// fails. Each identifying value is encrypted on its own with the public key; the language code
	/// is the only body field that stays plain.
	/// </summary>
	public static CLHttpRequest UserRegistrationRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.REGISTRATION, (jd)=>{}, complete, error, false);

		// When DataUtility reports an API level below 18, the local database file in
		// persistentDataPath is deleted before registering. No deletion happens when the file is
		// missing or the level is 18 or above.
		if (DataUtility.GetAPILevel() < 18) 
		{
			string filepath = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "stellights.db");
			if (System.IO.File.Exists(filepath)) 
			{
				System.IO.File.Delete(filepath);
			}
		}

		string publicKey = STUserHelper.GetPublicKey();
		var json = new JSONObject();

		string str_password = STUserHelper.GeneratePassword();
		// The password is saved before it is encrypted and sent, so the stored copy is the same
		// value the server receives in this request. The assign key below follows the same order.
		STUserHelper.SetPassword (str_password);
		string enc_password = Encryption.EncriptKey (str_password, publicKey);
		json.AddField ("encrypted_password", enc_password);

		string user_assign_key = STUserHelper.GenerateUserAsignKey ();
		STUserHelper.SetUserAsignKey(user_assign_key);
		string enc_user_assign_key = Encryption.EncriptKey (user_assign_key, publicKey);
		json.AddField ("encrypted_key", enc_user_assign_key);

		// 端末名
		string deviceName = DataUtility.GetDeviceName();
		string encDeviceName = Encryption.EncriptKey(deviceName, publicKey);
		json.AddField("encrypted_device_name", encDeviceName);

		// 端末OS
		string deviceOS = DataUtility.GetDeviceOS();
		string encDeviceOS = Encryption.EncriptKey(deviceOS, publicKey);
		json.AddField("encrypted_device_os", encDeviceOS);

		string deviceToken = "dummy_device_token";
		string encDeviceToken = Encryption.EncriptKey(deviceToken, publicKey);
		json.AddField("encrypted_device_token", encDeviceToken);
		// クライアントバージョン
		string clientVersion = STUserHelper.GetClientVersion();
		string encClientVerison = Encryption.EncriptKey(clientVersion, publicKey);
		json.AddField("encrypted_client_version", encClientVerison);

		// notTestFlag holds the encrypted IsTest result itself, not its negation. bool.ToString
		// gives "True" or "False" before encryption.
		var isTest = ClNativeCode.IsTest();
		string notTestFlag = Encryption.EncriptKey(isTest.ToString(), publicKey);
		json.AddField("enc_test", notTestFlag);

		// 言語識別子
		string languageCode = DataUtility.GetLanguageCode(DataManager.GetInstance().language);
		// The language code goes into the body unencrypted, unlike the device and version fields
		// around it.
		json.AddField("language", languageCode);

		request.setPostDataBeforeLogin(json);
		// version and client_time go straight onto the underlying request as form fields, outside
		// the encrypted JSON body.
		request.getRequest().AddField ("version", "1");

		// The cast to long drops any fractional part of the client time, so 1234.9 is sent as
		// "1234".
		long clientTime = (long)STTimeHelper.GetClientUnixTime ();
		request.getRequest ().AddField ("client_time", clientTime.ToString ());

		return request;
	}

	/// <summary>
	/// Sends the stored password and the saved username, each encrypted, along with device details,
	/// the total score, the language and the test flag. It then adds the same version and
	/// client_time form fields as registration. Nothing is generated or saved locally here.
	/// </summary>
	public static CLHttpRequest UserLoginRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.LOGIN, (jd)=>{}, complete, error, false);

		string publicKey = STUserHelper.GetPublicKey();
		JSONObject json = new JSONObject();

		string e_password = STUserHelper.GetPassword();
		string encrypted_password = Encryption.EncriptKey(e_password, publicKey);
		json.AddField("encrypted_password", encrypted_password);

		// When PlayerPrefs has no "username" entry, the literal default "name" is encrypted and
		// sent in its place.
		string u_name = PlayerPrefs.GetString("username", "name");
		string encrypted_username = Encryption.EncriptKey(u_name, publicKey);
		json.AddField("encrypted_username", encrypted_username);

		// 端末名
		string deviceName = DataUtility.GetDeviceName();
		string encDeviceName = Encryption.EncriptKey(deviceName, publicKey);
		json.AddField("encrypted_device_name", encDeviceName);

		// 端末OS
		string deviceOS = DataUtility.GetDeviceOS();
		string encDeviceOS = Encryption.EncriptKey(deviceOS, publicKey);
		json.AddField("encrypted_device_os", encDeviceOS);

		string deviceToken = "dummy_device_token";
		string encDeviceToken = Encryption.EncriptKey(deviceToken, publicKey);
		json.AddField("encrypted_device_token", encDeviceToken);

		var total_score = STModelManager<STUserScoreManager>.instance.GetTotalScore();
		// The total score is read when the request is built, turned into a string and encrypted
		// like the other fields, so the server receives it as ciphertext rather than as a number.
		string enc_total_score = Encryption.EncriptKey(total_score.ToString(), publicKey);
		json.AddField("total_score", enc_total_score);

		// 言語識別子
		string languageCode = DataUtility.GetLanguageCode(DataManager.GetInstance().language);
		json.AddField("language", languageCode);

		// クライアントバージョン
		string clientVersion = STUserHelper.GetClientVersion();
		string encClientVerison = Encryption.EncriptKey(clientVersion, publicKey);
		json.AddField("encrypted_client_version", encClientVerison);

		var isTest = ClNativeCode.IsTest();
		string notTestFlag = Encryption.EncriptKey(isTest.ToString(), publicKey);
		json.AddField("enc_test", notTestFlag);

		request.setPostDataBeforeLogin(json);
		request.getRequest().AddField ("version", "1");

		long clientTime = (long)STTimeHelper.GetClientUnixTime ();
		request.getRequest ().AddField ("client_time", clientTime.ToString ());

		return request;
    }

	/// <summary>
	/// Posts whatever ToJsonData returns for the play log and writes the serialized JSON to the
	/// Unity console every time the request is built.
	/// </summary>
	public static CLHttpRequest SavePlayLog(STUserPlayLog userPlayLog, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.SAVE_PLAY_LOG, (jd)=>{}, complete, error, false);
		var postJson = userPlayLog.ToJsonData();
		Debug.Log("check json " + postJson.ToString());
		request.setPostData(postJson);
		return request;
	}
		
	/// <summary>
	/// Encrypts all four values separately with the public key. The password goes out as
	/// new_password and the assign key as common_key. This method does not save the new password or
	/// key through STUserHelper.
	/// </summary>
	public static CLHttpRequest RestoreBackupDataRequest(string username, string cloudPhrase, string password, string userAssignKey, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.DATA_RESTORE, (jd)=>{}, complete, error, false);

		var json = new JSONObject ();
	
		string publicKey = STUserHelper.GetPublicKey();
		string encryptUserName = Encryption.EncriptKey(username,publicKey);
		json.AddField("username",encryptUserName);

		string encryptCloudPhrase = Encryption.EncriptKey(cloudPhrase, publicKey);
		json.AddField("cloud_phrase", encryptCloudPhrase);

		string encryptPassword = Encryption.EncriptKey(password, publicKey);
		json.AddField("new_password", encryptPassword);

		string encryptUserAssignKey = Encryption.EncriptKey(userAssignKey, publicKey);
		json.AddField("common_key", encryptUserAssignKey);

		request.setPostDataBeforeLogin(json);
		return request;
	}
	public static CLHttpRequest RequestGetMasterDataUrl(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The URL for the master data comes back through the complete
		// delegate.
		var request = CLHttpRequest.GET( NetworkConstants.GET_MASTER_DATA_URL, (jd)=>{}, complete, error, false);
		return request;
	}
	/// <summary>
	/// The version is sent as text from double.ToString(): under an invariant or English culture,
	/// 1.5 becomes "1.5" and 3.0 becomes "3".
	/// </summary>
	public static CLHttpRequest RequestMasterDataSuccess(double version, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.GET_MASTER_DATA_SUCCESS, (jd)=>{}, complete, error, false);
		var json = new JSONObject();
		json.AddField ("version", version.ToString());
		request.setPostData(json);
		return request;
	}
	public static CLHttpRequest RequestGetAssetBundleVersions(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The asset bundle versions come back through the complete delegate.
		var request = CLHttpRequest.GET( NetworkConstants.GET_ASSETBUNDLE_VERSIONS, (jd)=>{}, complete, error, false);
		return request;
	}
	public static CLHttpRequest ScoreFilesRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A POST with no body attached, so only the request itself is sent.
		var request = CLHttpRequest.POST(NetworkConstants.SCORE_FILES, (jd)=>{}, complete, error, false);
		return request;
	}
	public static CLHttpRequest ScoreFilesSuccessRequest(double version, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// Same body shape and version formatting as RequestMasterDataSuccess, but aimed at the
		// score-files success URL.
		var request = CLHttpRequest.POST (NetworkConstants.SCORE_FILES_SUCCESS, (jd) => {}, complete, error, false);
		var json = new JSONObject();
		json.AddField ("version", version.ToString());
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest RequestGetUserDataOnRestore(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The user data comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.GET_USER_DATA, (jd)=>{}, complete, error, false);
		return request;
	}
	public static CLHttpRequest RequestRestoreSuccess(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body, aimed at the restore success URL.
		var request = CLHttpRequest.GET(NetworkConstants.GET_USER_DATA_SUCCESS, (jd)=>{}, complete, error, false);
		return request;
	}
	public static CLHttpRequest RequestDynamicUserData(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The dynamic user data comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.GET_DYNAMIC_USER_DATA, (jd)=>{}, complete, error, false);
		return request;
	}
	public static CLHttpRequest RequestEventList(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The event list comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.GET_EVENT_LIST, (jd)=>{}, complete, error, false);
		return request;
	}
	public static CLHttpRequest RequestGetPointEventData(int eventId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// The event id is appended as a query string, so eventId 12 produces "?event_id=12" at the
		// end of the constant. The constant must not already contain a query string, or the URL
		// would end up with two '?'.
		var request = CLHttpRequest.GET(NetworkConstants.GET_POINT_EVENT_DATA + "?event_id=" + eventId, (jd)=>{}, complete, error, false);
		return request;
	}

	public static CLHttpRequest ExtendFriendCountRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A plain GET with no count argument. FriendExpansionRequest below is the form that posts
		// an orb count.
		var request = CLHttpRequest.GET(NetworkConstants.EXTEND_FRIEND_COUNT, (jd)=>{}, complete, error, false);
		return request;
	}

	public static CLHttpRequest CheckHomeSceneUpdateCountRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The update count comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.CHECK_HOME_SCENE_UPDATE_COUNT, (jd) => { }, complete, error, false);
		return request;
	}

    public static CLHttpRequest ReceiveLoginRewardRequest(bool isWatchedVideo, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
		var request = CLHttpRequest.POST(NetworkConstants.RECEIVE_LOGIN_REWARD, (jd)=>{}, complete, error, false);

		JSONObject json = new JSONObject();
		// The flag is added as a JSON boolean, not as the strings "True" or "False".
		json.AddField("is_watched_video", isWatchedVideo);

		request.setPostData(json);
		return request;
    }

	public static CLHttpRequest CreateGetUserEmblemListRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The emblem list comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.GET_USER_EMBLEM_LIST, (jd) => { }, complete, error, false);
		return request;
	}

	public static CLHttpRequest CreateGetUserHonoraryTitleListRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The honorary title list comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.GET_USER_HONORARY_TITLE_LIST, (jd) => { }, complete, error, false);
		return request;
	}

	/// <summary>
	/// Each id defaults to -1 and is sent as it is, so the server receives -1 for any id the caller
	/// leaves out. Omitted text fields are refilled from the current player data, which means this
	/// method cannot be used to set either one to an empty string.
	/// </summary>
	public static CLHttpRequest CreateChangeUserProfile(
		ParseMethodDelegate complete, 
		CustomErrorHandlerDelegate error,
		int currentTitleID = -1,
		int newTitleID = -1,
		int currentIconID = -1,
		int newIconID = -1,
		int favoriteMusicID = -1,
		string shortDescription = "",
		string nickname = ""
	)
	{
		var request = CLHttpRequest.POST(NetworkConstants.CHANGE_USER_PROFILE, (jd) => { }, complete, error, false);

		if (shortDescription == string.Empty)
		{
			// 指定されていなかったら、プレイヤーから取得
			shortDescription = STPlayer.instance.playerData.shortDescription;
		}

		if (nickname == string.Empty)
		{
			// 指定されていなかったら、プレイヤーから取得
			nickname = STPlayer.instance.playerData.nickname;
		}

		JSONObject json = new JSONObject();
		json.AddField("old_select_title_id", currentTitleID);
		json.AddField("new_select_title_id", newTitleID);
		json.AddField("old_select_emblem_id", currentIconID);
		json.AddField("new_select_emblem_id", newIconID);
		json.AddField("favorite_music_id", favoriteMusicID);
		json.AddField("short_description"	, shortDescription);
		json.AddField("nickname"			, nickname);
		request.setPostData(json);
		// A failed profile change shows the retry dialog without cancel, so it is resent until it
		// goes through.
		request.SetRetryCancelEnable(false);
		return request;
	}


	#region DailyMissionAPI通信部

	/// <summary>
	/// デイリーミッション情報取得
	/// </summary>
	public static CLHttpRequest GetDailyMissionInformationRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The daily mission information comes back through the complete
		// delegate.
		var request = CLHttpRequest.GET(NetworkConstants.DAILY_MISSION_INFORMATION, (jd) => { }, complete, error, false);
		return request;
	}

	/// <summary>
	/// スコアの送信
	/// </summary>
	public static CLHttpRequest SendDailyMissionScoreRequest(int dailyMissionID, int score, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.SEND_DAILY_MISSION_SCORE, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		// Both numbers are sent as strings through ToString, unlike most integer fields in this
		// class, which go out as JSON numbers.
		json.AddField("daily_mission_id", dailyMissionID.ToString());
		json.AddField("score", score.ToString());
		request.setPostData(json);
		return request;
	}

	/// <summary>
	/// 達成リストの取得、報酬の受け取り
	/// </summary>
	public static CLHttpRequest GetDailyMissionResultRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The achievement list comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.DAILY_MISSION_RESULT, (jd) => { }, complete, error, false);
		return request;
	}

	#endregion

	#region フレンドAPI

	/// <summary>
	/// Search and apply build identical bodies holding only other_user_name; the two requests
	/// differ only in their target URL.
	/// </summary>
	public static CLHttpRequest FriendSearchRequest(string otherUserName, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.FRIEND_SEARCH, (jd) => { }, complete, error, false);

		JSONObject json = new JSONObject();
		json.AddField("other_user_name", otherUserName);
		request.setPostData(json);
		return request;
	}
	public static CLHttpRequest FriendApplyRequest(string otherUserName, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.FRIEND_APPLY, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		json.AddField("other_user_name", otherUserName);
		request.setPostData(json);
		return request;
	}
	public static CLHttpRequest FriendApplyForUserListRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The list of outgoing friend applications comes back through the
		// complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.FRIEND_APPLY_FOR_USER_LIST, (jd) => { }, complete, error, false);
		return request;
	}
	public static CLHttpRequest FriendApplyFromUserListRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The list of incoming friend applications comes back through the
		// complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.FRIEND_APPLY_FROM_USER_LIST, (jd) => { }, complete, error, false);
		return request;
	}
	public static CLHttpRequest FriendApprovalRequest(int friendId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.FRIEND_APPROVAL, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		// friend_id is sent as a string here, just as it is in the deny, cancel and cancel-apply
		// builders, which share this body shape.
		json.AddField("friend_id", friendId.ToString());
		request.setPostData(json);
		return request;
	}
	public static CLHttpRequest FriendDenyRequest(int friendId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.FRIEND_DENY, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		json.AddField("friend_id", friendId.ToString());
		request.setPostData(json);
		return request;
	}
	public static CLHttpRequest FriendGetFriendListRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The friend list comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.FRIEND_GET_FRIEND_LIST, (jd) => { }, complete, error, false);
		return request;
	}
	public static CLHttpRequest FriendExpansionRequest(int consumptionOrbCount, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.FRIEND_EXPANSION, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		// The orb count goes out as a JSON number under the name use_orb_count.
		json.AddField("use_orb_count", consumptionOrbCount);
		request.setPostData(json);
		return request;
	}
	public static CLHttpRequest FriendCancelRequest(int friendId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.FRIEND_CANCEL, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		json.AddField("friend_id", friendId.ToString());
		request.setPostData(json);
		return request;
	}
	public static CLHttpRequest FriendGetRankingRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error, int sortType = 0)
	{
		var request = CLHttpRequest.POST(NetworkConstants.FRIEND_GET_RANKING, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		// sortType defaults to 0 and is sent as the numeric sort_flag.
		json.AddField("sort_flag", sortType);
		request.setPostData(json);
		return request;
	}
	public static CLHttpRequest CancelApplyRequest(int friendId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.FRIEND_CANCEL_APPLY, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		json.AddField("friend_id", friendId.ToString());
		request.setPostData(json);
		return request;
	}
	public static CLHttpRequest FriendGetApplyForCount(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The application count comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.FRIEND_GET_APPLAY_COUNT, (jd) => { }, complete, error, false);
		return request;
	}
	#endregion

	/// <summary>
	/// status is sent as text, and the three ids go out as JSON numbers under the server's field
	/// names user_class_id, boost_magnification_id and score_id.
	/// </summary>
	public static CLHttpRequest CheckPlayerActivityRequest(string status, int rankID, int magnificationId, int scoreId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.CHECK_PLAYER_ACTIVITY, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		json.AddField("status", status);
		json.AddField("user_class_id", rankID);
		json.AddField("boost_magnification_id", magnificationId);
		json.AddField("score_id", scoreId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest GetMailListRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The mail list comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.GET_MAIL_LIST, (jd) => { }, complete, error, false);
		return request;
	}

	public static CLHttpRequest ReceiveMailItemRequest(int mailId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.RECEIVE_MAIL_ITEM, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		// mail_id is sent as a JSON number.
		json.AddField("mail_id", mailId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest ReceiveAllMailItemRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no id, unlike ReceiveMailItemRequest, which posts a single mail_id.
		var request = CLHttpRequest.GET(NetworkConstants.RECEIVE_ALL_MAIL_ITEM, (jd) => { }, complete, error, false);
		return request;
	}

	public static CLHttpRequest PurchaseFreeItemRequest(int storeId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// The free and orb purchase builders post the same store_id body and differ only in their
		// target URL.
		var request = CLHttpRequest.POST(NetworkConstants.PURCHASE_FREE_ITEM, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		json.AddField("store_id", storeId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest PurchaseOrbItemRequest(int storeId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.PURCHASE_ORB_ITEM, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		json.AddField("store_id", storeId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest GetPermanentMissionListRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The permanent mission list comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.GET_PERMANENT_MISSION_LIST, (jd) => { }, complete, error, false);
		return request;
	}

	public static CLHttpRequest GetEachDayMissionListRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The each-day mission list comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.GET_EACH_DAY_MISSION_LIST, (jd) => { }, complete, error, false);
		return request;
	}

	public static CLHttpRequest ReceivePermanentMissionRequest(int missionGroupId, int step, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.RECEIVE_PERMANENT_MISSION_REWARD, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		json.AddField("mission_group_id", missionGroupId);
		// step is sent under the name mission_progress_count.
		json.AddField("mission_progress_count", step);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest ReceiveEachDayMissionRequest(int missionId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.RECEIVE_EACH_DAY_MISSION_REWARD, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		// mission_id is sent as a JSON number.
		json.AddField("mission_id", missionId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest CompleteEachDayMissionByTimeRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no mission id, unlike the rune variant below, which posts one.
		var request = CLHttpRequest.GET(NetworkConstants.COMPLETE_EACH_DAY_MISSION_TIME, (jd) => { }, complete, error, false);
		return request;
	}

	public static CLHttpRequest CompleteEachDayMissionByRuneRequest(int missionId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.COMPLETE_EACH_DAY_MISSION_RUNE, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		// mission_id is sent as a JSON number.
		json.AddField("mission_id", missionId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest ExecuteEachDayMissionRequest(int missionId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.EXECUTE_EACH_DAY_MISSION, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		// mission_id is sent as a JSON number.
		json.AddField("mission_id", missionId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest ShuffleEachDayMissionRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body; nothing selects which missions are reshuffled.
		var request = CLHttpRequest.GET(NetworkConstants.SHUFFLE_EACH_DAY_MISSION, (jd) => { }, complete, error, false);
		return request;
	}

	public static CLHttpRequest CheckPlayRewardRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The play reward state comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.CHECK_PLAY_REWARD, (jd) => { }, complete, error, false);
		return request;
	}

	public static CLHttpRequest CheckEachTimeVideoRewardRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body. The video reward state comes back through the complete delegate.
		var request = CLHttpRequest.GET(NetworkConstants.CHECK_EACH_TIME_VIDEO_REWARD, (jd) => { }, complete, error, false);
		return request;
	}


	public static CLHttpRequest ReceivePlayRewardRequest(int rewardId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.RECEIVE_PLAY_REWARD, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		// The play and video reward builders post the same reward_id body to different URLs.
		json.AddField("reward_id", rewardId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest ReceiveEachTimeVideoRewardRequest(int rewardId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.RECEIVE_EACH_TIME_VIDEO_REWARD, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		json.AddField("reward_id", rewardId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest AccomplishEachTimeVideoRewardRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A GET with no body or reward id.
		var request = CLHttpRequest.GET(NetworkConstants.ACCOMPLISH_EACH_TIME_VIDEO_REWARD, (jd) => { }, complete, error, false);
		return request;
	}

	public static CLHttpRequest ChangeCharacterRequest(int characterId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.CHANGE_CHARACTER, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		// character_id is sent as a JSON number.
		json.AddField("character_id", characterId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest UseCharacterExpItem(int useCount, int characterId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.USE_CHARACTER_EXP_ITEM, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		json.AddField("use_count", useCount);
		// item_id is fixed at 4 for every call; only the use count and the character vary.
		json.AddField("item_id", 4);
		json.AddField("character_id", characterId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest ChangeCharacterSkinRequest(int characterId, int skinId, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var request = CLHttpRequest.POST(NetworkConstants.CHANGE_CHARACTER_SKIN, (jd) => { }, complete, error, false);
		JSONObject json = new JSONObject();
		// Both ids are sent as JSON numbers.
		json.AddField("character_id", characterId);
		json.AddField("skin_id", skinId);
		request.setPostData(json);
		return request;
	}

	public static CLHttpRequest GameContinueRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		// A POST with no body attached.
		var request = CLHttpRequest.POST(NetworkConstants.GAME_CONTINUE, (jd) => { }, complete, error, false);
		return request;
	}

	/// <summary>
	/// Every value is added as a string field, and an empty dictionary yields an empty JSON object,
	/// while a null dictionary throws at the foreach. The same body is attached through setPostData
	/// whether GET or POST is chosen.
	/// </summary>
	public static CLHttpRequest CreateRequestApiTest(bool isPost, string url, Dictionary<string, string> sendData, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
	{
		var json = new JSONObject();

		foreach (var data in sendData)
		{
			json.AddField(data.Key, data.Value);
		}

		if (isPost)
		{
			var post = CLHttpRequest.POST(url, (jd) => { }, complete, error, false);
			post.setPostData(json);
			return post;
		}
		else
		{
			var get = CLHttpRequest.GET(url, (jd) => { }, complete, error, false);
			get.setPostData(json);
			return get;
		}
	}
}
