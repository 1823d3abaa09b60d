/*
 * Search tab of the friend screen: shows the player's ID in spaced groups, copies it to the
 * Android clipboard and searches for a user by the typed ID. On FR200 the response is parsed and
 * the manager's FriendSearchData is shown in a confirm dialog, whose apply button sends a friend
 * application for that username. Other search and apply statuses map to message keys in OK
 * dialogs. Enabling the tab blanks the count label and sets the scene title.
 */
using System.Collections.Generic;
using BestHTTP;
using CLNetwork.HttpRequest;
using CLNetwork.Parser;
using CLViews;
using LitJson;
using UnityEngine;


public class STFriendSearchView : CLUIComponentView {

	[SerializeField]
	CLTextView _UserIDNumText;

	[SerializeField]
	CLInputFieldView _CLInputField;

	[SerializeField]
	CLButtonView _SearchButton;

	[SerializeField]
	CLButtonView _CopyButton;

	[SerializeField]
	GameObject _dialogBodyPrefab;

	// Use this for initialization
	void Start () {
		this.SetupIDNumText();
	}

	public void OnEnable () {

		SingletonMonoBehaviour<STFriendSceneController>.Instance.ChangeCountText(string.Empty);
		SingletonMonoBehaviour<STFriendSceneController>.Instance.ChangeTitleText("LOCALIZATION_FRIEND_SEARCH");
	}
		
	/// <summary>
	/// The second Insert counts the space added by the first, so "123456789" becomes "123 456 789".
	/// A username shorter than six characters makes the second Insert throw.
	/// </summary>
	void SetupIDNumText () {

		var userNum = STPlayer.instance.playerData.username;
		userNum = userNum.Insert(3, " ");
		userNum = userNum.Insert(7, " ");
		_UserIDNumText.SetText(userNum);
	}

	public void OnClickSearchButton () {
		if ( !STModelManager<STFriendManager>.instance.CheckApplyForUserNum() ) {
			var title = "LOCALIZATION_FRIEND_REQUEST";
			var text = "LOCALIZATION_FRIEND_APPLY_ERROR_MESSAGE";
			CLDialogController.Instance.ShowOkDialog(title, text, () => {
				// When applying is refused, the OK callback puts the key string
				// "LOCALIZATION_FRIEND_SEARCH" into the input field and re-activates the search
				// button.
				_CLInputField.SetText("LOCALIZATION_FRIEND_SEARCH");
				_SearchButton.SetButtonActive(true);
			});
			return;
		}

		string userNum = _CLInputField.GetText();
		Debug.Log("Input Friend text ==" + userNum);
		this.SearchFriendRequest(userNum);
	}


	public void OnClickCopyButton () {
		var localizeKey = "LOCALIZATION_COPY_TEXT";
		// Copies the raw username, without the spaces added for display.
		this.ExportString(STPlayer.instance.playerData.username);
		CLDialogController.Instance.ShowOkDialog("LOCALIZATION_FRIEND_COPY", localizeKey, () => {
			_CopyButton.SetButtonActive(true);
		});
	}

