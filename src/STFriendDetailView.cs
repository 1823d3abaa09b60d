/*
 * Fills the shared friend card. User details go through the base view, with the friend's icon and
 * honorary title looked up by id. The optional last-login and total-score texts are then set only
 * when those fields are assigned.
 */
using UnityEngine;
using CLViews;
using Deer;

public class STFriendDetailView : STUserDetailView
{
    [SerializeField] private CLTextView _totalScoreText;
    [SerializeField] protected CLTextView _lastLoginText;

    public CLTextView totalScoreText
    {
        set
        {
            _totalScoreText = value;
        }

        get
        {
            return _totalScoreText;
        }
    }

    public CLTextView lastLoginText
    {
        set
        {
            _lastLoginText = value;
        }

        get
        {
            return _lastLoginText;
        }
    }

    public void Setup(STFriend friendData)
    {
        base.Setup(friendData, STModelManager<STIconMaster>.instance.FindIconById(friendData.iconId),
            STModelManager<STHonoraryMaster>.instance.FindHonoraryById(friendData.honoraryId));

        // Unity's bool check skips a field that is unassigned or destroyed, so a prefab may leave
        // either text out.
        if (_lastLoginText)
        {
            _lastLoginText.SetText("LOCALIZATION_LAST_LOGIN_AT", STTimeHelper.GetLastLoginString(friendData.lastLogin));
        }

        if (_totalScoreText)
        {
            _totalScoreText.SetText(friendData.totalScore.ToString());
        }
    }
}
