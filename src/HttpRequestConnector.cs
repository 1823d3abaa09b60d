/*
 * Static factories that build, but do not send, requests for each server endpoint; callers send
 * them afterwards. Two styles are used: raw BestHTTP HTTPRequest objects, which get the CSRF
 * cookie, X-CSRFToken and Referer headers and a 20 second timeout from BeforeSend or
 * BeforeSendLogined, and CLHttpRequest wrappers made with POST or GET that take a parse delegate
 * (always empty here), a completion delegate and an error delegate. Bodies are JSONObject values
 * handed to setPostData, or to setPostDataBeforeLogin for the version check, registration and
 * login. Registration and login encrypt every field with the public key read from the keychain, so
 * that key must be stored before either is built. The static csrftoken must be set before any
 * request that goes through BeforeSend.
 */
using System;
using UnityEngine;
using System.Text;

using BestHTTP;
using BestHTTP.Cookies;

using LitJson;

#region HttpRequestConnector
public class HttpRequestConnector
{
    /// <summary>
    /// Token copied into both the csrftoken cookie and the X-CSRFToken header; if it is still unset
    /// when a request is built, that request carries no usable token.
    /// </summary>
    public static string csrftoken;

    /// <summary>
    /// Used for requests made before login, such as fetching the public key and setting the assign
    /// key.
    /// </summary>
    public static void BeforeSend(HTTPRequest request)
    {
        request   .Cookies.Add(new Cookie("csrftoken", csrftoken));
        request   .AddHeader("X-CSRFToken", csrftoken);
        request.AddHeader("Referer", NetworkConstants.HOST_NAME);
        request   .Timeout = TimeSpan.FromSeconds(20);
    }

    /// <summary>
    /// Applies the same cookie, headers and 20 second timeout as BeforeSend; used for requests made
    /// after login.
    /// </summary>
    public static void BeforeSendLogined(HTTPRequest request)
    {
        request   .Cookies.Add(new Cookie("csrftoken", csrftoken));
        request   .AddHeader("X-CSRFToken", csrftoken);
        request.AddHeader("Referer", NetworkConstants.HOST_NAME);
        request.Timeout = TimeSpan.FromSeconds(20);
    }

    /// <summary>
    /// Double quotes become single quotes before hashing, and the changed text is both hashed and
    /// sent, so the server sees the exact hashed string: {"a":1} is sent as {'a':1} together with
    /// the SHA-256 of that form.
    /// </summary>
    public static void AddHashToRequest(string rawData, HTTPRequest request)
    {
        rawData = rawData.Replace("\"", "\'");

        string hash_value=Hash.HashingBySHA256(rawData);
        request.AddField("hash_value", hash_value);
        request.AddField("raw_data", rawData);
    }

    /// <summary>
    /// Same quote replacement and hashing as AddHashToRequest, but the fields go into a JSONObject
    /// whose serialized text is returned.
    /// </summary>
    public static string AddHashToJson(string rawData, JSONObject json)
    {
        rawData = rawData.Replace("\"", "\'");
        string hash_value = Hash.HashingBySHA256(rawData);
        json.AddField("hash_value", hash_value);
        json.AddField("raw_data", rawData);
        return json.ToString();
    }

