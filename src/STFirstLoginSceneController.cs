/*
 * Runs the first-login scene. The player types a nickname, which is sent to the server as a
 * profile change; on success the stored nickname is updated and the animator moves to its second
 * phase. The Next button then plays the finish animation and, two seconds later, prepares a
 * free-mode easy play of the music with id 0 and asks the server to start that activity. A reply
 * whose raw data contains ST200 moves the player to the game scene, while missing music or score
 * data shows an error dialog that restarts the game. _nickname carries the sent value from the
 * decision handler to the success callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Deer;
using CLViews;
using BestHTTP;
using LitJson;

public class STFirstLoginSceneController : STSceneController<STFirstLoginSceneController> {

    [SerializeField] private CLInputFieldView _inputView;
    [SerializeField] private CLButtonView _nextButton;

    [SerializeField] private CLTextView _messageText02;

    [SerializeField] private Animator _animator;

    private string _nickname = string.Empty;

    /// <summary>
    /// Keeps only the registered singleton; any other copy destroys this component (not its
    /// GameObject) and skips the base setup.
    /// </summary>
    public override void Awake()
    {
        if (this == SingletonMonoBehaviour<STFirstLoginSceneController>.Instance)
        {
            base.Awake();
        }
        else
        {
            Destroy(this);
        }
    }

    void Start () {
        // The button starts disabled until Validate or an ended edit turns it on.
        _nextButton.SetEnable(false);

        _inputView.SetContentType(InputField.ContentType.Standard);
        _inputView.SetLineType(InputField.LineType.SingleLine);
        // The same MAX_NICKNAME_LENGTH bounds the field here and the length check in Validate.
        _inputView.SetLimit(Constants.MAX_NICKNAME_LENGTH);

        _inputView.inputField.onValueChange.AddListener(Validate);
        // Ending an edit enables the button whatever the text is; OnDecisionButtonClicked still
        // returns early on an empty nickname.
        _inputView.inputField.onEndEdit.AddListener((str) =>
        {
            _nextButton.SetEnable(true);
        });
    }

    /// <summary>
    /// Runs on every change: with a limit of 10, an empty text or 11 characters disable the button,
    /// and 1 to 10 characters enable it.
    /// </summary>
    private void Validate(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            _nextButton.SetEnable(false);
        }
        else if(text.Length > Constants.MAX_NICKNAME_LENGTH)
        {
            _nextButton.SetEnable(false);
        }
        else
        {
            _nextButton.SetEnable(true);
        }
    }

    public void OnDecisionButtonClicked()
    {
        // The text is read once and kept in _nickname, so OnSuccess stores the same value that was
        // sent.
        _nickname = _inputView.GetText();
        if (string.IsNullOrEmpty(_nickname))
        {
            return;
        }

        SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_REGISTER_NICKNAME);

        CLHttpRequest request = HttpRequestCreator.CreateChangeUserProfile(OnSuccess, OnError, 
            -1, 
            -1, 
            -1, 
            -1, 
            -1, 
            string.Empty, 
            _nickname);

        // A failure shows the retry dialog without cancel, so the nickname is resent until it is
        // accepted; OnError is not reached.
        request.SetRetryCancelEnable(false);
        request.send();

        // The message shows the nickname right after sending, before any server reply arrives.
        _messageText02.SetText("LOCALIZATION_FIRST_LOGIN_SCENE_MESSAGE_02", _nickname);
    }
    
    private void OnSuccess(JsonData jd)
    {
        // The local player's nickname changes only after the server accepts it.
        STPlayer.instance.SetNickname(_nickname);

        _animator.Play("SecondPhase", 0);
    }

    private void OnError(HTTPRequest request, HTTPResponse response) { }

    public void OnNextButtonClicked()
    {
        _animator.Play("Finish", 0);
        StartCoroutine(this.OnFinish());
    }

    private IEnumerator OnFinish()
    {
        // Gives the Finish animation two seconds of scaled game time before play setup starts.
        yield return new WaitForSeconds(2f);

        this.SetupPlayMusic();
    }

    public void SetupPlayMusic()
    {
        DataManager.GetInstance().playMode = PlayMode.FREE;
        DataManager.difficulty = Difficulty.EASY;

        // Both this lookup and the easy-score lookup must succeed. Either failure shows a dialog
        // that cannot be closed by tapping outside, so OK and its game restart are the only way
        // out.
        STMusic music = STModelManager<STMusicMaster>.instance.FindMusicById(0);
        if (music == null)
        {
            GameObject go = CLDialogController.Instance.ShowOkDialog("LOCALIZATION_ERROR", "LOCALIZATION_SCORE_LOAD_FAILED", () =>
            {
                SingletonMonoBehaviour<STRootSceneManager>.instance.RestartGame();
            });
			CLDialogView dialogView = go.GetComponent<CLDialogView>();
			dialogView.SetCloseByOutsideTapEnable(false);
            return;
        }

        STScore easyScore = music.GetScoreData(Difficulty.EASY);
        if (easyScore == null)
        {
            GameObject go = CLDialogController.Instance.ShowOkDialog("LOCALIZATION_ERROR", "LOCALIZATION_SCORE_LOAD_FAILED", () =>
            {
                SingletonMonoBehaviour<STRootSceneManager>.instance.RestartGame();
            });
			CLDialogView dialogView = go.GetComponent<CLDialogView>();
			dialogView.SetCloseByOutsideTapEnable(false);
            return;
        }

        // Play data is built from the easy score before the start request, which carries that
        // score's id.
        STPlayDataManager.instance.CreatePlayData(PlayMode.FREE, music, easyScore);

        STPlayerActivityManager.instance.SendCheckPlayerActivityStartRequest(-1, easyScore.id, OnStartSendSuccess, OnStartSendError);
    }

    private void OnStartSendSuccess(JsonData jd)
    {
        JsonData data = STJsonHelper.getJson(jd, "raw_data", null);
        // Contains tests the serialized JSON text, so ST200 anywhere in raw_data counts; any other
        // reply leaves the player in this scene.
        if(data.ToJson().Contains("ST200"))
        {
            //analytics
            SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_FIRST_MUSIC_PLAY);
            SingletonMonoBehaviour<STRootSceneManager>.instance.MoveGameScene();
        }
    }

    private void OnStartSendError()
    {

    }

    private void OnError()
	{
	}
}
