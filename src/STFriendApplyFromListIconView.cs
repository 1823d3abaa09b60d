/*
 * A row in the received-applications list that keeps its friend id and owning list view, and
 * forwards the deny and approval button presses to that view's SendDenyRequest and
 * SendApprovalRequest.
 */
using UnityEngine;
using CLViews;

public class STFriendApplyFromListIconView : STFriendDetailView
{
    private int _friendId;

    [SerializeField] private CLButtonView _denyButton;
    [SerializeField] private CLButtonView _approvalButton;

    private STFriendApplyFromListView _parent;

    public void Setup(STFriend friendData, STFriendApplyFromListView parent)
    {
        _friendId = friendData.friendId;
        _parent = parent;
        this.Setup(friendData);
    }

    public void OnClickDenyButton()
    {
        _parent.SendDenyRequest(_friendId);
    }

    public void OnClickApprovalButton()
    {
        _parent.SendApprovalRequest(_friendId);
    }
}
