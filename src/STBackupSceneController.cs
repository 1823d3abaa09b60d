/*
 * Runs the restore-from-backup screen. Start shows a warning dialog. The restore button reads the
 * user id and password, turns away empty input or the name of the account already in use, and asks
 * for confirmation. After confirmation it chains three requests, each started from the previous
 * one's success callback: a maintenance check, a csrf token fetch that stores the token and public
 * key, and a backup-data check. The credentials are captured into fields at click time and read
 * again by the last callback, which hands them to the root scene manager to move to the restore
 * flow.
 */
using System;
using BestHTTP;
using CLViews;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;


public class STBackupSceneController : STSceneController<STBackupSceneController>
{
	[SerializeField]
	CLInputFieldView userIdView;
	[SerializeField]
	CLInputFieldView passwordView;

    private String _username;
	private String _password;

	public override void Awake()	
	{
		// Only the registered singleton survives: a duplicate component destroys itself and
		// returns before base setup runs.
		if(this != SingletonMonoBehaviour<STBackupSceneController>.Instance)
		{
			Destroy(this);
			return;
		}
        base.Awake();
    }

    // Use this for initialization
    void Start ()
    {
        // Tapping outside is disabled, so the warning closes only through its OK button.
        CLDialogView dialog = CLDialogController.Instance.ShowOkDialog("LOCALIZATION_CAUTION","LOCALIZATION_RESTORE_WARNING_TEXT").GetComponent<CLDialogView>();
        dialog.SetCloseByOutsideTapEnable(false);
    }
	/** [FUNCTION] データ復帰するボタンが押下された際に実行される */
	public void OnClickDataRestoreButton()
	{
        Debug.Log("pass here SendRequestCsrfToken");
		// Kept in fields rather than locals because CompleteCheckRestoreData reads them after
		// several network round trips.
		_username = userIdView.GetText();
		_password = passwordView.GetText();

		if(!ValidateText())
		{
			CLDialogController.Instance.ShowOkDialog(" ", "LOCALAZATION_SEND_INPUT_ALL");
			return;
		}
		// Restoring into the account that is already in use is refused before any request is sent.
		if(_username == STUserHelper.GetUserName())
		{
			CLDialogController.Instance.ShowOkDialog(" ", "LOCALIZATION_ERROR_RESTORE_CURRENT_ACCOUNT");
			return;
		}
		// MaintenanceRequest runs only when the user confirms; passing null means cancelling does
		// nothing further.
		CLDialogController.Instance.ShowOkCancelDialog(" ", Localization.Get("LOCALAZATION_RESTORE",true), MaintenanceRequest, null);
	}
	
	/** [FUNCTION] 入力されたテキストが正常かチェックする */
	Boolean ValidateText()
	{
		// Both values must be non-null and non-empty; there is no trimming, so a username of one
		// space passes.
		if(_username == null || _username == string.Empty)
		{
			return false;
		}
		if(_password == null || _password == string.Empty)
		{
			return false;
		}

		return true;
	}

	/** [FUNCTION] サーバメンテナンス中かどうかチェックするリクエストを送る */
	void MaintenanceRequest()
	{
		CLHttpRequest req = HttpRequestCreator.CheckMaintenanceRequest(MaintenanceRequestSuccess,MaintenanceRequestError);
		req.send();
	}

	/** [FUNCTION] サーバメンテナンス中かどうかのリクエストを送った際の、成功時の処理 */
	void MaintenanceRequestSuccess(JsonData jd)
	{
		Boolean isMaintenance = false;
		// The cast expects "is_maintenance" to hold a JSON boolean.
		isMaintenance = (Boolean)jd["is_maintenance"];
		CheckMaintenance(isMaintenance);
	}

	/** [FUNCTION] サーバメンテナンス中かどうかのリクエストを送った際の、エラー時の処理 */
	void MaintenanceRequestError(HTTPRequest request, HTTPResponse response)
	{
	}

