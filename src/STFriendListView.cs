/*
 * Shows the player's friend list in a scroll view and handles removing friends and buying friend
 * slots with orbs. Enabling the view requests the list, and the success callback resets and
 * refills the friend manager's list, writes "count/max" to the scene controller and appends one
 * icon row per friend. Disabling destroys the rows and hides the empty-list text. Removing a
 * friend goes from a confirm dialog to a cancel request to a clear-and-reload on FR200. Slot
 * expansion opens an item-count dialog, sends the chosen orb count and, on EF200, applies the cost
 * and the new maximum locally.
 */
using System.Collections.Generic;
using BestHTTP;
using CLNetwork.HttpRequest;
using CLNetwork.Parser;
using CLViews;
using LitJson;
using UnityEngine;
	
public class STFriendListView : CLUIComponentView {
	
	[SerializeField]
	CLScrollViewView _scrollView;

	[SerializeField]
	GameObject _friendIconPrefab;

	[SerializeField]
	CLTextView _friendNoText;

	[SerializeField]
	GameObject _friendDialogBodyPrefab;

	CLDialogView _friendExpansionDialog;

	/// <summary>
	/// Holds the orb count from the last expansion request. It is set right after the request is
	/// sent, so the success callback can charge it and compute the added slots.
	/// </summary>
	int _consumptionOrbCount;

	void OnEnable () {
		this.SendRequestFriendList();
	}

	void OnDisable () {
		this.RemoveScrollViewContents();
		this.HideFriendNoText();
	}

	public void SendRequestFriendList () {
		CLHttpRequest request = HttpRequestCreator.FriendGetFriendListRequest(
			this.SendFriendGetFriendListRequestSuccess, this.SendFriendGetFriendListRequestFailed
		);
		request.send();
	}

	void SendFriendGetFriendListRequestSuccess(JsonData jd) {
		SingletonMonoBehaviour<STFriendSceneController>.Instance.ChangeTitleText("LOCALIZATION_FRIEND_LIST");
		// The list is cleared before parsing, so it reflects only this response.
		STModelManager<STFriendManager>.instance.ClearFriendList();
		NetworkDataParser.ParseFriendListData(jd);

		Debug.Log("friendNum == " + STModelManager<STFriendManager>.instance.FriendList.Count.ToString());
		Debug.Log("maxFriendNum == " + STPlayer.instance.maxFriendCount);
		SingletonMonoBehaviour<STFriendSceneController>.Instance.ChangeCountText(
			STModelManager<STFriendManager>.instance.FriendList.Count.ToString() + "/" + STPlayer.instance.maxFriendCount
		);
		this.SetupFriendListView();
	}
	void SendFriendGetFriendListRequestFailed(HTTPRequest request, HTTPResponse response) {
		Debug.LogError("SendFriendGetFriendListRequestFailed");
	}

	/// <summary>
	/// This method only appends rows, so callers that reload must clear the scroll content first.
	/// An empty list shows the no-friends text instead of rows.
	/// </summary>
	public void SetupFriendListView () {
		if (STModelManager<STFriendManager>.instance.FriendList.Count == 0) {
			this.ShowFriendNoText();
			return;
		}
			
		foreach (var friend in STModelManager<STFriendManager>.instance.FriendList) {
			STFriendListIconView view = Instantiate(_friendIconPrefab).GetComponent<STFriendListIconView>();

			view.Setup(friend.Value, this);
			_scrollView.scrollRect.content.GetComponent<CLVerticalListView>().AddChild(view.gameObject, false);
		}

	}

	public void ShowFriendNoText () {
		_friendNoText.gameObject.SetActive(true);
	}

	public void HideFriendNoText () {
		_friendNoText.gameObject.SetActive(false);
	}
	/// <summary>
	/// Destroy is deferred until the end of the frame, so the children can be destroyed while the
	/// content transform is being iterated.
	/// </summary>
	public void RemoveScrollViewContents () {
		foreach (Transform content in _scrollView.scrollRect.content.transform) {
			GameObject.Destroy(content.gameObject);
		}
	}

	public void OnClickCancelButton (int friendId) {
		// The body is configured on the prefab's own component before the prefab is passed to
		// ShowDialog.
		var dialogBody = _friendDialogBodyPrefab.GetComponent<STFriendDialogBody>();
		STFriend targetFriend = STModelManager<STFriendManager>.instance.FindFriendByFriendId(friendId);
		dialogBody.Setup(targetFriend,"LOCALIZATION_FRIEND_RELEASE_CONFIRMATION_MESSAGE");

		// The keys are the button label keys. Cancel only closes the dialog, and the release
		// button sends the cancel request for this friend.
		Dictionary<string, UnityEngine.Events.UnityAction> actions = new Dictionary<string, UnityEngine.Events.UnityAction>();
		actions.Add("LOCALIZATION_CANCEL", () => {
			CLDialogController.Instance.CloseCurrentDialog();
		});
		actions.Add("LOCALIZATION_ALERT_RELEASE", () => {
			this.SendRequestFriendCancel(friendId);
		});
		CLDialogController.Instance.ShowDialog("LOCALIZATION_FRIEND", _friendDialogBodyPrefab, actions);

	}

