/*
 * Holds the home screen's badge views and sets their counts. The Set methods replace one badge's
 * count. The Add methods add a delta, which may be negative, to the current count, and the play
 * and video reward adds also apply it to the summary reward badge.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CLViews;

public class STHomeBadgeController : MonoBehaviour{
    [SerializeField] private CLBadgeView _newsBadge;
    [SerializeField] private CLBadgeView _mailBadge;
    [SerializeField] private CLBadgeView _rewardBadge;
    [SerializeField] private CLBadgeView _missionBadge;

    [SerializeField] private CLBadgeView _loginRewardBadge;
    [SerializeField] private CLBadgeView _playRewardBadge;
    [SerializeField] private CLBadgeView _videoRewardBadge;

    public void SetNewsBadgeCount( int count ) {
        _newsBadge.SetCount(count);
    }

    public void SetMailBadgeCount( int count ) {
        _mailBadge.SetCount(count);
    }

    public void SetRewardBadgeCount( int count ) {
        // Setting this does not touch the sub-badges, and the sub-badge setters do not touch this
        // one, so only the Add paths keep them in step.
        _rewardBadge.SetCount(count);
    }

    public void SetMissionBadgeCount( int count ) {
        _missionBadge.SetCount(count);
    }

    public void SetLoginRewardBadgeCount( int count ) {
        _loginRewardBadge.SetCount(count);
    }
    
    public void SetPlayRewardBadgeCount( int count ) {
        _playRewardBadge.SetCount(count);
    }

    public void SetVideoBadgeCount ( int count ){
        _videoRewardBadge.SetCount(count);
    }

    public void AddMailBadgeCount(int add ) {
        _mailBadge.SetCount( _mailBadge.GetCount() + add );
    }

    public void AddPlayRewardBadgeCount(int add ) {
        _playRewardBadge.SetCount( _playRewardBadge.GetCount()  + add);
        // Example: play 2 and reward 3, with add -1, give play 1 and reward 2.
        _rewardBadge.SetCount( _rewardBadge.GetCount()  + add );
    }

    public void AddVideoRewardBadgeCount(int add ) {
        _videoRewardBadge.SetCount( _videoRewardBadge.GetCount() + add );
        _rewardBadge.SetCount( _rewardBadge.GetCount() + add );
    }
}