	/** [FUNCTION] サーバがメンテナンス中かどうか */
	private void CheckMaintenance(bool isMaintenance)
	{
		if (isMaintenance)
		{
			// During maintenance the only way out is OK, which restarts the game, because tapping
			// outside is disabled.
			CLDialogView dialog = CLDialogController.Instance.ShowOkDialog(" ", "LOCALAZATION_MAINTENANCE_ALERT_TEXT",(() =>SingletonMonoBehaviour<STRootSceneManager>.instance.RestartGame())).GetComponent<CLDialogView>();
			dialog.SetCloseByOutsideTapEnable(false);
			return;
		}
		else
		{
            // The request creator is seeded with the locally stored token before the fresh token
            // is requested.
            HttpRequestCreator.csrftoken = STUserHelper.GetCsrftoken();
            this.SendRequestCsrfToken();

        }
	}

	/** [FUNCTION] csrftokenを取得するリクエストを送る */
	private void SendRequestCsrfToken()
	{
		CLHttpRequest req = HttpRequestCreator.CsrfTokenRequest(this.SendGetCsrftokenRequestSuccess, this.SendGetCsrftokenRequestError);
		req.send();
	}

	/** [FUNCTION] csrftokenを取得するリクエストを送信した際の、成功時の処理 */
	private void SendGetCsrftokenRequestSuccess(JsonData jd)
	{
		// The new token replaces the shared one and is also persisted, so the backup check sent
		// next goes out with it.
		string csrftoken = (string)(jd["csrftoken"]);
        HttpRequestCreator.csrftoken = csrftoken;

		STUserHelper.SetCsrftoken(csrftoken);

		//公開鍵をローカルに保存
		string public_key = (string)(jd["public_key"]);
		STUserHelper.SetPublicKey(public_key);

        // The backup check starts only after the token and public key are stored.
        this.SendCheckRestoreData();
    }

	/** [FUNCTION] csrftokenを取得するリクエストを送信した際の、エラー時の処理 */
	private void SendGetCsrftokenRequestError(HTTPRequest request, HTTPResponse response)
	{
	}

    /** [FUNCTION] 1ヶ月以内に復帰しているかどうか */
    private void SendCheckRestoreData()
    {
        Debug.Log("chekc path here : OnClickRestoreButton");
        //GOOGLE_ANALYTICS
		DataUtility.GoogleAnalyticsLogEvent(STSceneNameConstants.START_SCENE, "OnClickButton", 
			"Restore", 1);
        // The analytics event is logged before the request, so it is counted even if the check
        // fails.
        CLHttpRequest req = HttpRequestCreator.CheckBackupDataRequest(_username, CompleteCheckRestoreData, ErrorCheckRestoreData);

        req.send();
    }


    /** [FUNCTION] サーバとの接続処理に成功した際に実行される処理 */
    void CompleteCheckRestoreData(JsonData jd)
	{	

		// "switch" carries a status value compared against HttpStatusCodeConstant. "result"
		// matters only in the OK case. Any status other than the three listed shows nothing.
		Boolean result = (Boolean)jd["result"];
		int statusSwitch = (int)jd["switch"];

		switch (statusSwitch)
		{
			case (int)HttpStatusCodeConstant.CONFLICT:
				// CONFLICT shows the wrong-user-id-and-password dialog.
				CLDialogController.Instance.ShowOkDialog(" ", "LOCALAZATION_ERROR_USERID_AND_PASSWORD");
				break;

			case (int)HttpStatusCodeConstant.REQUEST_TIMEOUT:
				CLDialogController.Instance.ShowOkDialog(" ", "LOCALAZATION_BACKUP_CAN_ONECE");
				break;

			case (int)HttpStatusCodeConstant.OK:
				if(result)
				{

					//復旧したユーザ名でリストアする
                    Debug.Log("_username : " + _username);
                    // Both credentials captured at click time go to the root scene manager, which
                    // takes over from here.
                    SingletonMonoBehaviour<STRootSceneManager>.instance.MoveNetWorkConnectionSceneWithRestore(_username,_password);
				}
				else
				{
					CLDialogController.Instance.ShowOkDialog(" ", "LOCALAZATION_CONNECTION_ERROR_ATTENTION");
				}
				
				break;
		}
	}

	/** [FUNCTION] サーバとの接続処理に失敗した際に実行される処理 */
	void ErrorCheckRestoreData(HTTPRequest request, HTTPResponse response)
	{
	}

    public void OnCancel()
    {
        Debug.Log("chekc path here : OnClickCancelButton");
        // Cancel delegates to the root manager's back-button handling.
        SingletonMonoBehaviour<STRootSceneManager>.instance.OnClickBackButton();
    }
	

}