    //--------------------------request error check-------------------------
    public static bool CheckRequestError(HTTPRequest request)
    {
        switch (request.State)
        {
            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                return true;
            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                return true;

            default:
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


    //--------------------------CsrfTokenRequest-------------------------
    public static HTTPRequest CsrfTokenRequest(OnRequestFinishedDelegate completes)
    {
        // This overload uses the BestHTTP default method and adds no CSRF headers or timeout,
        // since it is the call that obtains the token.
        HTTPRequest request = new HTTPRequest(new Uri(NetworkConstants.FIRST_ACCESS), completes);
        return request;
    }

    public static CLHttpRequest CallbackRestorateBackupDataRequest(string username, string cloud_phrase, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        // Parse delegate is empty; complete and error are passed straight through to the wrapper.
        CLHttpRequest request = CLHttpRequest.POST(NetworkConstants.CALLBACK_BACKUP, delegate (JsonData jd)
        {
        }, complete, error);

        JSONObject postData = new JSONObject();
        postData   .AddField("username", username);
        postData   .AddField("cloud_phrase", cloud_phrase);
        request .setPostData(postData);

        return request;
    }

    public static CLHttpRequest CheckBackupDataRequest(string username, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(NetworkConstants.CHECK_BACKUP_DATA, delegate (JsonData jd)
        {
        }, complete, error);
        // Username goes onto the underlying HTTPRequest as a plain form field instead of through
        // setPostData.
        request.getRequest().AddField("username", username);

        return request;
    }

    public static CLHttpRequest ResisitDeviceTokenRequest(string deviceToken, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        Debug.Log(deviceToken);
        // Returns null when no device token is available, so callers have to check before calling
        // send.
        if (deviceToken != null)
        {
            CLHttpRequest request = CLHttpRequest.POST(NetworkConstants.GET_DEVICE_TOKEN, delegate (JsonData jd)
            {
            }, complete, error);

            JSONObject postData = new JSONObject();
            postData.AddField("device_token", deviceToken);
            request.setPostData(postData);

            return request;
        }
        else
        {
            Debug.Log("is not get device token");
            return null;
        }

    }


    public static HTTPRequest CreateUserNameRequest(OnRequestFinishedDelegate complete)
    {
        // Explicit GET with the logged-in cookie, headers and timeout.
        HTTPRequest request = new HTTPRequest(new Uri(NetworkConstants.CREATE_USER_NAME), HTTPMethods.Get, complete);
        BeforeSendLogined(request);
        return request;
    }


    /// <summary>
    /// Create the Backup Request.
    /// </summary>
    /// <param name="cloud_phrase"></param>
    public static CLHttpRequest CreateBackupRequest(string cloud_phrase, ParseMethodDelegate complete=null, CustomErrorHandlerDelegate error=null)
    {
        CLHttpRequest request = CLHttpRequest.POST(NetworkConstants.CREATION_BACKUP_DATA, delegate (JsonData jd)
        {
        }, complete, error);

        JSONObject postData = new JSONObject();
        postData   .AddField("cloud_phrase", cloud_phrase);
        // Uses the password saved at registration; if none was saved, PlayerPrefs returns the
        // default "pass".
        postData   .AddField("password", PlayerPrefs.GetString(NetworkConstants.PASSWORD,"pass"));
        request   .setPostData(postData);

        return request;
    }


    /// <summary>
    /// Turns every plus sign into a space before adding the field as UTF-8, so "a+b" is sent as "a
    /// b".
    /// </summary>
    public static void addPostData(string name, string value, HTTPRequest request)
    {
        value = value.Replace("+", " ");
        request.AddField(name, value, Encoding.UTF8);
    }

    #region ------------------以下、独自の処理  --------------------

    //--------------------------InformationRequest-------------------------
    public static CLHttpRequest InformationRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        // Language code from LocalizationUtility selects which notices the server returns.
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.NEWS,
            delegate (JsonData JsonData)
            {
            }, complete, error
        );

        //指定言語のお知らせを取得
        string language_type = LocalizationUtility.GetLannguageType();
        JSONObject postData = new JSONObject();
        postData.AddField("language_type", language_type);
        request.setPostData(postData);

        return request;
    }

    //--------------------------ContactRequest-------------------------
    public static CLHttpRequest ContactRequest(string mail, string subject, string message, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.CONTACT,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        JSONObject postData = new JSONObject();
        postData.AddField("mail", mail);
        postData.AddField("subject", subject);
        postData.AddField("message", message);
        // The Android client version is sent with the contact form.
        postData.AddField("app_version", NetworkConstants.ANDROID_CLIENT_VERSION);
        request.setPostData(postData);

        string datapath = DatabaseManager.myDataBase.pathDB;
        Debug.Log("datapath : " + datapath);

        // Attaches the local database file at pathDB as db_file under a fixed upload file name.
        request.addFile("db_file", datapath, "garsaren_data.db");

        return request;
    }


    //--------------------------RequestPublicKey-------------------------
    public static HTTPRequest RequestPublicKey(OnRequestFinishedDelegate complete)
    {
        // POST with the pre-login cookie, headers and timeout; the caller supplies the raw
        // completion callback.
        HTTPRequest request = new HTTPRequest(new Uri(NetworkConstants.REQUEST_PUBLIC_KEY), HTTPMethods.Post, complete);
        BeforeSend(request);
        return request;
    }

    //--------------------------RequestSetAssignKey-------------------------
    public static HTTPRequest RequestSetAssignKey(OnRequestFinishedDelegate complete)
    {
        HTTPRequest request = new HTTPRequest(new Uri(NetworkConstants.SET_ASSIGN_KEY), HTTPMethods.Post, complete);
        BeforeSend(request);
        return request;
    }

    //--------------------------SendLocalUsersScoreRequest-------------------------
    public static CLHttpRequest SendLocalUserScoreRequest(JSONObject userscore_list, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.UPDATE_USER_DATA,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        JSONObject postData = new JSONObject();
        // The score list is nested as a JSON object inside the body, not serialized to a string.
        postData.AddField("userscore_list", userscore_list);
        request.setPostData(postData);

        return request;
    }

    //--------------------------CheckMaintenanceRequest-------------------------
    public static CLHttpRequest CheckMaintenanceRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.GET(
            NetworkConstants.GET_MAINTENANCE_FLAG,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        return request;
    }

