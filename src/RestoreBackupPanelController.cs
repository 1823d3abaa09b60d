/*
 * Restores a backup in two requests. RestoreBackUpButton shows a selection alert with
 * RequestRestore as its callback; that sends the entered ID and password, parses the reply into
 * user data, then sends a second request with the same credentials. Its success shows a completed
 * alert that moves to the list scene, and a failure in either request shows the restore-failed
 * alert.
 */
using UnityEngine;
using BestHTTP;

public class RestoreBackupPanelController : MonoBehaviour {

    public UILabel _userIDLabel;

    public UILabel _passwordLabel;

    public void RequestRestore()
    {
        var request = HttpRequestConnector.RestoreBackupDataRequest(_userIDLabel.text, _passwordLabel.text, GetRestoreData, GetRestoreDataError);
        request.send();
    }

    public void GetRestoreData(LitJson.JsonData jd)
    {
        string json = LitJson.JsonMapper.ToJson(jd);
        // Parsing happens before the second request, and that request's error handler only shows
        // an alert.
        NetworkDataParser.ParseUserData(json);
        CallBackSuccess();
    }

    public void GetRestoreDataError(HTTPRequest request, HTTPResponse response)
    {
		string text = string.Empty; 
		text = Localization.Get("LOCALAZATION_RESTORE_FAILD");

		AlertController.CreateConsentAlert(text);
    }

    public void CallBackSuccess()
    {
        var request = HttpRequestConnector.CallbackRestorateBackupDataRequest(_userIDLabel.text, _passwordLabel.text, Success, Error);
        request.send();
    }

    private void Success(LitJson.JsonData jd)
    {
		string text = Localization.Get("LOCALAZATION_RESTORE_COMPLETED");	

		AlertController.CreateConsentAlert(text, MoveScene, true);
    }

    private void Error(HTTPRequest request, HTTPResponse response)
    {   	
		string text = Localization.Get("LOCALAZATION_RESTORE_FAILD");	
		AlertController.CreateConsentAlert(text);
    }

    public void RestoreBackUpButton()
    {
		string text = Localization.Get("LOCALAZATION_RESTORE");

		AlertController.CreateSelectionAlert(text, RequestRestore);
    }

    private void MoveScene()
    {
		// Leaves for the list scene through the fade manager.
		FadeSceneManager.s_instance.LoadScene (SceneNameConstants.LIST_SCENE, 1f);
    }
}