	void ExportString(string exportData) {
		var androidPlugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var activity = androidPlugin.GetStatic<AndroidJavaObject>("currentActivity");

		activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
			var clipboard = activity.Call<AndroidJavaObject>("getSystemService", "clipboard");
			var clipData = new AndroidJavaClass("android.content.ClipData");
			var clip = clipData.CallStatic<AndroidJavaObject>("newPlainText", "clip text", exportData);
			clipboard.Call("setPrimaryClip", clip);
		}));
	}



	void CopyTextToClipboard (string text) {
		GUIUtility.systemCopyBuffer = text;
	}


	void SearchFriendRequest (string targetUserName) {
		CLHttpRequest request = HttpRequestCreator.FriendSearchRequest(
			targetUserName, this.SendFriendSearchRequestSuccess, this.SendFriendSearchRequestFailed
		);
		request.SetErrorDialogTitle("LOCALIZATION_FRIEND_SEARCH");
		request.send();
	}

	void SendFriendSearchRequestSuccess (JsonData jd) {
		string dialogTitle = "LOCALIZATION_FRIEND_SEARCH";
		string localizedText = string.Empty;
		string searchStatus = (string)jd[NetworkConstants.FRIEND_SEARCHSTATUS];
		switch (searchStatus) {
		case "FR200":
			NetworkDataParser.ParseFriendSearchRequest(jd);
			// Only FR200 opens the result dialog. FR400 and FR402 to FR404 pick a message key, and
			// any other status leaves the message empty.
			this.ShowFriendSearchResultDialog();
			return;
		case "FR400":
			localizedText = "LOCALIZATION_FRIEND_NOT_FOUND";
			break;
		case "FR402":
			localizedText = "LOCALIZATION_FRIEND_APPLY_ERROR_1";
			break;
		case "FR403":
			localizedText = "LOCALIZATION_FRIEND_APPLY_ERROR_2";
			break;
		case "FR404":
			localizedText = "LOCALIZATION_FRIEND_APPLY_ERROR_3";
			break;
		}

		CLDialogController.Instance.ShowOkDialog(dialogTitle, localizedText);

	}
		
	void SendFriendSearchRequestFailed (HTTPRequest request, HTTPResponse response) {
	}
		
	void ShowFriendSearchResultDialog () {
		// Uses the friend manager's FriendSearchData, which is read after ParseFriendSearchRequest
		// in the FR200 branch.
		_dialogBodyPrefab.GetComponent<STFriendDialogBody>().Setup(STModelManager<STFriendManager>.instance.FriendSearchData,"LOCALIZATION_FRIEND_APPLY_FOR_CONFIRMATION_MESSAGE");

		Dictionary<string, UnityEngine.Events.UnityAction> actions = new Dictionary<string, UnityEngine.Events.UnityAction>();
		actions.Add("LOCALIZATION_CANCEL", this.OnClickCancelButton);
		actions.Add("LOCALIZATION_ALERT_APPLY_FOR", this.OnClickApplyButton);
		CLDialogController.Instance.ShowDialog("LOCALIZATION_FRIEND_SEARCH", _dialogBodyPrefab, actions);

	}

	void OnClickApplyButton () {
		this.SendRequestApply();
	}
	void OnClickCancelButton () {
		CLDialogController.Instance.CloseCurrentDialog();

	}
	public void SendRequestApply () {
		// Applies to the username from the last successful search, not to the text currently in
		// the input field.
		CLHttpRequest request = HttpRequestCreator.FriendApplyRequest(
			STModelManager<STFriendManager>.instance.FriendSearchData.username, this.SendFriendApplyRequestSuccess, this.SendFriendApplyRequestFailed);
		request.send();
	}
	void SendFriendApplyRequestSuccess(JsonData jd) {
		Debug.Log("pass here SendFriendApplyRequestSuccess");
		string errorCode = string.Empty;
		string statusCode = (string)jd["friend_apply_status"];
		// FR200 and FR402 to FR404 map to message keys; an unlisted status shows the dialog with
		// an empty message.
		switch (statusCode) {
		case "FR402":
			errorCode = "LOCALIZATION_FRIEND_APPLY_ERROR_1";
			break;
		case "FR403":
			errorCode = "LOCALIZATION_FRIEND_APPLY_ERROR_2";
			break;
		case "FR404":
			errorCode = "LOCALIZATION_FRIEND_APPLY_ERROR_3";
			break;
		case "FR200":
			errorCode = "LOCALIZATION_FRIEND_APPLIED_MESSAGE";
			break;
		}
		CLDialogController.Instance.ShowOkDialog("LOCALIZATION_FRIEND_SEARCH", errorCode);
	}
	void SendFriendApplyRequestFailed(HTTPRequest request, HTTPResponse response) {
	}

}
