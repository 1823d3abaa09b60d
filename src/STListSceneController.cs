/*
 * Runs the music list scene. It owns two STListMainView instances, one for SPECIAL and one shared
 * by the other difficulties, and shows only one at a time. The list views report selection changes
 * here. OnSelectionChanged stores the song id in DataManager and restarts the OnMusicFocused
 * coroutine, which updates the special button, cursor sound, preview audio, cover and score info.
 * A difficulty click stores the new difficulty and plays STListChange. ChangeDifficulty runs at
 * the end of Setup and from STListSceneUIView.OnChangeAnimationFinish, where it activates the
 * matching view and recolours the centre flare. DataManager.difficulty and
 * DataManager.lastPlayMusicId are the shared state read throughout.
 */
using CLViews;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class STListSceneController : STSceneController<STListSceneController>
{
    [SerializeField]
    private STListMainView _normalMainView;

    [SerializeField]
    private STListMainView _specialMainView;

    [SerializeField]
    private STMusicWithScoreInfoView _musicInfoView;

    [SerializeField]
    private Image _centerImage;

    [SerializeField]
    private Sprite _centerFlareEasy;

    [SerializeField]
    private Sprite _centerFlareNormal;

    [SerializeField]
    private Sprite _centerFlareHard;

    [SerializeField]
    private Sprite _CenterFlareSpecial;

    [SerializeField]
    private CLImageView _overCenterFlareSprite;

    [SerializeField]
    private CLButtonView[] _difficultyButtons = new CLButtonView[4];

    [SerializeField]
    private STUserScoreContainerView _userScore;

    [SerializeField]
    private STDifficultButton _easyButton;

    [SerializeField]
    private STDifficultButton _normalButton;

    [SerializeField]
    private STDifficultButton _hardButton;

    [SerializeField]
    private STDifficultButton _specialButton;

    [SerializeField]
    private GameObject _playModeContents;

    [SerializeField]
    private GameObject _practiceContents;

    [SerializeField]
    private STListCoverImageView _coverImage;

    [SerializeField]
    private Animator _listSceneCanvasAnimator;

    private IEnumerator _musicInfoSetCoroutine;

    private bool _cursorSoundFlag = false;

    public override void Awake()
    {
        // A second controller destroys only this component and returns before base Awake, so only
        // the singleton instance initialises.
        if (this != SingletonMonoBehaviour<STListSceneController>.Instance)
        {
            Destroy(this);
            return;
        }

        base.Awake();
    }

    public override string GetSceneName()
    {
        return STSceneNameConstants.STLIST_SCENE;
    }

    protected override void OnSceneEnable()
    {
        SingletonMonoBehaviour<STRootSceneManager>.instance.SetMainMenuVisible(true);
        SingletonMonoBehaviour<STRootSceneManager>.instance.ChangeActiveBackButton(true);
    }
    void Start()
    {
        Setup();
    }

    void OnDestroy()
    {
        STMusicPlayer.Instance.StopMusicSample();
    }

    private void Setup()
    {
        STSystemGuideManager.instance.ShowGuideIfNotShown(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_LIST);
        if (STPlayer.instance.isGuestUser) {
            _userScore.gameObject.SetActive(false);
        }

        SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_MUSIC_LIST);

        if (DataManager.GetInstance().playMode == PlayMode.RATING)
        {
            _playModeContents.SetActive(true);
        }
        else
        {
            _practiceContents.SetActive(true);
        }

        // The normal view is never built with SPECIAL. When the stored difficulty is SPECIAL, it
        // is built for EASY instead.
        if (DataManager.difficulty == Difficulty.SPECIAL)
        {
            _normalMainView.Setup(Difficulty.EASY);
        }
        else
        {
            _normalMainView.Setup(DataManager.difficulty);
        }

        // The special view is always built with SPECIAL songs. ChangeDifficulty below decides
        // which of the two views is active.
        _specialMainView.Setup(Difficulty.SPECIAL);

  
        ChangeDifficulty();

        ChangeDifficultSprite(DataManager.difficulty);

    }

    private int CompareKeyValuePair(KeyValuePair<int, STMusic> x, KeyValuePair<int, STMusic> y)
    {
        return y.Key - x.Key;
    }

    public void HideSpecialButton()
    {
        _difficultyButtons[3].SetEnable(false);
    }

    public void ShowSpecialButton()
    {
        _difficultyButtons[3].SetEnable(true);
    }


   
    public void PlayChangeAnimation()
    {
        _listSceneCanvasAnimator.Play("STListChange");
    }

    public void OnSelectionChangeStart()
    {
        /// Nop
    }

    public void OnSelectionChangeEnd()
    {
    }
    
    public void OnSelectionChanged(STMusic musicData, Difficulty difficulty)
    {
        // Stores the id so that OnVisible and STListMainView.Start pick this song up later.
        DataManager.lastPlayMusicId = musicData.id;
        
        // 如果中途滾動選曲的話就把處理stop掉
        if (_musicInfoSetCoroutine != null)
        {
            StopCoroutine(_musicInfoSetCoroutine);
        }


        // Keeping the IEnumerator lets StopCoroutine target this exact run.
        _musicInfoSetCoroutine = OnMusicFocused(musicData, difficulty);
        StartCoroutine(_musicInfoSetCoroutine);
    }

    private IEnumerator OnMusicFocused(STMusic musicData, Difficulty difficulty)
    {
        if (STModelManager<STMusicMaster>.instance.IsContainDifficultyMusic(Difficulty.SPECIAL, musicData))
        {
            ShowSpecialButton();
        }
        else
        {
            HideSpecialButton();
        }

        // The first focus after the flag is cleared is silent. That covers the selection made
        // during Setup and the first one after a difficulty click. Later selections play the
        // scroll sound.
        if (!_cursorSoundFlag)
        {
            _cursorSoundFlag = true;
        }
        else
        {
            STMusicPlayer.Instance.PlaySe(ResourceNameConstants.LISTSCROLL);
        }

        // GamePlaySceneの方では音源を読み込んでいたりして、その処理が走ると
        // 音楽が途中でプツッとなったりするので重い処理してのため一瞬処理をとめとく。
        yield return new WaitForSeconds(0.08f);

        STMusicPlayer.Instance.PlayMusicSample(musicData.filename, 30, (long)(musicData.previewStart * 1000f));

        _coverImage.SetCoverImage(musicData.coverImage);
        SetMusicInfo(musicData, difficulty);

        // Restarts OnMusicFocus from normalized time 0 on animator layer 2.
        _listSceneCanvasAnimator.Play("OnMusicFocus", 2, 0f);
    }
    
    public void SetMusicInfo(STMusic music, Difficulty difficulty)
    {
        // Uses the score for the passed difficulty and hands its id to the user score view with
        // "0000000" as the default value.
        STScore score = music.GetScoreData(difficulty);
        _musicInfoView.Setup(music, score, true);
        _userScore.Setup(score.id, "0000000");
    }

    public void FocusItem(int musicId)
    {
        if (DataManager.difficulty == Difficulty.SPECIAL)
        {
            _specialMainView.SetFocusedItem(musicId);
        }
        else
        {
            _normalMainView.SetFocusedItem(musicId);
        }
    }

    public void OnClickMusicListItem(STMusic data)
    {
        // Starts the game with the global DataManager.difficulty, not with a difficulty stored on
        // the item.
        SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveGameStartScene(data.id, DataManager.difficulty, true);
    }
    

    public void ChangeCenterFlareToSpecialColor()
    {
        // Channels are 0–255 values divided by 255, so 201 becomes about 0.79.
        _centerImage.color = new Color(201.0f / 255.0f, 108.0f / 255.0f, 1, 1);
    }

    public void ChangeCenterFlaerToNormalColor()
    {
        _centerImage.color = new Color(1, 1, 1, 1);
    }

    public void ChangeCneterFlareByDifficulty(Difficulty difficulty)
    {
        // Each case picks a sprite and tints the overlay with alpha 35/255, about 0.14. HARD and
        // SPECIAL share one tint, and the default case keeps the current sprite.
        switch (difficulty)
        {
            case Difficulty.EASY:
                _centerImage.sprite = _centerFlareEasy;
                _overCenterFlareSprite.image.color = new Color(47f / 255f, 213f / 255f, 184f / 255f, 35f / 255f);
                break;
            case Difficulty.NORMAL:
                _centerImage.sprite = _centerFlareNormal;
                _overCenterFlareSprite.image.color = new Color(0f / 255f, 239f / 255f, 255f / 255f, 35f / 255f);
                break;
            case Difficulty.HARD:
                _centerImage.sprite = _centerFlareHard;
                _overCenterFlareSprite.image.color = new Color(255f / 255f, 56f / 255f, 217f / 255f, 35f / 255f);
                break;
            case Difficulty.SPECIAL:
                _centerImage.sprite = _CenterFlareSpecial;
                _overCenterFlareSprite.image.color = new Color(255f / 255f, 56f / 255f, 217f / 255f, 35f / 255f);
                break;
            default:
                _centerImage.sprite = _centerImage.sprite;
                _overCenterFlareSprite.image.color = new Color(203f / 255f, 56f / 255f, 1f, 35f / 255f);
                break;
        }
    }

    public void ChangeDifficultSprite(Difficulty difficulty)
    {
        // Resetting all four buttons first leaves at most one showing its over sprite.
        _easyButton.ChangeToDefaultSprite();
        _normalButton.ChangeToDefaultSprite();
        _hardButton.ChangeToDefaultSprite();
        _specialButton.ChangeToDefaultSprite();


        switch (difficulty)
        {
            case Difficulty.EASY:
                _easyButton.ChangeToOverSprite();
                break;

                
            case Difficulty.NORMAL:
                _normalButton.ChangeToOverSprite();
                break;
            case Difficulty.HARD:
                _hardButton.ChangeToOverSprite();
                break;
            case Difficulty.SPECIAL:
                _specialButton.ChangeToOverSprite();
                break;
            default:
                Debug.Log("difficult button is not set sprite");
                break;

        }
    }

    public void OnDifficultyButtonClick(int difficulty)
    {
        // Clicking the current difficulty does nothing.
        if (difficulty == (int)DataManager.difficulty) { return; }
        _cursorSoundFlag = false;

        // While layer 1 is already in STListChange, the click is dropped and the difficulty stays
        // as it was, so the change animation is not restarted midway.
        if (!_listSceneCanvasAnimator.GetCurrentAnimatorStateInfo(1).IsName("STListChange"))
        {
            DataManager.difficulty = (Difficulty)difficulty;
            PlayChangeAnimation();
            ChangeDifficultSprite((Difficulty)difficulty);
        }
    }

    /// <summary>
    /// ChangeAnimationが終わったら譜面のdifficultyを変更する。
    /// </summary>
    public void ChangeDifficulty()
    {
        SingletonMonoBehaviour<STListSceneController>.Instance.OnSelectionChangeEnd();

        // Activates the target view before OnVisible, which moves its pager to the last played
        // song.
        if (DataManager.difficulty == Difficulty.SPECIAL)
        {
            _normalMainView.gameObject.SetActive(false);
            _specialMainView.gameObject.SetActive(true);
            _specialMainView.OnVisible();
        }
        else
        {
            _specialMainView.gameObject.SetActive(false);
            _normalMainView.gameObject.SetActive(true);
            _normalMainView.OnVisible();
            // Only the normal view re-renders its items, because the special view holds SPECIAL
            // songs only.
            _normalMainView.ChangeDifficulty(DataManager.difficulty);
        }

        SingletonMonoBehaviour<STListSceneController>.Instance.ChangeCneterFlareByDifficulty(DataManager.difficulty);
    }
}
