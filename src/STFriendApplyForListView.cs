/*
 * Shows the friend applications the player has sent. Enabling the view sets the title and fetches
 * the list. The success handler replaces the manager's list, updates the sent/limit count and
 * builds one row per entry, and each row calls back here to cancel. A cancel shows a dialog whose
 * OK clears the rows and fetches again. Disabling removes the rows and hides the empty-list text,
 * so the next enable starts from an empty scroll view.
 */
using System;
using UnityEngine;
using CLViews;
using BestHTTP;
using LitJson;
using Deer;

public class STFriendApplyForListView : MonoBehaviour
{
    [SerializeField] private CLScrollViewView _scrollView;
    [SerializeField] private GameObject _friendIconPrefab;
    [SerializeField] private CLTextView _friendNoText;

    private void OnEnable()
    {
        SingletonMonoBehaviour<STFriendSceneController>.Instance.ChangeTitleText("LOCALIZATION_FRIEND_APPLY_FOR");
        this.SendRequestFriendApplyForList();
    }

    private void OnDisable()
    {
        this.RemoveScrollViewContents();
        this.HideFriendNoText();
    }

    public void ShowFriendNoText()
    {
        _friendNoText.gameObject.SetActive(true);
    }

    public void HideFriendNoText()
    {
        _friendNoText.gameObject.SetActive(false);
    }

    private void SendRequestFriendApplyForList()
    {
        CLHttpRequest request = HttpRequestCreator.FriendApplyForUserListRequest(OnFriendApplyForUserListRequestSuccess, OnFriendApplyForUserListRequestFailed);
        request.send();
    }

    private void OnFriendApplyForUserListRequestSuccess(JsonData jd)
    {
        // Clearing before parsing makes each fetch replace the stored list instead of adding to
        // it.
        STModelManager<STFriendManager>.instance.ClearFriendApplyForUserList();
        // Parsing fills the list that is counted next as sent/limit: 3 entries with
        // applyForFriendCount 5 give 3/5.
        NetworkDataParser.ParseFriendApplyForUserListData(jd);

        //Update Count
        SingletonMonoBehaviour<STFriendSceneController>.Instance.ChangeCountText(STModelManager<STFriendManager>.instance.FriendApplyForUserList.Count.ToString() + "/" + STPlayer.instance.applyForFriendCount);

        // Rows are only appended here, so callers clear the scroll view first, as OnDisable and
        // the cancel dialog do.
        this.SetupFriendApplyForList();
    }

    private void OnFriendApplyForUserListRequestFailed(HTTPRequest request, HTTPResponse response)
    {
        Debug.LogError("SendFriendApplyForUserListRequestFailed");
    }

    public void SendCancelApplyRequest(int friendId)
    {
        CLHttpRequest request = HttpRequestCreator.CancelApplyRequest(friendId, OnCancelApplyRequestSuccess, OnCancelApplyRequestFailed);
        request.send();
    }

    private void OnCancelApplyRequestSuccess(JsonData jd)
    {
        

        // FR200 triggers nothing of its own; the dialog below appears for any status.
        string response = (string)jd["friend_apply_status"];
        switch (response)
        {
            case "FR200":
                break;
        }

        GameObject go = CLDialogController.Instance.ShowOkDialog("LOCALIZATION_FRIEND", "LOCALIZATION_FRIEND_CANCEL_APPLY", () =>
            {
                // Rows are cleared before refetching because SetupFriendApplyForList only appends.
                this.RemoveScrollViewContents();
                this.SendRequestFriendApplyForList();
            });

        CLDialogView dialogView = go.GetComponent<CLDialogView>();
        dialogView.SetCloseByOutsideTapEnable(false);
    }

    private void OnCancelApplyRequestFailed(HTTPRequest request, HTTPResponse response)
    {
        Debug.Log("pass here SendCancelApplyRequestFailed");
    }

    public void SetupFriendApplyForList()
    {
        // An empty list shows the empty-list text and builds no rows.
        if (STModelManager<STFriendManager>.instance.FriendApplyForUserList.Count <= 0)
        {
            this.ShowFriendNoText();
            return;
        }

        foreach (var item in STModelManager<STFriendManager>.instance.FriendApplyForUserList)
        {
            GameObject go = UnityEngine.Object.Instantiate(_friendIconPrefab);
            STFriendApplyForListIconView friendIconView = go.GetComponent<STFriendApplyForListIconView>();
            // Passing this lets the row's cancel button call SendCancelApplyRequest.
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
