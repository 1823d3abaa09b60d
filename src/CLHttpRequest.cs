/*
 * Wraps a BestHTTP request with this project's sending, response decoding and failure handling. A
 * static GET or POST factory calls setUpRequest, callers add fields or files, and then send runs
 * beforeSend to attach session, CSRF and Referer data before dispatching. By default the library
 * calls onRequestFinsh, which rejects transport errors, parses the JSON envelope, branches on its
 * status, decrypts and hash-checks the payload, then runs parseFunc, completeParseFunc and any
 * chained nextRequest in that order. Failures go through defaultErrorHandlerMethod, which resends
 * while max_try_count is positive and otherwise hands off to onFinallyFailed for a dialog or
 * customErrorHandler.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using BestHTTP;
using UnityEngine;
using LitJson;

public class CLHttpRequest
{
	/*****************
	* フィールド
	****************/
	CLHttpRequest nextRequest;

	private HTTPRequest request;

	private ParseMethodDelegate parseFunc;
	private ParseMethodDelegate completeParseFunc;
	private CustomErrorHandlerDelegate customErrorHandler;

	/// <summary>
	/// Remaining send budget shared by send, which decrements it, and defaultErrorHandlerMethod,
	/// which resends only while it is above zero; setUpRequest resets it to 1, and status 402, 403,
	/// 404 or 405 responses force it to 0.
	/// </summary>
	private int max_try_count = 5;

	// 通信失敗時にリトライダイアログを出すか (falseならエラーハンドラへ直接)
	private bool isRetry = true;
	// リトライダイアログにキャンセルを出すか (falseならリトライのみ)
	private bool retryCancelEnable = true;
	// リトライダイアログのキャンセルでゲームを再起動するか
	private bool isRestartGameOnRetryCancel = false;
	private string errorDialogTitle = LOCALIZATION_CONSTANT.LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE;
	private string errorDialogMessage = LOCALIZATION_CONSTANT.LOCALAZATION_CONNECTION_ERROR;

	/// <summary>
	/// This object.
	/// </summary>
	public CLHttpRequest ()
	{
	}

	/// <summary>
	/// Shared by all instances; it goes up on every send and down in onRequestFinsh only after the
	/// Error/TimedOut state check has passed.
	/// </summary>
	private static int request_count = 0;

	/// <summary>
	/// Raises the request finsh event.
	/// </summary>
	/// <param name="originalRequest">Original request.</param>
	/// <param name="response">Response.</param>

	// 通信に成功した時
	public void onRequestFinsh (HTTPRequest originalRequest, HTTPResponse response)
	{
		// Error or TimedOut states go straight to the retry path, before any logging or counting.
		if (originalRequest.State == HTTPRequestStates.Error || originalRequest.State == HTTPRequestStates.TimedOut) {
			defaultErrorHandlerMethod (originalRequest, response);
			return;
		}

		Debug.Log (originalRequest.Uri.AbsoluteUri + " 通信完了");
		request_count--;

		if (response == null) {
			Debug.Log ("resposne is null.  network error.  this device did not connect internet.");
			defaultErrorHandlerMethod (originalRequest, response);
			return;
		}

		// Only a successful HTTP status reaches JSON handling; any other status logs the body and
		// status code and takes the retry path in the else branch.
		if (response.IsSuccess) {
			Debug.Log ("response : " + response.DataAsText);

			JsonData jd = null;
			// The JSON parse and the status read are each wrapped, so a malformed body or a
			// missing or non-integer status takes the retry path instead of throwing.
			try {
				jd = JsonMapper.ToObject (response.DataAsText);

			} catch {
				defaultErrorHandlerMethod (originalRequest, response);
				return;
			}

			int status = 0;
			try {
				status = (int)(jd ["status"]);
			} catch {
				defaultErrorHandlerMethod (originalRequest, response);
				return;
			}

			// Status 402 and 404 zero the budget, so defaultErrorHandlerMethod skips resending and
			// goes straight to onFinallyFailed; 403 does the same only after the user accepts the
			// maintenance alert, and 405 shows an update alert that opens the store link and does
			// not call the error handler.
			if ((int)(jd ["status"]) == 402) {
				PlayerActivity.instance.isLogin = false;
				Debug.Log ("server is under maintenance");
				max_try_count = 0;
				defaultErrorHandlerMethod (originalRequest, response);
				return;
			} else if ((int)(jd ["status"]) == 403) {
				PlayerActivity.instance.isLogin = false;
				Debug.Log ("server is under maintenance");
				max_try_count = 0;
				AlertController.CreateConsentAlert (Localization.Get ("LOCALAZATION_MAINTENANCE_ALERT_TEXT") +
				Localization.Get ("LOCALAZATION_MAINTENANCE_PLAY_BUTTON_TEXT"),
					() => {
						defaultErrorHandlerMethod (originalRequest, response);
						return;
					}, true);
				return;
			} else if ((int)(jd ["status"]) == 404) {
				PlayerActivity.instance.isLogin = false;
				Debug.Log ("TODO: アプリのバージョンアップをさせる");
				max_try_count = 0;
				defaultErrorHandlerMethod (originalRequest, response);
				return;
			} else if ((int)(jd ["status"]) == 405) {
				PlayerActivity.instance.isLogin = false;
				Debug.Log ("TODO: アプリのバージョンアップをさせる");
				max_try_count = 0;

				AlertController.CreateConsentAlert (Localization.Get ("LOCALAZATION_UPDATE_CONTENT"),
					() => {
						Application.OpenURL (NetworkConstants.APP_STORE_LINK);
					}, false);
				return;
			} else if ((int)(jd ["status"]) != 200) {
				Debug.Log ("something error has occured on the server");
				Debug.Log (response.DataAsText);
				defaultErrorHandlerMethod (originalRequest, response);
				return;
			}
			// A missing e_n_c key counts as 0, and the body is then used exactly as parsed.
			int isEncrypted = 0;
			if (jd.Keys.Contains ("e_n_c")) {
				isEncrypted = (int)(jd ["e_n_c"]);
			}
			// Encrypted payloads sit in the d field; an e_n_c_status of 1 selects
			// NetworkConstants.PRIMARY_KEY, and any other or missing value selects the
			// user-assigned key read from the keychain. The decrypted text becomes the new root
			// handed to the callbacks.
			if (isEncrypted == 1) {
				int encStatus = 0;
				if (jd.Keys.Contains ("e_n_c_status")) {
					encStatus = (int)(jd ["e_n_c_status"]);
				}
				try {
					string encryptedString = (string)(jd ["d"]);
					if (encStatus == 1) {
						encryptedString = Encryption.Decrypt (encryptedString, NetworkConstants.PRIMARY_KEY);
					} else {
						string user_assigned_key = string.Empty;
						user_assigned_key = CLKeychainNative.GetString (NetworkConstants.USER_ASSIGNED_KEY);
						Debug.Log ("contents/user_assign_key loaded");
						encryptedString = Encryption.Decrypt (encryptedString, user_assigned_key);
					}
					Debug.Log (encryptedString);
					jd = JsonMapper.ToObject (encryptedString);
					jd ["status"] = status;// 外側に付いているstatusで上書きしてあげる
				} catch {
					// A failure in reading d, decrypting or reparsing takes the retry path.
					defaultErrorHandlerMethod (originalRequest, response);
					return;
				}
			} else {
				// 上のヴァージョンでデータを送っていなかったらとりあえずパース可能だけど暗号化をしていないレスポンスがサーバーから帰ってくることになる
				Debug.Log (response.DataAsText);
			}

			// Hash値のチェック
			if (jd.Keys.Contains ("raw_data")) {
				// The hash is checked only when both raw_data and hash_value are present; a
				// payload with neither, or with only one, skips verification.
				if (jd.Keys.Contains ("hash_value")) {
					if (!Hash.CheckHash ((string)jd ["raw_data"], (string)jd ["hash_value"])) {
						defaultErrorHandlerMethod (originalRequest, response);
						return;
					}
				}
			}

			// Callbacks receive the decrypted root; parseFunc runs before completeParseFunc, and
			// the chained request is sent only after both return.
			if (parseFunc != null) {
				parseFunc (jd);
			}
			if (completeParseFunc != null) {
				completeParseFunc (jd);
			}

			if (nextRequest != null) {
				nextRequest.send ();
			}
		} else {
			// 失敗
			Debug.Log ("response text : " + response.DataAsText);
			Debug.Log ("status code : " + response.StatusCode);
			defaultErrorHandlerMethod (originalRequest, response);
			return;
		}
	}


	/// <summary>
	/// Shares max_try_count with send: setUpRequest sets it to 1 and the first send drops it to 0,
	/// so a first failure skips resending and goes to onFinallyFailed. A resend from here
	/// decrements the budget twice, once here and once inside send.
	/// </summary>
	public void defaultErrorHandlerMethod (HTTPRequest originalRequest, HTTPResponse response)
	{
		if (max_try_count > 0) {
			max_try_count--;
			send ();
		} else {
			onFinallyFailed (originalRequest, response);
		}
	}

	// 最終的に失敗した時: ST画面(CLDialogControllerあり)ではリトライダイアログ、それ以外はエラーハンドラ
	private void onFinallyFailed (HTTPRequest originalRequest, HTTPResponse response)
	{
		// With isRetry off, or with no CLDialogController instance, the only outcome is
		// customErrorHandler, and nothing happens if that is null. Otherwise a dialog is picked:
		// retry-only when cancel is disabled, retry-or-restart when isRestartGameOnRetryCancel is
		// set (checked only if cancel is enabled), else retry-or-cancel.
		if (!isRetry || CLDialogController.Instance == null) {
			if (customErrorHandler != null) {
				customErrorHandler (originalRequest, response);
			}
		} else if (!retryCancelEnable) {
			STDialogHelper.ShowConnectionRetryDialog (this, errorDialogTitle, errorDialogMessage);
		} else if (isRestartGameOnRetryCancel) {
			STDialogHelper.ShowConnectionRetryRestartDialog (this, errorDialogTitle, errorDialogMessage);
		} else {
			CLDialogView dialog = STDialogHelper.ShowConnectionRetryCancelDialog (this, errorDialogTitle, errorDialogMessage);
			// キャンセルでエラーハンドラ
			dialog.GetDialogButtonByIndex (0).AddOnClickListener (() => {
				if (customErrorHandler != null) {
					customErrorHandler (originalRequest, response);
				}
			});
		}
	}

	// 通信エラーのダイアログを出す
	public static void OnRequestFailed (string title, string message)
	{
		// Requires CLDialogController.Instance to be set; this method does not check it.
		CLDialogController.Instance.ShowOkDialog (title, message);
	}

	public void SetIsRetry (bool isRetry)
	{
		this.isRetry = isRetry;
	}

	public void SetRetryCancelEnable (bool enable)
	{
		this.retryCancelEnable = enable;
	}

	public void SetIsRestartGameOnRetryCancel (bool isRestart)
	{
		this.isRestartGameOnRetryCancel = isRestart;
	}

	public void SetErrorDialogTitle (string title)
	{
		this.errorDialogTitle = title;
	}

	public void SetErrorDialogMessage (string message)
	{
		this.errorDialogMessage = message;
	}

	/// <summary>
	/// Returns the argument rather than this, so a.setNextRequest(b).setNextRequest(c) builds the
	/// chain a, then b, then c, each sent from the previous one's successful response.
	/// </summary>
	public CLHttpRequest setNextRequest (CLHttpRequest next)
	{
		this.nextRequest = next;
		return next;
	}

	// リクエストにデータを追加するメソッド　BestHTTP
	public void addPostData (string name, string value)
	{
		// Every + becomes %20 before the field is added, so a value such as a+b is passed on as
		// a%20b.
		value = value.Replace("+", "%20");

		request.AddField (name, value, Encoding.UTF8);
	}

	public void addPostData<T> (string key, T value) where T : IComparable<T>
	{
		// Any IComparable value is sent as its ToString text and then goes through the same +
		// replacement.
		string val_str = value.ToString ();
		this.addPostData (key, val_str);
	}

	public void beforeSend ()
	{
		// The stored session id and CSRF token are read from PlayerPrefs on every call, and empty
		// values add nothing. The CSRF token goes out both as a cookie and as an X-CSRFToken
		// header.
		string session_id = PlayerPrefs.GetString ("sessionid");
		if (!string.IsNullOrEmpty (session_id)) {
			Debug.Log ("beforeSend's senssion_id is set");
			request.Cookies.Add (new BestHTTP.Cookies.Cookie ("sessionid", session_id));
		}

		string csrf = PlayerPrefs.GetString (NetworkConstants.CSRFTOKEN, String.Empty);
		if (!string.IsNullOrEmpty (csrf)) {
			Debug.Log ("beforeSend's csrf is set");
			request.Cookies.Add (new BestHTTP.Cookies.Cookie ("csrftoken", csrf));
			request.AddHeader ("X-CSRFToken", csrf);
		}
		request.AddHeader ("Referer", NetworkConstants.HOST_NAME);
		// A timeout leaves the request in the TimedOut state, which onRequestFinsh routes to the
		// retry path.
		this.request.Timeout = TimeSpan.FromSeconds (20);
	}

	public void send ()
	{
		// Cookies, headers and the timeout are applied again on every send, including resends from
		// defaultErrorHandlerMethod on the same HTTPRequest object.
		beforeSend ();
		// progress関係
		request.OnProgress += delegate(HTTPRequest req, int down, int length) {
			string ratio = string.Format ("{0:P0}", (float)down / (float)length);
		};

		request.Send ();
		request_count++;
		max_try_count--;
	}

	public void addFile (string name, string file_path)
	{
		// ファイルよみこむ
		byte[] data = ReadFile (file_path);
		this.addBinary (name, data);
	}

	public void addFile (string name, string file_path, string file_name)
	{
		byte[] data = ReadFile (file_path);
		this.addBinary (name, data, file_name);	
	}

	public void addBinary (string name, byte[] data)
	{
		request.AddBinaryData (name, data);
	}

	public void addBinary (string name, byte[] data, string file_name)
	{
		request.AddBinaryData (name, data, file_name);
	}

	public void setOnProgressDelegate (OnDownloadProgressDelegate progress_delegate)
	{
		request.OnProgress = progress_delegate;
	}

	/// <summary>
	/// Reads the file.
	/// </summary>
	/// <returns>The file.</returns>
	/// <param name="path">Path.</param>
	// ファイルをバイト配列に入れる
	public static byte[] ReadFile (string path)
	{
		// Loads the whole file into memory in one call; FileMode.Open throws if the file does not
		// exist. Closing the BinaryReader also closes the FileStream under it.
		FileStream fs = new FileStream (path, FileMode.Open, FileAccess.Read);
		BinaryReader bin = new BinaryReader (fs);
		byte[] result_binary = bin.ReadBytes ((int)bin.BaseStream.Length);
		bin.Close ();
		return result_binary;
	}

	protected void setUpRequest (
		string uri,
		HTTPMethods methodtype,
		ParseMethodDelegate parseFunc = null,
		ParseMethodDelegate completeParseFunc = null,
		CustomErrorHandlerDelegate customErrorHandler = null,
		bool isKeepAlive = false,
		OnRequestFinishedDelegate onRequestFinishMethod = null)
	{
		// リクエスト完了時に呼ばれるメソッドが未定義の場合はデフォルトで通信を扱うメソッド
		if (onRequestFinishMethod == null) {

			// With no finish callback given, responses go through onRequestFinsh and so through
			// its status, decryption and retry logic.
			onRequestFinishMethod = onRequestFinsh;
		}


		this.parseFunc = parseFunc;
		this.completeParseFunc = completeParseFunc;
		this.customErrorHandler = customErrorHandler;
		// This must run before addPostData, addFile, setPostData or send, since all of them use
		// this request object.
		request = new HTTPRequest (new Uri (uri), methodtype, isKeepAlive, onRequestFinishMethod);
		// Caching is off, and library cookie handling is off; beforeSend adds the session and CSRF
		// cookies to request.Cookies itself.
		request.DisableCache = true;
		request.IsCookiesEnabled = false;
		// Replaces the field's initial 5, allowing one send before failures go to onFinallyFailed.
		max_try_count = 1;

	}

	public static CLHttpRequest GET (string uri, ParseMethodDelegate parseFunc = null, ParseMethodDelegate completeParseFunc = null, CustomErrorHandlerDelegate customErrorHandler = null, bool isKeepAlive = false, OnRequestFinishedDelegate onRequestFinishMethod = null)
	{
		// Creates and prepares the request only; nothing is sent until send is called.
		CLHttpRequest req = new CLHttpRequest ();
		req.setUpRequest (uri, HTTPMethods.Get, parseFunc, completeParseFunc, customErrorHandler, isKeepAlive, onRequestFinishMethod);
		return req;
	}

	public static CLHttpRequest POST (string uri, ParseMethodDelegate parseFunc = null, ParseMethodDelegate completeParseFunc = null, CustomErrorHandlerDelegate customErrorHandler = null, bool isKeepAlive = false, OnRequestFinishedDelegate onRequestFinishMethod = null)
	{
		CLHttpRequest req = new CLHttpRequest ();
		req.setUpRequest (uri, HTTPMethods.Post, parseFunc, completeParseFunc, customErrorHandler, isKeepAlive, onRequestFinishMethod);
		return req;
	}

	// jsonのデータを設定する時
	public void setPostData (JSONObject json)
	{
		// The payload is serialised, its double quotes are turned into single quotes, and that
		// text is hashed with SHA-256. For example {"a":1} becomes raw_data {'a':1}. Both the text
		// and its hash are added back into the caller's own JSONObject, which is then serialised
		// again, encrypted with the keychain's user-assigned key, and has every + replaced by a
		// space before it is sent as the data field.
		string json_str = json.ToString ();
		Debug.Log ("json_str : " + json_str);

		json_str = json_str.Replace ("\"", "'");
		string hash_value = Hash.HashingBySHA256(json_str);
		json.AddField ("hash_value", hash_value);
		json.AddField ("raw_data", json_str);
		json_str = json.ToString ();
		string encrypted_data;
		encrypted_data = Encryption.Encrypt(json_str, CLKeychainNative.GetString (NetworkConstants.USER_ASSIGNED_KEY));
		encrypted_data = encrypted_data.Replace ("+", " ");
		request.AddField ("data", encrypted_data);
	}

	// ログイン前のデータ送信に使う
	public void setPostDataBeforeLogin (JSONObject json)
	{
		// Sends the JSON text as the data field with no hashing, encryption or + replacement.
		string json_str = json.ToString ();
		Debug.Log ("json_str : " + json_str);
		request.AddField ("data", json_str);
	}

	public HTTPRequest getRequest ()
	{
		// Null until a factory has run setUpRequest.
		return request;
	}

}
