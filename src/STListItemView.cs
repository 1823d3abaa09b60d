/*
 * One row of the music list: it shows a song with its score for a chosen difficulty and tints the
 * level background by difficulty. Taps work in two steps: the first focuses the row through
 * STListSceneController, and a tap on the focused row opens the song.
 */
using UnityEngine;
using UnityEngine.UI;

public class STListItemView : MonoBehaviour
{
    [SerializeField]
    private STMusicWithScoreInfoView _musicInfoView;

    [SerializeField]
    private CLViews.CLButtonView _buttonView;

    [SerializeField]
    private CLViews.CLImageView _topTouchAreaImage;

    [SerializeField]
    private CLViews.CLImageView _underTouchAreaImage;

    [SerializeField]
    private GameObject _musicArea;

    private STMusic _musicData;
    public STMusic MusicData
    {
        get{ return _musicData; }
    }

    // 難易度別のスコアデータ
    private STScore[] _musicScores = new STScore[(int)Difficulty.MAX_DIFFICULTY_COUNT];

    [SerializeField]
    private CLViews.CLImageView _levelBgImage;

    [SerializeField]
    private Color[] _levelColor;

    private bool _focused = false;

    /// <summary>
    /// If SetupDifficulty runs before Start, Start still clears the cache, so the next call fetches
    /// the score again.
    /// </summary>
    void Start()
    {
        ResetScores();
    }

    void ResetScores()
    {
        _musicScores[(int)Difficulty.EASY] = null;
        _musicScores[(int)Difficulty.NORMAL] = null;
        _musicScores[(int)Difficulty.HARD] = null;
        _musicScores[(int)Difficulty.MASTER] = null;
    }

    /// <summary>
    /// Score data per difficulty is fetched once and cached, and switching to another song clears
    /// the cache first. Example: HARD then NORMAL on one song fetches twice, and going back to HARD
    /// reuses the cached score. _levelColor needs one color per difficulty index.
    /// </summary>
    public void SetupDifficulty(STMusic data, Difficulty difficulty)
    {
        if (_musicData != data)
        {
            ResetScores();
        }

        _musicData = data;

        if (_musicScores[(int)difficulty] == null)
        {
            _musicScores[(int)difficulty] = data.GetScoreData(difficulty);
        }

        _musicInfoView.Setup(data, _musicScores[(int)difficulty]);

        _levelBgImage.image.color = _levelColor[(int)difficulty];
    }

    public void ChangeDifficulty(Difficulty difficulty)
    {
        SetupDifficulty(_musicData, difficulty);
    }

    /// <summary>
    /// A tap on an unfocused row asks the list controller to focus it by music id; a tap on the
    /// focused row plays the button sound and opens the song.
    /// </summary>
    public void OnClickListItem()
    {
        if(_focused)
        {
            STMusicPlayer.Instance.PlaySe(ResourceNameConstants.BUTTONPAUSE);
            SingletonMonoBehaviour<STListSceneController>.Instance.OnClickMusicListItem(_musicData);
        }
        else
        {
            SingletonMonoBehaviour<STListSceneController>.Instance.FocusItem(_musicData.id);
        }
    }

    public void OnClickLeftTransparencyButton()
    {
    }

    public void Focus()
    {
        _focused = true;

        _musicInfoView.MusicNameText.text.color = new Color(1f, 1f, 1f, 1f);
        _musicInfoView.MusicNameText.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Unfocused names are drawn at 60% opacity and 70% scale; Focus restores full opacity and
    /// scale.
    /// </summary>
    public void Unfocus()
    {
        _focused = false;

        _musicInfoView.MusicNameText.text.color = new Color(1f, 1f, 1f, 0.6f);
        _musicInfoView.MusicNameText.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 1f);
    }

    public void ChangeActiveTopTouchArea()
    {
        _topTouchAreaImage.gameObject.SetActive(true);
    }

    public void ChangeActiveUnderTouchArea()
    {
        _underTouchAreaImage.gameObject.SetActive(true);
    }
}
