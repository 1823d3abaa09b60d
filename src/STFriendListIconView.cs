/*
 * A friend-list row that keeps its friend id and owning list, and forwards a cancel-button press
 * to that list's OnClickCancelButton.
 */
using UnityEngine;
using CLViews;

public class STFriendListIconView : STFriendDetailView
{
    private int _friendId;

    [SerializeField] private CLButtonView _cancelButton;

    private STFriendListView _parent;

    public void Setup(STFriend friendData, STFriendListView parent)
    {
        _friendId = friendData.friendId;
        _parent = parent;
        this.Setup(friendData);
    }

    public void OnClickFriendCancelButton()
    {
        _parent.OnClickCancelButton(_friendId);
    }
}
