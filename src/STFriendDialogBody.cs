/*
 * Sets up and shows the friend card, and shows the top label with the given text only when top is
 * non-empty; otherwise _top is left untouched.
 */
using UnityEngine;
using CLViews;

public class STFriendDialogBody : MonoBehaviour
{
    [SerializeField] private STFriendDetailView _friendIcon;
    [SerializeField] private GameObject _top;

    public void Setup(STFriend friendData, string top = "")
    {
        _friendIcon.Setup(friendData);
        _friendIcon.gameObject.SetActive(true);

        if (top != string.Empty)
        {
            _top.SetActive(true);
            _top.GetComponent<CLTextView>().SetText(top);
        }
    }
}
