/*
 * Runs the restore flow from the entered user ID and password. After local checks and a
 * confirmation alert, it chains server requests: first the maintenance status, then a CSRF token
 * and public key, then whether a backup exists for the user ID. Each step starts the next only
 * from its success callback. The ID and password read on click are kept in fields for the last
 * step. On a confirmed backup, the credentials go to PlayerPrefs, restore mode is set, and the
 * network connection scene loads.
 */
using UnityEngine;

public class DataRestoreButton : MonoBehaviour 
{
	[SerializeField]
	private UILabel _userNameLabel;
	[SerializeField]
	private UIInput _passwordLabel;
	
	/// <summary>
	/// Captured on click and read again after the whole request chain completes; a second click
	/// overwrites them.
	/// </summary>
	private string _username;
	private string _password;

	public void OnClickDataRestoreButton()
	{
		_username = _userNameLabel.text;
		_password = _passwordLabel.value;

		if(!ValidateText())
		{
			AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_SEND_INPUT_ALL"));
			return;
		}
		
		// Refuses an ID equal to this device's own stored username, showing the same alert as a
		// wrong ID or password.
		if(_username == PlayerPrefs.GetString(NetworkConstants.USERNAME))
		{
			AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_ERROR_USERID_AND_PASSWORD"));
			return;
		}

		// The request chain starts only if the user accepts the selection alert.
		AlertController.CreateSelectionAlert(Localization.Get("LOCALAZATION_RESTORE"), MaintenanceRequest);
	}

	private bool ValidateText()
	{
		// Rejects null, empty or the placeholder texts; it checks the widgets' current text, not
		// the captured fields.
		if(_userNameLabel.text == null || _userNameLabel.text == string.Empty || _userNameLabel.text == "UserID")
		{
			return false;
		}
		if(_passwordLabel.text == null || _passwordLabel.text == string.Empty || _passwordLabel.text == "Password")
		{
			return false;
		}
		return true;
	}

	private void MaintenanceRequest()
	{
		var request = HttpRequestConnector.CheckMaintenanceRequest(MaintenanceRequestSuccess, MaintenanceRequestError);
		request.send();
	}

	private void MaintenanceRequestSuccess(LitJson.JsonData jd)
	{
		bool isMaintenance = false;
		isMaintenance = (bool)jd["is_maintenance"];
		CheckMaintenance(isMaintenance);
	}

	private void MaintenanceRequestError(BestHTTP.HTTPRequest request , BestHTTP.HTTPResponse response)
	{
		Debug.Log("MaintenanceRequest fail");
		// A failed maintenance check is treated as no maintenance, so the restore still goes on.
		CheckMaintenance(false);
	}

	private void CheckMaintenance(bool isMaintenance)
	{
		if(isMaintenance)
		{
			AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_MAINTENANCE_ALERT_TEXT"), ()=>{FadeSceneManager.s_instance.LoadScene(SceneNameConstants.START_SCENE,0.5f);},true);
		}
		else
		{
			// Loads any previously stored token before asking for a new one, falling back to an
			// empty string when none was saved.
			HttpRequestConnector.csrftoken = PlayerPrefs.GetString(NetworkConstants.CSRFTOKEN, string.Empty);
			SendRequestCsrfToken();
		}
	}

	private void SendRequestCsrfToken(){
		Debug.Log("pass here SendRequestCsrfToken");
		var request = HttpRequestConnector.CsrfTokenRequest(SendGetCsrftokenRequestSuccess, SendGetCsrftokenRequestError);
		request.send();
	}
	
	private void SendGetCsrftokenRequestSuccess(LitJson.JsonData jd){
		string strCsrftoken = (string)jd["csrftoken"];
		
		PlayerPrefs.SetString(NetworkConstants.CSRFTOKEN, strCsrftoken);
		
		string strPublicKey = (string)jd["public_key"];
		Debug.Log("public_key : " + strPublicKey);
		
		// The public key goes to the native keychain, while the token stays in PlayerPrefs.
		CLKeychainNative.SetString(NetworkConstants.PUBLIC_KEY, strPublicKey);
		
		Debug.Log("is_setting public key");
		Debug.Log("public_key : " + strPublicKey);
        SendCheckRestoreData();
	}

	private void SendGetCsrftokenRequestError(BestHTTP.HTTPRequest request , BestHTTP.HTTPResponse response){
		AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR_ATTENTION"));
	}

	// バックアップデータが、サーバーに存在するかチェック
    private void SendCheckRestoreData()
    {
		DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.START_SCENE, "OnClickButton" , "Restore" , 1);
    	
    	Debug.Log("pass here SendCheckRestoreData");
        var request = HttpRequestConnector.CheckBackupDataRequest(_username, CompleteCheckRestoreData, ErrorCheckRestoreData);
        request.send();
	}

	private void CompleteCheckRestoreData(LitJson.JsonData jd)
	{
		bool isSuccess = (bool)jd["result"];
		// The "switch" field carries a status code that picks the outcome; codes other than the
		// three handled ones show nothing at all.
		int HttpStatusCode = (int)jd["switch"];
		switch(HttpStatusCode)
		{
			case (int)HttpStatusCodeConstant.OK:
				// Only OK with a true result saves the ID and password and moves on; OK with a
				// false result shows a connection error.
				if(isSuccess)
				{
					Debug.Log("_username : " + _username);
					PlayerPrefs.SetString(NetworkConstants.BACKUP_USERNAME, _username);
	                PlayerPrefs.SetString(NetworkConstants.CLOUD_PHRASE, _password);
					PlayerPrefs.Save();
					SetUpUserController.isRestoreMode = true;
	                FadeSceneManager.s_instance.LoadScene(SceneNameConstants.NETWORK_CONNECTION_SCENE, 0.5f);
				}
				else
				{
					AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR_ATTENTION"));
				}
			break;
			case (int)HttpStatusCodeConstant.CONFLICT:
					AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_ERROR_USERID_AND_PASSWORD"));
			break;
			case (int)HttpStatusCodeConstant.REQUEST_TIMEOUT:
					AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_BACKUP_CAN_ONECE"));
			break;
			default:
			break;
		}
	}

	private void ErrorCheckRestoreData(BestHTTP.HTTPRequest request , BestHTTP.HTTPResponse response)
	{
		Debug.Log("pass here CompleteCheckRestoreData");
        AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR_ATTENTION"));
	}
}
