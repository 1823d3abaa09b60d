/*
 * Runs the event screen for the event id passed in the scene intent. Start reads the id, fills the
 * title and tips from the cached event model, then requests event data. The success callback
 * parses the response and, depending on the event status, shows either the in-session container or
 * the result container with points and rank. The id is exposed through eventId, which the ranking
 * and reward scenes read after the navigation buttons move to them with a null argument.
 */
using UnityEngine;
using CLViews;
using UnityEngine.UI;

public class STEventSceneController : STSceneController<STEventSceneController>
{
    [SerializeField]
    GameObject _inRunningContainer;

    [SerializeField]
    GameObject _inResultContainer;

    [SerializeField]
    CLTextView _titleText;

    [SerializeField]
    CLTextView _eventPeriodLabel;

    [SerializeField]
    STEventTipsView _tipsView;

    [SerializeField]
    STCurrentEventPointView _currentPointContainerView;

    [SerializeField]
    STCurrentRankingView _currentRankingView;

    [SerializeField]
    STNextEventRewardView _nextEventRewardView;

    [SerializeField]
    CLTextView _containerTitleLabel;

    [SerializeField]
    STCurrentEventPointView _resultPointContainerView;

    [SerializeField]
    STCurrentRankingView _resultRankingView;

    [SerializeField]
    Button _rankingButton;

    /// <summary>
    /// -1 marks no event and stays in place until Start reads the intent.
    /// </summary>
    int _eventId = -1;
    public int eventId
    {
        get { return _eventId; }
    }
    
    public override void Awake()
    {
        if(this != SingletonMonoBehaviour<STEventSceneController>.Instance)
        {
            Destroy(this);
            return;
        }
        
        base.Awake();
    }

    public override string GetSceneName()
    {
        return STSceneNameConstants.STEVENT_SCENE;
    }

    protected override void OnSceneEnable()
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(true);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);
    }

    void Start ()
    {
        // A missing EVENT_ID key yields -1, and any negative id sends the player to the home
        // scene.
        _eventId = SingletonMonoBehaviour<STSceneLoader>.Instance.intent.GetInt(IntentConstants.EVENT_ID, -1);

        if(_eventId < 0) SingletonMonoBehaviour<STRootSceneManager>.instance.MoveHomeScene(false);

        Setup();

        GetEventData();
    }

    void Setup()
    {
        // When no event is found for this id, the player is sent home.
        STPointEvent eventModel = STModelManager<STEventMaster>.instance.FindPointEventById(_eventId);
        if(eventModel == null)
        {
            SingletonMonoBehaviour<STRootSceneManager>.instance.MoveHomeScene(false);
            return;
        }

        if(_titleText != null)
        {
            _titleText.SetText(eventModel.title);
        }

        if(_tipsView != null)
        {
            _tipsView.Setup(eventModel.tips);
        }
    }


    void GetEventData()
    {
        CLHttpRequest request = HttpRequestCreator.RequestGetPointEventData(_eventId,
                                                                            this.OnGetEventDataSuccess,
                                                                            this.OnGetEventDataError);
        request.send();
    }

    void OnGetEventDataSuccess(LitJson.JsonData jd)
    {   
        // The response goes to NetworkDataParser.ParseRankingData before the model lookup. The
        // status, points and ranks read below come from the model as it stands after that call.
        NetworkDataParser.ParseRankingData (jd);
        
        STPointEvent eventModel = STModelManager<STEventMaster>.instance.FindPointEventById(_eventId);
        if(eventModel == null)
        {
            SingletonMonoBehaviour<STRootSceneManager>.instance.MoveHomeScene(false);
            return;
        }
        
        // In session, the screen shows current points, rank and next reward. During aggregation
        // the ranking button is disabled and the rank shows "???", and once results are displayed
        // the final rank shows. Any other status returns before the period label is set.
        switch(eventModel.status)
        {
            case STEventContent.STEventStatus.kEventStatus_InSession:
                _inRunningContainer.SetActive(true);
                _inResultContainer.SetActive(false);
                SetupInRunningContainer(eventModel);
                break;
            case STEventContent.STEventStatus.kEventStatus_InAggregate:
                _inRunningContainer.SetActive(false);
                _inResultContainer.SetActive(true);
                _rankingButton.interactable = false;
                SetupInAggregateContainer(eventModel);
                break;
            case STEventContent.STEventStatus.kEventStatus_InDisplayResult:
                _inRunningContainer.SetActive(false);
                _inResultContainer.SetActive(true);
                SetupInResultContainer(eventModel);
                break;
            default:
                return;
        }

        if(_eventPeriodLabel != null)
        {
            // Built from the finish date: 5 March at 18:00 gives "3/5 " followed by the short
            // time, whose layout depends on the current culture.
            string periodText = eventModel.finishDate.Month.ToString()+ "/" + eventModel.finishDate.Day.ToString() + " " + eventModel.finishDate.ToShortTimeString();
            _eventPeriodLabel.SetText("LOCALIZATION_PERIOD", periodText);
        }
    }
    
    void SetupInRunningContainer(STPointEvent eventModel)
    {
        if(_currentPointContainerView != null)
        {
            _currentPointContainerView.Setup(eventModel.currentUserPoint, eventModel.pointImageModel);
        }
        if(_currentRankingView != null)
        {
            _currentRankingView.Setup(eventModel.GetCurrentRank());
        }
        if(_nextEventRewardView != null)
        {
            _nextEventRewardView.Setup(eventModel.pointImageModel, eventModel.currentUserPoint, eventModel.pointRewardList);
        }
    }

    /// <summary>
    /// Passes -1 as the rank, which STCurrentRankingView renders as "???".
    /// </summary>
    void SetupInAggregateContainer(STPointEvent eventModel)
    {
        if(_containerTitleLabel != null)
        {
            _containerTitleLabel.SetText("LOCALIZATION_EVENT_AGGREGATE_TITLE");
        }
        
        if(_resultPointContainerView != null)
        {
            _resultPointContainerView.Setup(eventModel.currentUserPoint, eventModel.pointImageModel);
        }
        if(_resultRankingView != null)
        {
            _resultRankingView.Setup(-1);
        }
    }

    /// <summary>
    /// Same layout as the aggregation case, but with the result title and the actual rank from
    /// GetCurrentRank.
    /// </summary>
    void SetupInResultContainer(STPointEvent eventModel)
    {
        if(_containerTitleLabel != null)
        {
            _containerTitleLabel.SetText("LOCALIZATION_EVENT_RESULT_TITLE");
        }
        
        if(_resultPointContainerView != null)
        {
            _resultPointContainerView.Setup(eventModel.currentUserPoint, eventModel.pointImageModel);
        }
        if(_resultRankingView != null)
        {
            _resultRankingView.Setup(eventModel.GetCurrentRank());
        }
    }

    /// <summary>
    /// Nothing happens on failure. The screen keeps what Setup filled in, and neither container is
    /// switched on here.
    /// </summary>
    void OnGetEventDataError(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
    {
    }

    /// <summary>
    /// Passes null because the ranking scene reads the event id from this singleton rather than
    /// from an intent.
    /// </summary>
    public void OnClickEventRankingButton()
    {
        SingletonMonoBehaviour<STRootSceneManager>.instance.MoveEventRankingScene(null);
    }

    public void OnClickEventRewardButton()
    {
        SingletonMonoBehaviour<STRootSceneManager>.instance.MoveEventRewardScene(null);
    }
}
