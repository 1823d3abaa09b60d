/*
 * Shows the player's own ID in spaced groups and lets them copy it to the Android clipboard or
 * search for another user by the ID typed into the input field. Clicking search first asks the
 * friend manager whether the player may still apply. If not, an OK dialog is shown, and its
 * callback clears the field and re-activates the search button. Otherwise the typed text goes into
 * a friend search request, whose success callback maps the returned status code to a dialog
 * message and parses the response only on FR200.
 */
using BestHTTP;
using CLNetwork.HttpRequest;
using CLNetwork.Parser;
using CLViews;
using LitJson;
using UnityEngine;


public class STFSSearchFriendMainViewView : CLUIComponentView {

	[SerializeField]
	CLTextView _SearchTitleText;
	public CLTextView SearchTitleText {
		get { return _SearchTitleText; }
		set { _SearchTitleText = value; }
	}

	[SerializeField]
	CLTextView _UserIDTitleText;
	public CLTextView UserIDTitleText {
		get { return _UserIDTitleText; }
		set { _UserIDTitleText = value; }
	}

	[SerializeField]
	CLTextView _UserIDNumText;
	public CLTextView UserIDNumText {
		get { return _UserIDNumText; }
		set { _UserIDNumText = value; }
	}

	[SerializeField]
	CLButtonView _CopyButton;
	public CLButtonView CopyButton {
		get { return _CopyButton; }
		set { _CopyButton = value; }
	}

	[SerializeField]
	CLTextView _IDSearchExplainText;
	public CLTextView IDSearchExplainText {
		get { return _IDSearchExplainText; }
		set { _IDSearchExplainText = value; }
	}

	[SerializeField]
	CLImageView _IndicatorImage;
	public CLImageView IndicatorImage {
		get { return _IndicatorImage; }
		set { _IndicatorImage = value; }
	}

	[SerializeField]
	CLTextView _UserIDTitleText_2;
	public CLTextView UserIDTitleText_2 {
		get { return _UserIDTitleText_2; }
		set { _UserIDTitleText_2 = value; }
	}

	[SerializeField]
	CLInputFieldView _CLInputField;
	public CLInputFieldView CLInputField {
		get { return _CLInputField; }
		set { _CLInputField = value; }
	}

	[SerializeField]
	CLButtonView _SearchButton;
	public CLButtonView SearchButton {
		get { return _SearchButton; }
		set { _SearchButton = value; }
	}

	[SerializeField]
	GameObject _FriendSearchResultBodyPrefab;

	void Awake () {

	}

	void Start () {
		this.SetupIDNumText();
	}

	/// <summary>
	/// Splits the username into groups with spaces: "123456789" becomes "123 456789" and then "123
	/// 456 789". The second Insert indexes into the already-lengthened string, so the username
	/// needs at least six characters or String.Insert throws ArgumentOutOfRangeException.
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
				_CLInputField.SetText(string.Empty);
				_SearchButton.SetButtonActive(true);
			});
			return;
		}

		string userNum = _CLInputField.GetText();
		Debug.Log("Input Friend text ==" + userNum);
		this.SearchFriendRequest(userNum);
	}


	/// <summary>
	/// Unlike the search path, this method localizes its message itself and shows it with an empty
	/// title. The OK callback re-activates the copy button.
	/// </summary>
	public void OnClickCopyButton () {
		var copyeRequesttedText = STUserHelper.GetUserName();
		var localizedText = CLLanguageManager.GetInstance().GetLocalizedText("LOCALIZATION_COPY_TEXT");
		this.ExportString(copyeRequesttedText);
		CLDialogController.Instance.ShowOkDialog(string.Empty, localizedText, () => {
			_CopyButton.SetButtonActive(true);
		});
	}

	/// <summary>
	/// Goes through Unity's Android bridge. It fetches the current activity, then on that
	/// activity's UI thread gets the clipboard service and sets a plain-text ClipData labelled
	/// "clip text" that holds exportData.
	/// </summary>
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


	void SearchFriendRequest (string targetUserName) {
		CLHttpRequest request = HttpRequestCreator.FriendSearchRequest(
			targetUserName, this.SendFriendSearchRequestSuccess, this.SendFriendSearchRequestFailed
		);
		request.SetErrorDialogTitle("LOCALIZATION_FRIEND_SEARCH");
		request.send();
	}

	/// <summary>
	/// FR200 only hands the JSON to the parser and returns without showing a dialog. FR400 and
	/// FR402 to FR404 each pick a message key. Any other status leaves the text empty, so the
	/// dialog shows just the title.
	/// </summary>
	void SendFriendSearchRequestSuccess (JsonData jd) {
		string dialogTitle = "LOCALIZATION_FRIEND_SEARCH";
		string localizedText = string.Empty;
		string searchStatus = (string)jd[NetworkConstants.FRIEND_SEARCHSTATUS];
		switch (searchStatus) {
		case "FR200":
			NetworkDataParser.ParseFriendSearchRequest(jd);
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
		
}
