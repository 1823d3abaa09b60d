/*
 * A singleton MonoBehaviour in the root scene that owns the shared header, footer, back button,
 * background, network-progress overlay and particles, and starts most screen changes through
 * STSceneLoader. Each Move method builds an STIntent for one scene name, sets flags such as
 * stackClear, canBack or isChangeBGM, stores values with SetInt, SetString or SetBool, attaches
 * unload listeners and then calls LoadScene. Many of those listeners call back into
 * SetMainMenuVisible, ChangeActiveBackButton or SetUIVisible, so the shared UI comes back when the
 * loaded scene's intent unloads. Whether the header is shown depends on
 * STPlayer.instance.isGuestUser throughout. SetUIVisible either toggles objects directly or leaves
 * the showing and hiding to Animator states.
 */
using System;
using AssetBundles;
using CLViews;
using CLWebViews;
using UCMiner;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class STRootSceneManager : SingletonMonoBehaviour<STRootSceneManager>
{
    [SerializeField]
    private GameObject _frontCanvas;

    [SerializeField]
    private GameObject _backCanvas;

    [SerializeField]
    private STUserInformationController _userInformationController;

    [SerializeField]
    private CanvasGroup _frontCanvasGroup;

    [SerializeField]
    private STFooterCanvas _footer;

    [SerializeField]
    private GameObject _backButton;

    [SerializeField]
    private GameObject _backButtonHeaderSpace;

    /// <summary>
    /// Its CLImageView colour is black from Start and white once MoveHomeScene runs.
    /// </summary>
    [SerializeField]
    private GameObject _background;

    /// <summary>
    /// Shown and hidden by the network progress methods, except while the network connection scene
    /// is current.
    /// </summary>
    [SerializeField]
    private GameObject _networkConnectingCanvas;

    [SerializeField]
    private GameObject _mainCamera;

    [SerializeField]
    private STEventSystem _eventSystem;

    public STEventSystem eventSystem
    {
        get { return _eventSystem; }
    }

    public STUserInformationController userInformationController
    {
        get { return _userInformationController; }
    }

    /// <summary>
    /// When false, Start also asks the STCueSheetLoader on this object to load cue sheets; when
    /// true, Start only resets the shared UI.
    /// </summary>
    [SerializeField]
    private bool _DontMoveScene;

    /// <summary>
    /// SetUIVisible plays the states Idle, UIInvisible, ShowUI, HideUserInformation and HideUI on
    /// this Animator.
    /// </summary>
    [SerializeField]
    private Animator _animator;

    /// <summary>
    /// Hides the header, footer, header spacer and back button, and sets a black background before
    /// anything else can load.
    /// </summary>
    private void Start()
    {
        SetMainMenuVisible(false);
        ChangeActiveBackButton(false);
        ChangeBackgorundColor(Color.black);

        if(_DontMoveScene == false)
        {
            // Needs an STCueSheetLoader component on this same GameObject.
            GetComponent<STCueSheetLoader>().CallCueSheetLoad();
            return;
        }
    }

    /// <summary>
    /// Unity calls this with true when the app is paused or sent to the background and with false
    /// when it resumes.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Debug.Log("[PAUSE GAME]");

            // ローカルプッシュ通知をセットする
            if (STPlayer.instance.isGuestUser)
            {
                // Guest users get no notification calls on pause, but the resume branch still runs
                // ClearAll for them.
                return;
            }

            // CancelAll runs before the three Set calls, so whatever it cancels cannot include the
            // notifications set just after it.
            STNotificationHelper.CancelAll();
            STNotificationHelper.SetLoginRewardNotification();
            STNotificationHelper.SetVideoRewardNotification();
            STNotificationHelper.SetAutoCompleteMissionNotification();
        }
        else
        {
            Debug.Log("[RESUME GAME]");
            STNotificationHelper.ClearAll();
        }
    }

    public void MoveStartScene()
    {
        // Sets stackClear, as do the network connection moves, MoveHomeScene, MoveGameScene and
        // the tutorial game start.
        STIntent intent = new STIntent(STSceneNameConstants.STSTART_SCENE, false);
        intent.stackClear = true;
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveNetWorkConnectionSceneWithRestore(string username, string cloudPhrase)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STNETWORK_CONNECTION_SCENE, true);
        intent.stackClear = true;
        // The restore flag, username and cloud phrase travel in the intent for the network
        // connection scene to read.
        intent.SetBool(IntentConstants.IS_RESTORE_MODE, true);
        intent.SetString(IntentConstants.USER_NAME, username);
        intent.SetString(IntentConstants.CLOUD_PHRASE, cloudPhrase);
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveNetWorkConnectionScene()
    {
        STIntent intent = new STIntent(STSceneNameConstants.STNETWORK_CONNECTION_SCENE, true);
        intent.stackClear = true;
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveHomeScene(bool canBack = false)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STHOME_SCENE, false);
        intent.stackClear = true;
        // Asks the loader's soundCountroller for the home BGM with an empty second argument and
        // turns the background white, both before LoadScene is called.
        SingletonMonoBehaviour<STSceneLoader>.instance.soundCountroller.PlayBgmBySceneName(STSceneNameConstants.STHOME_SCENE, string.Empty);
        ChangeBackgorundColor(Color.white);
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveListScene(bool canBack = true)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STLIST_SCENE, true);
        // canBack is set from the parameter after the intent has already been built with true as
        // its second argument.
        intent.canBack = canBack;
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveOptionScene(bool stackClear = false)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STOPTION_SCENE, false);
        intent.stackClear = stackClear;
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveNewsScene()
    {
        STIntent intent = new STIntent(STSceneNameConstants.STNEWS_SCENE, true);
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveFriendScene(bool stackClear = false)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STFRIEND_SCENE, true);
        intent.stackClear = stackClear;
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    /// <summary>
    /// The selected music id and the difficulty, cast to int, are stored in the intent for the game
    /// start scene.
    /// </summary>
    public void MoveGameStartScene(int selectedMusicId, Difficulty difficulty, bool canBack = true, UnityAction<STIntent> onBack = null)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STGAMESTART_SCENE, canBack);
        intent.SetInt(IntentConstants.INTENT_SELECTED_ID, selectedMusicId);
        intent.SetInt(IntentConstants.INTENT_SELECTED_DIFFICULTY, (int) difficulty);
        // Reads IS_CANCEL with true as the second argument; when the result is true, the main menu
        // and the back button are shown again.
        intent.AddOnUnloadSceneListener((i) => {
            if (i.GetBool(IntentConstants.IS_CANCEL, true))
            {
                SetMainMenuVisible();
                ChangeActiveBackButton();
            }
        });
        // A caller's onBack is added as a second listener only when it is non-null.
        if(onBack != null)
        {
            intent.AddOnUnloadSceneListener(onBack);
        }

        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    /// <summary>
    /// Shows the main menu, sets DataManager's play mode to FREE and loads the game start scene
    /// with id 0 and difficulty 0 and no unload listener.
    /// </summary>
    public void MoveGameStartSceneOnTutorial()
    {
        SetMainMenuVisible();
        DataManager.GetInstance().playMode = PlayMode.FREE;
        STIntent intent = new STIntent(STSceneNameConstants.STGAMESTART_SCENE, true);
        intent.stackClear = true;
        intent.SetInt(IntentConstants.INTENT_SELECTED_ID, 0);
        intent.SetInt(IntentConstants.INTENT_SELECTED_DIFFICULTY, 0);
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    /// <summary>
    /// Stores no selected id or difficulty; on cancel it restores only the main menu, not the back
    /// button.
    /// </summary>
    public void MoveRandomGameStartScene()
    {
        STIntent intent = new STIntent(STSceneNameConstants.STGAMESTART_SCENE, true);
        intent.AddOnUnloadSceneListener((i) =>
        {
            if (i.GetBool(IntentConstants.IS_CANCEL, true))
            {
                SetMainMenuVisible();
            }
        });
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveGameScene()
    {
        STIntent intent = new STIntent("GameScene", false);
        intent.stackClear = true;
        // Shows the shared UI again with animation once the game scene's intent unloads.
        intent.AddOnUnloadSceneListener((i) =>
        {
            SetUIVisible(true);
        });
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveResultScene()
    {
        // The listener goes on the intent STSceneLoader currently holds, the scene being left, and
        // not on the new result intent, so the UI comes back when that current intent unloads.
        SingletonMonoBehaviour<STSceneLoader>.instance.intent.AddOnUnloadSceneListener((i) =>
        {
            SetUIVisible(true);
        });
        STIntent intent = new STIntent(STSceneNameConstants.STRESULT_SCENE, false);

        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveJudgeAdjustScene()
    {
        // Hides the shared UI with animation before loading; the listener shows it again when this
        // scene unloads.
        SetUIVisible(false);
        STIntent intent = new STIntent(STSceneNameConstants.JUDGE_ADJUST_SCENE, false);
        intent.AddOnUnloadSceneListener((i) =>
        {
            SetUIVisible(true);
        });
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveFirstLoginScene()
    {
        STIntent intent = new STIntent(STSceneNameConstants.STFIRST_LOGIN_SCENE, false);
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveTutorialScene()
    {
        // Same hide-then-restore pairing as MoveJudgeAdjustScene.
        SetUIVisible(false);
        STIntent intent = new STIntent(STSceneNameConstants.TUTORIAL_SCENE, false);
        intent.AddOnUnloadSceneListener((i) =>
        {
            SetUIVisible(true);
        });
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveProfileScene()
    {
        STIntent intent = new STIntent(STSceneNameConstants.STPROFILE_SCENE, true);
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveChallengeScene()
    {
        STIntent intent = new STIntent(STSceneNameConstants.STCHALLENGE_SCENE, true);
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveChallengeCalendarScene()
    {
        STIntent intent = new STIntent(STSceneNameConstants.STCHALLENGE_CALENDAR_SCENE, true);
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveBackupScene()
    {
        STIntent intent = new STIntent(STSceneNameConstants.STBACKUP_SCENE, true);
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveCharactorScene(bool stackClear = false)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STCHARACER_SCENE, false);
        intent.stackClear = stackClear;
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveCharactorSelectScene(int currentCharacterId, UnityAction<STIntent> onUnload)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STCHARACTER_SELECT_SCENE, true);
        intent.SetInt(IntentConstants.CURRENT_USER_CHARACTER_ID, currentCharacterId);
        // onUnload is added as passed, and isChangeBGM false is set on the intent.
        intent.AddOnUnloadSceneListener(onUnload);
        intent.isChangeBGM = false;
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveCharacterSkinScene(UnityAction<STIntent> onUnload = null)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STCHARACTER_SKIN_SCENE, true);
        intent.AddOnUnloadSceneListener(onUnload);
        intent.isChangeBGM = false;
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveCharacterExpAnimationScene(int beforeLevel, int beforePower, UnityAction<STIntent> onBack)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STCHARACER_EXP_ANIMATION_SCENE, true);
        intent.SetInt(IntentConstants.BEFORE_LEVEL, beforeLevel);
        intent.SetInt(IntentConstants.BEFORE_POWER, beforePower);
        intent.AddOnUnloadSceneListener(onBack);
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    /// <summary>
    /// Example: stackClear false gives true as the second argument and a listener that shows the
    /// main menu again; stackClear true gives false and no listener.
    /// </summary>
    public void MoveShopScene(bool stackClear = false)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STSHOP_SCENE, !stackClear);
        intent.stackClear = stackClear;
        if (stackClear == false)
        {
            intent.AddOnUnloadSceneListener(OnUnloadShopScene);
        }
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    /// <summary>
    /// Ignores its intent argument and shows the main menu through the singleton instance.
    /// </summary>
    public void OnUnloadShopScene(STIntent intent)
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible();
    }

    /// <summary>
    /// This and the following Move methods up to MoveEventRankingScene share one pattern: build
    /// with true as the second argument and attach onBack only when it is non-null.
    /// </summary>
    public void MoveMissionScene(UnityAction<STIntent> onBack = null)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STMISSION_SCENE, true);
        if(onBack != null)
        {
            intent.AddOnUnloadSceneListener(onBack);
        }
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveNotesSkinScene(UnityAction<STIntent> onBack = null)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STNOTES_SKIN_SCENE, true);
        if (onBack != null)
        {
            intent.AddOnUnloadSceneListener(onBack);
        }
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveCreditScene(UnityAction<STIntent> onBack = null)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STCREDIT_SCENE, true);
        if (onBack != null)
        {
            intent.AddOnUnloadSceneListener(onBack);
        }
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveContactScene(UnityAction<STIntent> onBack = null)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STCONTACT_SCENE, true);
        if (onBack != null)
        {
            intent.AddOnUnloadSceneListener(onBack);
        }
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveMailScene(UnityAction<STIntent> onBack = null)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STMAIL_SCENE, true);
        if (onBack != null)
        {
            intent.AddOnUnloadSceneListener(onBack);
        }
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveClapSelectionScene(UnityAction<STIntent> onBack = null)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STCLAP_SELECTION_SCENE, true);
        if (onBack != null)
        {
            intent.AddOnUnloadSceneListener(onBack);
        }
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveEventScene(int eventId, UnityAction<STIntent> onBack = null)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STEVENT_SCENE, true);
        // The event id is passed on to the event scene in the intent.
        intent.SetInt(IntentConstants.EVENT_ID, eventId);
        if (onBack != null)
        {
            intent.AddOnUnloadSceneListener(onBack);
        }
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveEventRewardScene(UnityAction<STIntent> onBack = null)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STEVENT_REWARD_SCENE, true);
        if (onBack != null)
        {
            intent.AddOnUnloadSceneListener(onBack);
        }
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveEventRankingScene(UnityAction<STIntent> onBack = null)
    {
        STIntent intent = new STIntent(STSceneNameConstants.STEVENT_RANKING_SCENE, true);
        if (onBack != null)
        {
            intent.AddOnUnloadSceneListener(onBack);
        }
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void MoveApiTestScene()
    {
        STIntent intent = new STIntent(STSceneNameConstants.STAPI_TEST_SCENE, true);
        SingletonMonoBehaviour<STSceneLoader>.Instance.LoadScene(intent);
    }

    public void BackFromGameScene()
    {
        // Calls MoveHomeScene with its default argument, so it also gets the home BGM, the white
        // background and stackClear.
        MoveHomeScene();
    }

    public void ShowPlayerLevelUpScene(int level)
    {
        // ここはシーンロードではなく ADDITVEでシーンを読み込んでいるのでindentは使用しない
        SceneManager.LoadScene(STSceneNameConstants.STPLAYER_LEVEL_UP_SCENE, LoadSceneMode.Additive);
        // The level is written through a static intent on STPlayerLevelUpSceneController, right
        // after the additive load is requested.
        STPlayerLevelUpSceneController.intent.SetInt(IntentConstants.PLAYER_LEVEL, level);
    }

    /// <summary>
    /// Guest users never get the header, whatever flag is; the footer and header spacer follow flag
    /// directly. Example: guest with flag true means header hidden, footer and spacer shown.
    /// </summary>
    public void SetMainMenuVisible(bool flag = true)
    {
        if (STPlayer.instance.isGuestUser == false)
        {
            _userInformationController.gameObject.SetActive(flag);
        }
        else
        {
            _userInformationController.gameObject.SetActive(false);
        }

        _footer.gameObject.SetActive(flag);
        _backButtonHeaderSpace.SetActive(flag);
        Debug.Log("SetMainMenuVisible _backButtonHeaderSpace : " + _backButtonHeaderSpace.activeSelf);

    }

    /// <summary>
    /// Shows the header spacer and hides the footer; for guests the header is left in whatever
    /// state it already had.
    /// </summary>
    public void EnableOnlyHeader()
    {
        if (STPlayer.instance.isGuestUser == false)
        {
            _userInformationController.gameObject.SetActive(true);
        }
        _footer.gameObject.SetActive(false);
        _backButtonHeaderSpace.SetActive(true);
    }

    public void ChangeActiveBackButton(bool flag = true)
    {
        _backButton.SetActive(flag);
    }

    public bool IsActiveBackButton()
    {
        // activeSelf is the button's own active flag, so this can be true while an inactive parent
        // keeps it hidden.
        return _backButton.activeSelf;
    }

    public void ChangeBackgorundColor(Color color)
    {
        // Needs a CLImageView component on _background.
        _background.GetComponent<CLImageView>().image.color = color;
    }

    /// <summary>
    /// With immediately true, the spacer and both canvases are toggled and the animator jumps to
    /// Idle or UIInvisible. Otherwise only the spacer is toggled and the rest is left to the
    /// animator.
    /// </summary>
    public void SetUIVisible(bool visible, bool immediately = false)
    {
        if (immediately)
        {
            _backButtonHeaderSpace.SetActive(visible);
            _backCanvas.gameObject.SetActive(visible);
            _frontCanvas.gameObject.SetActive(visible);

            if (visible)
            {
                _animator.Play("Idle");
            }
            else
            {
                _animator.Play("UIInvisible");
            }
        }
        else
        {
            if (visible)
            {
                _backButtonHeaderSpace.SetActive(visible);
                _animator.Play("ShowUI");
            }
            else
            {
                _backButtonHeaderSpace.SetActive(visible);
                // Example: when the footer is already inactive, HideUserInformation plays; when it
                // is active, HideUI plays.
                if (_footer.gameObject.activeSelf == false)
                {
                    _animator.Play("HideUserInformation");
                }
                else
                {
                    _animator.Play("HideUI");
                }
            }
        }
    }

    public void OnClickBackButton()
    {
        SingletonMonoBehaviour<STSceneLoader>.Instance.BackScene();
        // After BackScene, an empty intentList means there is nothing to return to, so home is
        // loaded.
        if (SingletonMonoBehaviour<STSceneLoader>.Instance.intentList.Count <= 0)
        {
            MoveHomeScene();
        }

        // Checked after the possible home load, so the back button is hidden whenever the current
        // scene is home.
        if (SingletonMonoBehaviour<STSceneLoader>.Instance.GetCurrentSceneName() == STSceneNameConstants.STHOME_SCENE)
        {
            ChangeActiveBackButton(false);
        }
    }

    public void RestartGame()
    {
        // The start scene load is requested before every asset bundle is unloaded.
        MoveStartScene();
        CLAssetBundleManager.instance.UnloadAllAssetBundles();
    }

    public void ShowNetworkConnectingProgress()
    {
        // Leaves the overlay as it is while the network connection scene is current;
        // HideNetworkConnectingProgress has the same guard.
        if (SingletonMonoBehaviour<STSceneLoader>.Instance.GetCurrentSceneName() == STSceneNameConstants.STNETWORK_CONNECTION_SCENE)
        {
            return;
        }
        _networkConnectingCanvas.SetActive(true);
    }

    public void HideNetworkConnectingProgress()
    {
        if (SingletonMonoBehaviour<STSceneLoader>.Instance.GetCurrentSceneName() == STSceneNameConstants.STNETWORK_CONNECTION_SCENE)
        {
            return;
        }
        _networkConnectingCanvas.SetActive(false);
    }

    /// <summary>
    /// Disables the CHARACTER, SHOP and FRIEND footer buttons; nothing here enables them again.
    /// </summary>
    public void SetGuestModeFooter()
    {
        _footer.SetFooterButtonDisable(STFooterCanvas.FooterButtonType.CHARACTER);
        _footer.SetFooterButtonDisable(STFooterCanvas.FooterButtonType.SHOP);
        _footer.SetFooterButtonDisable(STFooterCanvas.FooterButtonType.FRIEND);
    }

    public void SetGuestModeHeader()
    {
        _userInformationController.SetGuestMode();
    }
    
    public void SetFrontCanvasInteractable(bool interactable)
    {
        _frontCanvasGroup.interactable = interactable;
    }

    public void SetActiveFooterButton(STFooterCanvas.FooterButtonType button)
    {
        _footer.SetActiveFooterButton(button);
    }

    public void SetCurrentFooterButtonActive()
    {
        _footer.SetCurrentFooterButtonActive();
    }

    /// <summary>
    /// Unlike UpdateUserInformationPlayerData, this has no guest check.
    /// </summary>
    public void SetupUserInformation()
    {
        _userInformationController.Setup(STPlayer.instance.playerData);
    }

    public void UpdateUserInformationPlayerData()
    {
        // For guests the header data is left unchanged.
        if (STPlayer.instance.isGuestUser == false)
        {
            _userInformationController.UpdateUserDataModel(STPlayer.instance.playerData);
        }
    }

    public bool IsFooterVisible()
    {
        return _footer.gameObject.activeSelf;
    }

    /// <summary>
    /// Reports the header object's own activeSelf, which SetMainMenuVisible keeps false for guests.
    /// </summary>
    public bool IsHeaderVisible()
    {
        return _userInformationController.gameObject.activeSelf;
    }

    public void SetFriendBadgeCount(int count)
    {
        _footer.SetFriendBadgeCount(count);
    }

    public int GetFriendBadgeCount()
    {
        return _footer.GetFriendBadgeCount();
    }

    /// <summary>
    /// Receives the particle requests from the four methods below.
    /// </summary>
    [SerializeField]
    private STRootSceneParticleController _particleController;

    public void StopParticle()
    {
        _particleController.StopAll();
    }

    public void PlayMainBgParticle()
    {
        // PlayParticle's default stopAll is true, so every particle is stopped before MAIN_BG
        // plays; PlayRandomStopParticle works the same way.
        _particleController.PlayParticle(STRootSceneParticleController.ParticleType.MAIN_BG);
    }

    public void PlayRandomStopParticle()
    {
        _particleController.PlayParticle(STRootSceneParticleController.ParticleType.RANDOM_MODE_STOP);
    }

    public void SetRandomStopParticleActive(bool active)
    {
        _particleController.SetParticleActive(STRootSceneParticleController.ParticleType.RANDOM_MODE_STOP, active);
    }
}