    //--------------------------CsrfTokenRequest-------------------------
    public static CLHttpRequest CsrfTokenRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        // Same endpoint as the HTTPRequest overload above, but wrapped in CLHttpRequest with parse
        // and error delegates.
        CLHttpRequest request = CLHttpRequest.GET(
            NetworkConstants.FIRST_ACCESS,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        return request;
    }

    //--------------------------CheckClentVersionRequest-------------------------
    public static CLHttpRequest CheckClientVersionRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.CHECK_CLIENT_VERSION,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        JSONObject json_obj = new JSONObject();
        // OS is always sent as "Android" with the Android client version.
        string os = "Android";
        string client_version = NetworkConstants.ANDROID_CLIENT_VERSION;
        json_obj.AddField("os", os);
        json_obj.AddField("client_version", client_version);
        // Uses the before-login body setter because no session exists yet when the version is
        // checked.
        request.setPostDataBeforeLogin(json_obj);

        return request;
    }


    //--------------------------UserRegistrationRequest-------------------------
    public static CLHttpRequest UserRegistrationRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.REGISTRATION,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        //AESキー取得
        string publicKey = CLKeychainNative.GetString(NetworkConstants.PUBLIC_KEY);

        JSONObject json_obj = new JSONObject();

        //password 生成
        string password = RandomNameManager.GeneratePassword(32);
        // A 32-character password is generated and saved in PlayerPrefs before it is encrypted and
        // sent; UserLoginRequest later reads it from the same key.
        PlayerPrefs.SetString(NetworkConstants.PASSWORD,password);
        string encrypted_password = Encryption.EncriptKey(password, publicKey);
        json_obj.AddField("encrypted_password", encrypted_password);

        //アサインキー取得
        string assignKey = CreateAssignKey.RandomString(128);
        // The 128-character assign key is written to the keychain before RekeyDB is called, then
        // encrypted with the same public key for the server.
        CLKeychainNative.SetString(NetworkConstants.USER_ASSIGNED_KEY, assignKey);
        DatabaseManager.GetInstance().RekeyDB();
        string encrypted_key = Encryption.EncriptKey(assignKey, publicKey);
        json_obj.AddField("encrypted_key", encrypted_key);

        //device_name (ios⇒機器名+OSバージョン, android⇒機器名+OSバージョン)
        string device_name = DataUtility.GetDeviceName();
        string encrypted_device_name = Encryption.EncriptKey(device_name, publicKey);
        json_obj.AddField("encrypted_device_name", encrypted_device_name);

        //device_os
        string device_os = DataUtility.GetDeviceOS();
        string encrypted_device_os = Encryption.EncriptKey(device_os, publicKey);
        json_obj.AddField("encrypted_device_os", encrypted_device_os);

        //デバイストークン
        string device_token = "dummy_device_token";
        string encrypted_device_token = Encryption.EncriptKey(device_token, publicKey);
        json_obj.AddField("encrypted_device_token", encrypted_device_token);

        //client_version
        string client_version = NetworkConstants.ANDROID_CLIENT_VERSION;
        string encrypted_client_version = Encryption.EncriptKey(client_version, publicKey);
        json_obj.AddField("encrypted_client_version", encrypted_client_version);

        bool isTest = ClNativeCode.IsTest();
        // The test flag is sent as bool.ToString, so the encrypted text is "True" or "False".
        string encrypted_test = Encryption.EncriptKey(isTest.ToString(), publicKey);
        json_obj.AddField("enc_test", encrypted_test);

        request.setPostDataBeforeLogin(json_obj);

        // version and client_time are added as plain form fields after the encrypted body; the
        // timestamp is truncated to int.
        request.getRequest().AddField("version", "1");
        int timestamp = (int)CLTime.TimeManager.GetTimeStamp();
        request.getRequest().AddField("client_time", timestamp.ToString());

        return request;
    }

    //--------------------------UserLoginRequest-------------------------
    public static CLHttpRequest UserLoginRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.LOGIN,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        //AESキー取得
        string publicKey = CLKeychainNative.GetString(NetworkConstants.PUBLIC_KEY);

        JSONObject json_obj = new JSONObject();

        // Reads the credentials saved at registration; the PlayerPrefs defaults "pass" and "name"
        // are encrypted and sent when nothing is stored.
        string password = PlayerPrefs.GetString(NetworkConstants.PASSWORD,"pass");
        string encrypted_password = Encryption.EncriptKey(password, publicKey);
        json_obj.AddField("encrypted_password", encrypted_password);

        string username = PlayerPrefs.GetString("username","name");
        string encrypted_username = Encryption.EncriptKey(username, publicKey);
        json_obj.AddField("encrypted_username", encrypted_username);


        //device_name (ios⇒機器名+OSバージョン, android⇒機器名+OSバージョン)
        string device_name = DataUtility.GetDeviceName();
        string encrypted_device_name = Encryption.EncriptKey(device_name, publicKey);
        json_obj.AddField("encrypted_device_name", encrypted_device_name);

        //device_os
        string device_os = DataUtility.GetDeviceOS();
        string encrypted_device_os = Encryption.EncriptKey(device_os, publicKey);
        json_obj.AddField("encrypted_device_os", encrypted_device_os);

        //デバイストークン
        string device_token = "dummy_device_token";
        string encrypted_device_token = Encryption.EncriptKey(device_token, publicKey);
        json_obj.AddField("encrypted_device_token", encrypted_device_token);

        //client_version
        string client_version = NetworkConstants.ANDROID_CLIENT_VERSION;
        string encrypted_client_version = Encryption.EncriptKey(client_version, publicKey);
        json_obj.AddField("encrypted_client_version", encrypted_client_version);

        bool isTest = ClNativeCode.IsTest();
        string encrypted_test = Encryption.EncriptKey(isTest.ToString(), publicKey);
        json_obj.AddField("enc_test", encrypted_test);

        // Login uses the same before-login body setter and the same plain version and client_time
        // fields as registration.
        request.setPostDataBeforeLogin(json_obj);
        
        request.getRequest().AddField("version", "1");
        int timestamp = (int)CLTime.TimeManager.GetTimeStamp();
        request.getRequest().AddField("client_time", timestamp.ToString());
        return request;
    }

    //--------------------------backlog savePlayLog APIに対応-------------------------
    public static CLHttpRequest SavePlayLog(string from_scene_key, JSONObject jsonObj, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.SAVE_PLAY_LOG,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        JSONObject postData = new JSONObject();
        // The play log list is nested as an object next to the scene key it came from.
        postData.AddField("play_log_list", jsonObj);
        postData.AddField("from_scene", from_scene_key);
        request.setPostData(postData);
        
        return request;
    }

    //--------------------------RestorateBackupDataRequest-------------------------

    public static CLHttpRequest RestoreBackupDataRequest(string username, string cloud_phrase, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.BACKUP,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        JSONObject postData = new JSONObject();
        postData.AddField("username", username);
        postData.AddField("cloud_phrase", cloud_phrase);
        request.setPostData(postData);

        return request;
    }

    //--------------------------バックログ--------------------------

    #region GetMasterDataRequest
    public static CLHttpRequest RequestMasterData(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        // Fetches master data; RequestMasterDataSuccess below reports the loaded version back.
        CLHttpRequest request = CLHttpRequest.GET(
            NetworkConstants.GET_MASTER_DATA,
            delegate (JsonData jd)
            {
            }, complete, error
        );
        return request;
    }
    #endregion

    #region GetMasterDataSuccessRequest
    public static CLHttpRequest RequestMasterDataSuccess(double version, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.GET_MASTER_DATA_SUCCESS,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        JSONObject postData = new JSONObject();
        // Version is sent as its string form from double.ToString.
        postData.AddField("version", version.ToString());
        request.setPostData(postData);

        return request;
    }
    #endregion

    #region ScoreFilesRequest
    public static CLHttpRequest ScoreFilesRequest(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        // POST with no body; the response lists the score files that DownloadScoreModelController
        // downloads.
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.SCORE_FILES,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        return request;
    }
    #endregion

    #region ScoreFilesSuccessRequest
    public static CLHttpRequest ScoreFilesSuccessRequest(double version, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.SCORE_FILES_SUCCESS,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        JSONObject postData = new JSONObject();
        // Reports the score version after every file has been downloaded.
        postData.AddField("version", version.ToString());
        request.setPostData(postData);

        return request;
    }
    #endregion

    #region UserDataRequest
    public static CLHttpRequest RequestUserData(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        // GET for user data; RequestUserDataSuccess below is a separate GET on its own endpoint.
        CLHttpRequest request = CLHttpRequest.GET(
            NetworkConstants.GET_USER_DATA,
            delegate (JsonData jd)
            {
            }, complete, error
        );
        return request;
    }
    #endregion

    #region UserDataSuccessRequest
    public static CLHttpRequest RequestUserDataSuccess(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.GET(
            NetworkConstants.GET_USER_DATA_SUCCESS,
            delegate (JsonData jd)
            {
            }, complete, error
        );
        return request;
    }
    #endregion

    #region EventListRequest
    public static CLHttpRequest RequestEventList(ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        // GET for the event list with an empty parse delegate.
        CLHttpRequest request = CLHttpRequest.GET(
            NetworkConstants.GET_EVENT_LIST,
            delegate (JsonData jd) 
            {
            }, complete, error
        );
        return request;
    }
    #endregion

    #endregion
}
#endregion
