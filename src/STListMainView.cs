/*
 * Builds a vertically paged list of songs for one difficulty and keeps exactly one list item
 * focused as the pager moves. Setup fetches the songs for a difficulty,
 * CreateListItemWithMusicList instantiates one item per song into the pager and records each song
 * id's page index in _musicPageList, and then the pager's scroll-snap events are wired so page
 * changes reach the scene controller and FocusItem. _pager is assigned in Start, so Setup,
 * OnVisible and every page lookup need Start to have run first. Page-to-item lookups all go
 * through GetLiSTConsumptionItemCountViewByCurrntpage, which turns any failed lookup into null.
 */
using CLTypes;
using CLViews;
using System;
using System.Collections.Generic;
using UnityEngine;

public class STListMainView : MonoBehaviour
{
    private CLVerticalPagerView _pager;
    /// <summary>
    /// Maps a song id to its page index in the pager. It is filled once per Setup and read to
    /// restore or move the selection.
    /// </summary>
    private Dictionary<int, int> _musicPageList = new Dictionary<int, int>();
    private List<STListItemView> _listItemList = new List<STListItemView>();
    private List<STListItemView> _hideListItemList = new List<STListItemView>();

    [SerializeField]
    private GameObject _listItemPrefab;
    /// <summary>
    /// -1 stands for no focused item yet.
    /// </summary>
    private int _focusIndex = -1;

    private bool _firstSetupFlag = false;

    public CLVerticalPagerView pager
    {
        get
        {
            return _pager;
        }
    }

    private void Start() {
        _pager = gameObject.GetComponent<CLVerticalPagerView>();
        // Starts a preview of the last played song on entry. previewStart is scaled by 1000 and
        // truncated to a long, so 12.5 becomes 12500.
        STMusic music = STModelManager<STMusicMaster>.instance.musicList[DataManager.lastPlayMusicId];
        STMusicPlayer.Instance.PlayMusicSample(music.filename, 30, (long)(music.previewStart * 1000f));
    }

    public void Setup(Difficulty difficulty) {
        List<STMusic> listItemDataList = STModelManager<STMusicMaster>.instance.GetMusicListByDifficulty(difficulty);

        // An empty list returns before any listener is added, so the pager's events stay unwired
        // and no item is focused.
        if (listItemDataList.Count <= 0) { return; }

        CreateListItemWithMusicList(listItemDataList, difficulty);

        _pager.scrollSnap.OnSelectionChangeStartEvent.AddListener(OnSelectionChangeStart);
        _pager.scrollSnap.OnSelectionPageChangedEvent.AddListener(OnSelectionChanged);
        _pager.scrollSnap.OnSelectionChangeEndEvent.AddListener(OnSelectionChangeEnd);

        int currentPage = 0;
        // Falls back to page 0 when the last played song is not in this difficulty's list.
        if (_musicPageList.ContainsKey(DataManager.lastPlayMusicId)) {
            currentPage = _musicPageList[DataManager.lastPlayMusicId];
        }
        _pager.scrollSnap.StartingScreen = currentPage;

        FocusItem(currentPage);
    }

    /// <summary>
    /// MusicListの作成
    /// </summary>
    /// <param name="musicList"></param>
    /// <param name="difficulty"></param>
    private void CreateListItemWithMusicList(List<STMusic> musicList, Difficulty difficulty) {

        // Sorts the passed list in place, descending by order. For example, orders 1, 3, 2 become
        // 3, 2, 1, and that sorted position is the page index.
        musicList.Sort((STMusic a, STMusic b) => { return b.order - a.order; });

        int musicCount = musicList.Count;
        for (int i = 0; i < musicCount; i++) {
            var obj = Instantiate(_listItemPrefab);
            obj.GetComponent<STListItemView>().SetupDifficulty(musicList[i], difficulty);

            // The first item activates its under touch area and the last item its top one. A
            // one-song list only takes the i == 0 branch.
            if (i == 0) {
                obj.GetComponent<STListItemView>().ChangeActiveUnderTouchArea();
            }
            else if (i == (musicCount - 1) ) {
                obj.GetComponent<STListItemView>().ChangeActiveTopTouchArea();
            }

            _pager.AddChild(obj);
            // Dictionary.Add throws on a duplicate id, so each song id must appear only once in
            // the list.
            _musicPageList.Add(musicList[i].id, i);
        }
    }

    public void OnSelectionChangeStart()
    {
        SingletonMonoBehaviour<STListSceneController>.Instance.OnSelectionChangeStart();
    }

    public void OnSelectionChanged(int currentPage)
    {
        // Reports the newly centred song with the global difficulty to the controller, then moves
        // the focus highlight.
        STListItemView consumptionItemCountView = GetLiSTConsumptionItemCountViewByCurrntpage(currentPage);
        STMusic musicData = consumptionItemCountView.MusicData;

        SingletonMonoBehaviour<STListSceneController>.Instance.OnSelectionChanged(musicData, DataManager.difficulty);
        FocusItem(currentPage);
    }

    public void OnSelectionChangeEnd(int currentPage)
    {
        SingletonMonoBehaviour<STListSceneController>.Instance.OnSelectionChangeEnd();
    }

    public void FocusItem(int currentPage)
    {
        // A repeated page returns early, so the same item is not unfocused and refocused.
        if (_focusIndex == currentPage) { return; }
        STListItemView prev = GetLiSTConsumptionItemCountViewByCurrntpage(_focusIndex);
        if (prev)
        {
            prev.Unfocus();
        }

        _focusIndex = currentPage;
        STListItemView consumptionItemCountView = GetLiSTConsumptionItemCountViewByCurrntpage(_focusIndex);
        consumptionItemCountView.Focus();
    }

    public void SetFocusedItem(int musicId)
    {
        int currentPage;
        // The indexer throws KeyNotFoundException when musicId was never added to this view.
        currentPage = currentPage = _musicPageList[musicId];
        _pager.SetCurrentPage(currentPage);
    }

    public STListItemView GetLiSTConsumptionItemCountViewByCurrntpage(int currentPage)
    {
        // Any exception from the lookup, such as a page with no child, yields null instead.
        // FocusItem tests this result for the previous page.
        try
        {
            return _pager.GetChild(currentPage).GetComponent<STListItemView>();
        }
        catch (Exception)
        {
            return null;
        }
    }

    public void OnVisible()
    {
        int currentPage = 0;

        Debug.Log("_currentMusicID == " + DataManager.lastPlayMusicId);

        // Restores the pager to the last played song, or to page 0, and refreshes the info panel
        // only when the master finds that song.
        if (_musicPageList.ContainsKey(DataManager.lastPlayMusicId))
        {
            currentPage = _musicPageList[DataManager.lastPlayMusicId];
        }
        Debug.Log("currentPage == " + currentPage);
        _pager.SetCurrentPage(currentPage);

        STMusic musicData = STModelManager<STMusicMaster>.instance.FindMusicById(DataManager.lastPlayMusicId);
        if (null != musicData)
        {
            SingletonMonoBehaviour<STListSceneController>.Instance.SetMusicInfo(musicData, DataManager.difficulty);
        }
    }

    public void ChangeDifficulty(Difficulty difficulty)
    {
        // Walks pages 0 to Count-1, which relies on page indexes matching the order in which items
        // were added.
        for(int i = 0; i < _musicPageList.Count; i++)
        {
            STListItemView consumptionItemCountView = GetLiSTConsumptionItemCountViewByCurrntpage(i);
            consumptionItemCountView.ChangeDifficulty(difficulty);
        } 
    }
}
