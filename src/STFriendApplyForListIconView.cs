/*
 * A row in the sent-applications list that keeps its friend id and owning list view, and forwards
 * a cancel-button press to that view's SendCancelApplyRequest.
 */
using UnityEngine;
using CLViews;

public class STFriendApplyForListIconView : STFriendDetailView
{
    private int _friendId;

    [SerializeField] private CLButtonView _cancelApplyButton;

    private STFriendApplyForListView _parent;

    public void Setup(STFriend friendData, STFriendApplyForListView parent)
    {
        _friendId = friendData.friendId;
        _parent = parent;
        this.Setup(friendData);
    }

    public void OnClickCancelApplyButton()
    {
        _parent.SendCancelApplyRequest(_friendId);
    }
}