	public void SendRequestFriendCancel (int friendId) {
		CLHttpRequest request = HttpRequestCreator.FriendCancelRequest(
			friendId, this.SendFriendCancelRequestSuccess, this.SendFriendCancelRequestFailed);
		request.send();
	}
	void SendFriendCancelRequestSuccess(JsonData jd) {
		Debug.Log("pass here SendFriendCancelRequestSuccess");

		GameObject dialog;
		// Only FR200 is handled; any other status shows nothing.
		string statusCode = (string)jd["friend_apply_status"];
		switch (statusCode) {
		case "FR200":
			dialog = CLDialogController.Instance.ShowOkDialog("LOCALIZATION_FRIEND", "LOCALIZATION_FRIEND_CANCEL_COMPLETED", () => {
				this.RemoveScrollViewContents();
				this.SendRequestFriendList();
			});
			// Outside-tap closing is turned off for this dialog. Its OK callback clears the rows
			// and requests the list again, so the removed friend drops out.
			dialog.GetComponent<CLDialogView>().SetCloseByOutsideTapEnable(false);
			break;
		}


	}
	void SendFriendCancelRequestFailed(HTTPRequest request, HTTPResponse response) {
		Debug.Log("pass here SendFriendCancelRequestFailed");
	}

	public void OnClickFriendExpansion () {

		// The player is already at the configured cap ("max_friend_increase_count"), so no
		// expansion dialog is opened.
		if (STPlayer.instance.maxFriendCount == STServerConfigManager.instance.GetInt("max_friend_increase_count", 0)) {
			CLDialogController.Instance.ShowOkDialog("LOCALIZATION_EXPANSION_FRIEND_TITLE", "LOCALIZATION_EXPANSION_FRIEND_ERROR_1");
			return;
		}

		int setAddFriendCount = STServerConfigManager.instance.GetInt("friend_add_count_per_orb", 5);

		int setPriceNum= STServerConfigManager.instance.GetInt("friend_expansion_cost", 300);
		// Orbs needed to reach the cap, using integer division. For example, a cap of 100, a
		// current maximum of 50 and 5 slots per orb give (100 - 50) / 5 = 10 orbs, and the dialog
		// receives 10 * 300 = 3000 at the default cost.
		int maxAddCount = ( STServerConfigManager.instance.GetInt("max_friend_increase_count" , 0) - STPlayer.instance.maxFriendCount ) / setAddFriendCount;
		this._friendExpansionDialog = STDialogHelper.ShowItemCountDialog(
			"LOCALIZATION_EXPANSION_FRIEND_TITLE",
			string.Empty,
			0,
			string.Empty,
			(float)setAddFriendCount/(float)setPriceNum,
			this.OnClickOkButton,
			STPlayer.instance.maxFriendCount,
			setPriceNum,
			maxAddCount * setPriceNum,
			setPriceNum
		);
		this._friendExpansionDialog.extensionData.GetComponent<STSelectItemCountDialogBodyView>().ParameterLabel.SetText(
			"LOCALIZATION_FRIEND_FRAME",
			STServerConfigManager.instance.GetInt("max_friend_increase_count", 0)
			);
		this._friendExpansionDialog.extensionData.GetComponent<STSelectItemCountDialogBodyView>().SetOnCountChangeCallBack(
			(consumptionCount) => {
				this.OnChangeOKButtonInteractable(consumptionCount);
			}
		);

		// Button index 1 starts interactable only when the orb count is nonzero. After that, the
		// count-change callback above toggles it by whether the chosen count is nonzero.
		this._friendExpansionDialog.SetDialogButtonEnable(1, STModelManager<STItemManager>.instance.GetItemCount(ItemType.ORB) != 0);

	}
		
	public void OnChangeOKButtonInteractable (int consumptionCount) {
		this._friendExpansionDialog.GetDialogButtonByIndex(1).button.interactable = (consumptionCount != 0);
	}

	public void OnClickOkButton (int consumptionCount, int increaseFriendCount) {

		Debug.Log("consumptionCount == " + consumptionCount);
		// The button is switched off before the request goes out, so it can't be tapped again
		// while the request is pending.
		this._friendExpansionDialog.GetDialogButtonByIndex(1).button.interactable = false;

		this.SendFriendExpasionRequest(consumptionCount);
	}

	void SendFriendExpasionRequest (int consumptionOrbCount) {
		CLHttpRequest request = HttpRequestCreator.FriendExpansionRequest(
			consumptionOrbCount, this.OnFriendExpansionRequestSuccess, this.OnFriendExpansionRequestFailed);
		request.send();
		this._consumptionOrbCount = consumptionOrbCount;
	}

	void OnFriendExpansionRequestSuccess(JsonData jd) {

		string errorCode = string.Empty;
		string statusCode = (string)jd["extend_friend_count_status"];
		switch (statusCode) {
		case "EF200":
			errorCode = "LOCALIZATION_EXPANSION_FRIEND_FINISH";

			// Success is applied locally. For example, 2 orbs at 5 slots each remove 2 orbs and
			// raise maxFriendCount by 10, after which the count label is refreshed.
			STModelManager<STItemManager>.instance.AddItemCount((int)ItemType.ORB, -this._consumptionOrbCount);

			STPlayer.instance.maxFriendCount += this._consumptionOrbCount * STServerConfigManager.instance.GetInt("friend_add_count_per_orb", 0);

			SingletonMonoBehaviour<STFriendSceneController>.Instance.ChangeCountText(
				STModelManager<STFriendManager>.instance.FriendList.Count.ToString() + "/" + STPlayer.instance.maxFriendCount
			);

			break;
		case "EF401":
			errorCode = "LOCALIZATION_EXPANSION_FRIEND_ERROR_1";
			break;
		case "EF402":
			errorCode = "LOCALIZATION_INSUFFICIENT_ORB";
			break;
		// Any unlisted status shows the connection-error key, and every branch ends in the same OK
		// dialog.
		default:
			errorCode = "LOCALAZATION_CONNECTION_ERROR";
			break;
		}
		CLDialogController.Instance.ShowOkDialog("LOCALIZATION_EXPANSION_FRIEND", errorCode);
	}
	void OnFriendExpansionRequestFailed(HTTPRequest request, HTTPResponse response) {
		Debug.Log("pass here SendFriendExpansionRequestFailed");
	}

}
