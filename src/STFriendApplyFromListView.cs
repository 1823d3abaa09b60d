/*
 * Shows the friend applications the player has received and lets each one be approved or denied.
 * Enabling sets the title and fetches the list. The success handler replaces the manager's list,
 * blanks the count text, updates the root friend badge and builds one row per entry, and each row
 * calls back here. Approval and denial post to the server, pick a dialog message from
 * friend_apply_status and lower the badge on FR200; OK on that dialog clears the rows and fetches
 * again. Disabling removes the rows and hides the empty-list text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CLViews;
using Deer;
using BestHTTP;
using LitJson;

public class STFriendApplyFromListView : CLUIComponentView
{
    [SerializeField] private CLScrollViewView _scrollView;
    [SerializeField] private GameObject _friendIconPrefab;
    [SerializeField] private CLTextView _friendNoText;

    private void OnEnable()
    {
        SingletonMonoBehaviour<STFriendSceneController>.Instance.ChangeTitleText("LOCALIZATION_FRIEND_APPLY_FROM");
        SendRequestFriendApplyFromList();
    }

    private void OnDisable()
    {
        // Clearing here lets the next OnEnable build rows into an empty scroll view.
        RemoveScrollViewContents();
        HideFriendNoText();
    }

    public void ShowFriendNoText()
    {
        _friendNoText.gameObject.SetActive(true);
    }

    public void HideFriendNoText()
    {
        _friendNoText.gameObject.SetActive(false);
    }

    private void SendRequestFriendApplyFromList()
    {
        CLHttpRequest request = HttpRequestCreator.FriendApplyFromUserListRequest(OnFriendApplyFromUserListRequestSuccess, OnFriendApplyFromUserListRequestFailed);
        request.send();
    }

    private void OnFriendApplyFromUserListRequestSuccess(JsonData jd)
    {
        // Clearing before parsing makes each fetch replace the stored list.
        STModelManager<STFriendManager>.instance.ClearFriendApplyFromUserList();
        NetworkDataParser.ParseFriendApplyFromUserListData(jd);

        // This view shows no count, so the shared count text is blanked.
        SingletonMonoBehaviour<STFriendSceneController>.Instance.ChangeCountText(string.Empty);
        SetupFriendListView();
    }

    private void OnFriendApplyFromUserListRequestFailed(HTTPRequest request, HTTPResponse response)
    {
        Debug.LogError("SendFriendApplyFromUserListRequestFailed");
    }
    
    public void SendApprovalRequest(int friendId)
    {
        CLHttpRequest request = HttpRequestCreator.FriendApprovalRequest(friendId, OnFriendApprovalRequestSuccess, OnFriendApprovalRequestFailed);
        request.send();
    }

    private void OnFriendApprovalRequestSuccess(JsonData jd)
    {
        Debug.Log("pass here SendFriendApprovalRequestSuccess");

        // Any status not matched below keeps this unexpected-error key, FR402 included.
        string message = "LOCALIZATION_UNEXPECTED_ERROR_MESSAGE";

        string response = (string)jd["friend_apply_status"];
        switch (response)
        {
            //FR_402->Not apply
            case "FR402":
                break;

            //FR_403->Friend count upper limit
            case "FR403":
                message = "LOCALIZATION_FRIEND_UPPER_LIMIT_MESSAGE";
                break;

            //FR_405->The friend already exist
            case "FR405":
                message = "LOCALIZATION_FRIEND_APPROVED_ERROE_MESSAGE";
                break;

            case "FR200":
                message = "LOCALIZATION_FRIEND_APPROVED_MESSAGE";
				// Only a successful approval lowers the received-applications badge.
				SingletonMonoBehaviour<STFriendSceneController>.Instance.DecrementApplyFromBadgeCount();
                break;
        }

        GameObject go = CLDialogController.Instance.ShowOkDialog("LOCALIZATION_FRIEND", message, () =>
        {
            // Rows are cleared first because SetupFriendListView only appends.
            this.RemoveScrollViewContents();
            this.SendRequestFriendApplyFromList();
        });

        CLDialogView dialogView = go.GetComponent<CLDialogView>();
        dialogView.SetCloseByOutsideTapEnable(false);
    }

    private void OnFriendApprovalRequestFailed(HTTPRequest request, HTTPResponse response)
    {
        Debug.Log("pass here SendFriendApprovalRequestFailed");
    }

    public void SendDenyRequest(int friendId)
    {
        CLHttpRequest request = HttpRequestCreator.FriendDenyRequest(friendId, OnFriendDenyRequestSuccess, OnFriendDenyRequestFailed);
        request.send();
    }

    private void OnFriendDenyRequestSuccess(JsonData jd)
    {
        Debug.Log("pass here SendFriendDenyRequestSuccess");

        // Here the message is resolved through Localization.Get before it is shown; any status
        // other than FR200 keeps the unexpected-error text.
        string message = Localization.Get("LOCALIZATION_UNEXPECTED_ERROR_MESSAGE", true);

        string response = (string)jd["friend_apply_status"];
        switch (response)
        {
            case "FR200":
                message = Localization.Get("LOCALIZATION_FRIEND_REJECTED_MESSAGE", true);
				// A successful denial lowers the badge, as an approval does.
				SingletonMonoBehaviour<STFriendSceneController>.Instance.DecrementApplyFromBadgeCount();
                break;
        }

        GameObject go = CLDialogController.Instance.ShowOkDialog("LOCALIZATION_FRIEND", message, () =>
        {
            this.RemoveScrollViewContents();
            this.SendRequestFriendApplyFromList();
        });

        CLDialogView dialogView = go.GetComponent<CLDialogView>();
        dialogView.SetCloseByOutsideTapEnable(false);
    }

    private void OnFriendDenyRequestFailed(HTTPRequest request, HTTPResponse response)
    {
        Debug.Log("pass here SendFriendDenyRequestFailed");
    }

    public void SetupFriendListView()
    {
        // An empty list shows the empty-list text and returns before the root badge is set.
        if (STModelManager<STFriendManager>.instance.FriendApplyFromUserList.Count <= 0)
        {
            ShowFriendNoText();
            return;
        }


        Debug.Log("check STFriendManager.instance.FriendApplyFromUserList.Count "+ STModelManager<STFriendManager>.instance.FriendApplyFromUserList.Count);
        // The root badge is set to the number of received applications: 4 entries give a badge of
        // 4.
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetFriendBadgeCount(STModelManager<STFriendManager>.instance.FriendApplyFromUserList.Count);

        foreach (KeyValuePair<string, STFriend> item in STModelManager<STFriendManager>.instance.FriendApplyFromUserList)
        {
            GameObject go = Instantiate(_friendIconPrefab);
            STFriendApplyFromListIconView friendIconView = go.GetComponent<STFriendApplyFromListIconView>();
            // Passing this lets the row's approve and deny buttons reach SendApprovalRequest and
            // SendDenyRequest.
            friendIconView.Setup(item.Value, this);
            _scrollView.scrollRect.content.GetComponent<CLVerticalListView>().AddChild(friendIconView.gameObject);
        }
    }

    public void RemoveScrollViewContents()
    {
        // Destroy takes effect at the end of the frame, so the child list does not change while
        // this loop walks it.
        foreach (Transform tr in _scrollView.scrollRect.content.transform)
        {
            Destroy(tr.gameObject);
        }
    }
}
