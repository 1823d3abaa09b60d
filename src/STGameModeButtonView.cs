/*
 * Home-screen button for one play mode, chosen by the serialized _playMode. Start reads this
 * mode's unlock rank from server config and builds its localized locked message. OnSceneEnable
 * compares the player's rank with that threshold, tints the button and, once the mode is unlocked,
 * may show a one-time unlock dialog and guide. OnClick shows the locked message for a locked mode.
 * For an unlocked mode it disables touch, plays a home animation and after half a second sets
 * DataManager's play mode and moves to that mode's scene. The challenge mode first asks the server
 * for daily challenge data and routes on whether it was already played.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CLViews;
using BestHTTP;
using LitJson;

public class STGameModeButtonView : MonoBehaviour {
    public static bool ALL_PLAY_MODE_UNLOCK;

    [SerializeField] private PlayMode _playMode;
    [SerializeField] private Animator  _homeSceneAnimator;
    [SerializeField] private CLImageView _buttonImage;
    [SerializeField] private CLTextView _buttonText;
    private bool _isUnlock;

    /// <summary>
    /// Six slots indexed by the PlayMode value; each holds a rank threshold that the player's rank
    /// must reach.
    /// </summary>
    private int[] _unloclLevelArray = new int[6];
    private string[] _dialogMessageArray = new string[6];
    
    void Start () {
        // Every slot gets the same value, so indexing by (int)_playMode returns this button's
        // threshold whatever number that enum member has; for FREE the slots stay 0 and empty.
        // Example: RATING with no server value uses the default 5, so a rank 4 player is locked
        // and a rank 5 player is unlocked.
        for( int index = 0 ; index < 6 ; index++ ) {
            _unloclLevelArray[index] = 0;
            _dialogMessageArray[index] = string.Empty;
            switch( _playMode ) {
                case PlayMode.RATING:
                    int ratingUnlockRank = STServerConfigManager.instance.GetInt(STServerConfigConstants.RATING_MODE_UNLOCK_RANK, 5);
                    _unloclLevelArray[index] = ratingUnlockRank;
                    _dialogMessageArray[index] = string.Format( CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_RATING_NOT_UNLOCKED_MESSAGE"), ratingUnlockRank );
                    break;
                case PlayMode.RANDOM:
                    int randomUnlockRank = STServerConfigManager.instance.GetInt(STServerConfigConstants.RANDOM_MODE_UNLOCK_RANK, 10);
                    _unloclLevelArray[index] = randomUnlockRank;
                    _dialogMessageArray[index] = string.Format( CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_RANDOM_NOT_UNLOCKED_MESSAGE"), randomUnlockRank );
                    break;
                case PlayMode.CHALLENGE:
                    int challengeUnlockRank = STServerConfigManager.instance.GetInt(STServerConfigConstants.CHALLENGE_MODE_UNLOCK_RANK, 20);
                    _unloclLevelArray[index] = challengeUnlockRank;
                    _dialogMessageArray[index] = string.Format( CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_CHALLENGE_NOT_UNLOCKED_MESSAGE"), challengeUnlockRank );
                    break;
            }
        }
    }

    public void OnSceneEnable() {
        // The thresholds come from Start, so this must run after it; before that every slot is 0
        // and any non-negative rank counts as unlocked.
        _isUnlock = CheckIfUnlocled();
        if( ! _isUnlock && _buttonImage ) {
            _buttonImage.image.color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
        if( _isUnlock && _buttonImage ) {
            _buttonImage.image.color = new Color(1, 1, 1, 1);
        }

        if( ! _isUnlock && _buttonText ) {
            _buttonText.text.color = new Color(1, 1, 1, 0.5f);
        }
        if( _isUnlock && _buttonText ) {
            _buttonText.text.color = new Color(1, 1, 1, 1);
        }
        // This is called on each enable, but ShowUnlockDilaog itself only acts the first time for
        // each mode, through the DataManager flags.
        if( _isUnlock ){        
            ShowUnlockDilaog();
        }
    }

    private bool CheckIfUnlocled() {
        if( _playMode == PlayMode.FREE ) {
            return true;
        }
        int rank = STPlayer.instance.GetPlayerRank();
        // The threshold is met when the rank is equal or higher; FREE returns before this lookup.
        return ( _unloclLevelArray[(int)_playMode] <= rank ) ? true : false;
    }

    public void OnClick() {
        if( ! _isUnlock ) {
            ShowLockedDialog();
        } else {
            switch( _playMode ) {
                case PlayMode.FREE:
                    OnClickNormalModeButton();
                    break;
                case PlayMode.RATING:
                    OnClickRatingModeButton();
                    break;
                case PlayMode.RANDOM:
                    OnClickRandomModeButton();
                    break;
                case PlayMode.CHALLENGE:
                    OnClickChallengeButton();
                    break;
            }
        }
    }

    public void ShowUnlockDilaog() {
        if(STPlayer.instance.isGuestUser){
            return;
        }
        
        // Each DataManager flag is set before the dialog, so the unlock notice and guide appear
        // once per mode; guest users return earlier and leave the flag unset.
        switch( _playMode ) {
            case PlayMode.FREE:
                break;
            case PlayMode.RATING:
                if( ! DataManager.IsRatingModeUnlocked ) {
                    DataManager.IsRatingModeUnlocked = true;
                    CLDialogController.Instance.ShowOkDialog(" ", "LOCALIZATION_UNLOCK_RATING_MODE");
                    STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_RATING_MODE, null, false);
                }
                break;
            case PlayMode.RANDOM:
                if( ! DataManager.IsRandomModeUnlocked ) {
                    DataManager.IsRandomModeUnlocked = true;
                    CLDialogController.Instance.ShowOkDialog(" ", "LOCALIZATION_UNLOCK_RANDOM_MODE");
                    STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_RANDOM_MODE, null, false);
                }
                break;
            case PlayMode.CHALLENGE:
                if( ! DataManager.IsChallengeModeUnlocked ) {
                    DataManager.IsChallengeModeUnlocked = true;
                    CLDialogController.Instance.ShowOkDialog(" ", "LOCALIZATION_UNLOCK_CHALLENGE_MODE");
                    STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_CHALLENGE_MODE, null, false);
                }
                break;
        }
    }
    
    private void ShowLockedDialog() {
        // Uses this mode's message built in Start; FREE is never locked, so its empty slot is
        // never shown.
        CLDialogController.Instance.ShowOkDialog("LOCALIZATION_NOT_UNLOCLED_PLAYMODE_TITLE", _dialogMessageArray[(int)_playMode] );
    }

    private void OnClickNormalModeButton() {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.eventSystem.SetTouchEnable(false);
        // Plays the state on animator layer 1 from its start. The 0.5 second Invoke delay lets the
        // animation run before the scene change, and the Invoke string must match the method name
        // exactly.
        _homeSceneAnimator.Play("OnClickFree", 1, 0);
        Invoke ("ClickFree", 0.5f);
    }

    private void ClickFree() {
        DataManager.GetInstance().playMode = PlayMode.FREE;
        SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveListScene(true);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetCurrentFooterButtonActive();
    }

    private void OnClickRatingModeButton() {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.eventSystem.SetTouchEnable(false);
        _homeSceneAnimator.Play("OnClickRating", 1, 0);
        Invoke ("ClickRating", 0.5f);
    }

    private void ClickRating() {
        Debug.Log ("[TODO] Mode to ListScene with RatingMode.");
        // Same flow as ClickFree, with PlayMode.RATING.
        DataManager.GetInstance ().playMode = PlayMode.RATING;
        SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveListScene(true);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetCurrentFooterButtonActive();
    }

    private void OnClickChallengeButton() {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.eventSystem.SetTouchEnable(false);
        // The footer reset happens here, before the delay and the network check, so it takes
        // effect even when ClickChallenge stops at the offline dialog.
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetCurrentFooterButtonActive();
        _homeSceneAnimator.Play("OnClickChallenge", 1, 0);
        Invoke ("ClickChallenge", 0.5f);
    }

    private void ClickChallenge() {
		NetworkReachability net = Application.internetReachability;
		// Touch disabled in OnClickChallengeButton is re-enabled here, so the offline dialog and the
		// request's retry dialog can be tapped.
		SingletonMonoBehaviour<STRootSceneManager>.Instance.eventSystem.SetTouchEnable(true);
		if (net == NetworkReachability.NotReachable){
			CLDialogController.Instance.ShowOkDialog("Challenge", "LOCALAZATION_CONNECTION_ERROR_ATTENTION", null);

		}else{
			DataManager.GetInstance().playMode = PlayMode.CHALLENGE;
			SendChallengeDailyInfomationRequest();
		}
    }
    
    private void OnClickRandomModeButton() {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.eventSystem.SetTouchEnable(false);
        _homeSceneAnimator.Play("OnClickRandom", 1, 0);
        Invoke("ClickRandom", 0.5f);
    }

    private void ClickRandom() {
        DataManager.GetInstance().playMode = PlayMode.RANDOM;
        SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveRandomGameStartScene();
    }
    #region Request

    private void SendChallengeDailyInfomationRequest() {
        // On success the daily data is parsed and the scene changes; on failure
        // ChallengeRequestError runs.
        CLHttpRequest request = HttpRequestCreator.GetDailyMissionInformationRequest (ChallengeRequestSuccess, ChallengeRequestError);
        request.send();
    }
    void ChallengeRequestSuccess(JsonData jd){
		// The JsonData is turned back into text because NetworkDataParser takes a JSON string.
		string json = LitJson.JsonMapper.ToJson(jd);
		NetworkDataParser.ParseDailyChallengeData(json);

        var model = STModelManager<STChallengeManager>.instance.dailyChallengeData;
        // A challenge that was already played opens the calendar scene; otherwise the challenge
        // scene opens.
        if(model.isPlayed){
            SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveChallengeCalendarScene();
        }else{
            SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveChallengeScene();
        }
    }
    
    /// <summary>
    /// Runs after the player cancels the request's retry dialog; touch is already enabled.
    /// </summary>
    void ChallengeRequestError(HTTPRequest request, HTTPResponse response) {
    }

    #endregion
}
