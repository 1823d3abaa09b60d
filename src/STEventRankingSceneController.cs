/*
 * Lists rankings for the event chosen in the event scene. The top-ranking entries are always
 * shown, and the entries around the player only when the player has points. Each row is a copy of
 * _rankingViewPrefab filled in by its STRankingDataView.
 */
using UnityEngine;
using CLViews;

public class STEventRankingSceneController : STSceneController<STEventRankingSceneController>
{
    [SerializeField]
    CLVerticalListView _topRankingLayout;

    [SerializeField]
    CLVerticalListView _userRankingLayout;

    [SerializeField]
    GameObject _rankingViewPrefab;

    [SerializeField]
    CLTextView _notGoingLabel;

    public override void Awake()
    {
        if(this != SingletonMonoBehaviour<STEventRankingSceneController>.Instance)
        {
            Destroy(this);
            return;
        }
        
        base.Awake();
    }

    public override string GetSceneName()
    {
        return STSceneNameConstants.STEVENT_RANKING_SCENE;
    }

    protected override void OnSceneEnable()
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(true);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);
    }
    void Start ()
    {
        Setup();
    }

    public void Setup()
    {
        // The id comes from the STEventSceneController singleton, so that scene must have read it
        // in its Start before this runs.
        int eventId = SingletonMonoBehaviour<STEventSceneController>.instance.eventId;
        STPointEvent eventModel = STModelManager<STEventMaster>.instance.FindPointEventById(eventId);

        foreach(STRankingData rankingData in eventModel.topRankingDataList)
        {
            _topRankingLayout.AddChild(InstantiateRankingView(rankingData), false);
        }

        // Zero or negative points show the not-participating label and skip the user list. The top
        // list has already been filled by this point.
        if(eventModel.currentUserPoint <= 0)
        {
            _notGoingLabel.gameObject.SetActive(true);
            return;
        }
        foreach(STRankingData rankingData in eventModel.userRankingDataList)
        {
            _userRankingLayout.AddChild(InstantiateRankingView(rankingData), false);
        }
    }

    GameObject InstantiateRankingView(STRankingData rankingData)
    {
        // The prefab root must carry STRankingDataView, or GetComponent returns null and Setup
        // cannot be called on it.
        GameObject cellObj = Instantiate(_rankingViewPrefab);

        cellObj.GetComponent<STRankingDataView>().Setup(rankingData);

        return cellObj;
    }

}
