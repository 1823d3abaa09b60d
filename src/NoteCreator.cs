/*
 * Spawns the chart's notes from reusable object pools at the right times. Awake loads the note
 * prefabs, reads the chart from DataManager and sizes one pool per note kind from the most notes
 * of that kind that can overlap in time. It then builds the pools. Update calls SetUp when the
 * game timer nears the next note's spawn time, and SetUp places that note and moves to the next
 * one. Hold start and end notes also share a hold anchor, which records where the hold starts and
 * ends. Notes come back through the static ReturnNote, which hands them to the scene manager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ノート作成クラス
/// </summary>
public class NoteCreator : MonoBehaviour
{
    /// <summary>
    /// Set only by the first NoteCreator to run Awake, and cleared in OnDestroy so that the next
    /// scene's creator can register itself.
    /// </summary>
    private static NoteCreator _s_instance;
    [SerializeField]
    private Transform noteParent;
    /// <summary>
    /// One pool per note kind; hold start and hold end notes share _holdNotesPool. GetNote can grow
    /// a pool past its starting size.
    /// </summary>
    private List<GameObject> _singleNotesPool;
    private List<GameObject> _doubleNotesPool;
    private List<GameObject> _holdNotesPool;
    private List<GameObject> _flickNotesPool;
    private List<GameObject> _scratchNotesPool;
    private List<GameObject> _holdAnchorsPool;
    private GameObject _singleNotePrefab;
    private GameObject _doubleNotePrefab;
    private GameObject _flickNotePrefab;
    private GameObject _scratchNotePrefab;
    private GameObject _holdNotePrefab;
    private GameObject _holdAnchorPrefab;
    /// <summary>
    /// Cursors into each pool, advanced by GetNote. Both hold start and hold end notes use
    /// _holdPoolCurrent.
    /// </summary>
    private int _singlePoolCurrent;
    private int _doublePoolCurrent;
    private int _flickPoolCurrent;
    private int _holdPoolCurrent;
    private int _holdEndPoolCurrent;
    private int _scratchPoolCurrent;
    private int _holdAnchorCurrent;
    //プロパティ
    //譜面データリスト
    private List<NoteVariables> noteVariableList = new List<NoteVariables>();
    //譜面データインデックス
    private int currentIndex = 0;
    //ノートのスポーンタイミング
    private float goTime = 0f;
    //行動用変数
    //ダブルノートの作成数
    private int doubleNoteCreateCount = 0;
    /// <summary>
    /// Number of double notes that share one colour before the shared colour flag flips, so doubles
    /// come in pairs of the same colour.
    /// </summary>
    private int doubleNoteColorChangeNum = 2;
    /// <summary>
    /// Shared by single and double notes, so a single note placed between doubles also changes the
    /// colour that the doubles continue with.
    /// </summary>
    private bool noteColorChange = false;
    /// <summary>
    /// Values written back onto a pooled note's sprite, because an earlier use may have faded or
    /// shrunk it.
    /// </summary>
    Vector3 vectorOne = new Vector3(1f, 1f, 1f);
    Color whiteCol = new Color(1f, 1f, 1f, 1f);

    //staticメソッド
    //Instance取得用
    public static NoteCreator s_instance
    {
        get
        {
            return (_s_instance);
        }
    }

    //Unityメソッド
    private void Awake()
    {
        // A second NoteCreator keeps the first one as the instance but still builds its own pools.
        if(_s_instance == null)
        {
            _s_instance = this;
        }

        //ノートオブジェクトロード
        _singleNotePrefab = (GameObject)Resources.Load(GameSceneConstants.RESOURCES_PATH_SINGLENOTEPREFAB);
        _doubleNotePrefab = (GameObject)Resources.Load(GameSceneConstants.RESOURCES_PATH_DOUBLENOTEPREFAB);
        _holdNotePrefab = (GameObject)Resources.Load(GameSceneConstants.RESOURCES_PATH_HOLDNOTEPREFAB);
        _flickNotePrefab = (GameObject)Resources.Load(GameSceneConstants.RESOURCES_PATH_FLICKNOTEPREFAB);
        _scratchNotePrefab = (GameObject)Resources.Load(GameSceneConstants.RESOURCES_PATH_SCRATCHNOTEPREFAB);

        //スキンタイプによるホールドアンカーのロードの分岐
        if (DataManager.noteSkinType == DataManager.NoteSkinType.SQUARE)
        {
            // The square skin uses its own hold anchor prefab; every other skin shares the
            // standard one.
            _holdAnchorPrefab = (GameObject)Resources.Load(GameSceneConstants.RESOURCES_PATH_HOLDANCHORSQUAREPREFAB);
        }
        else
        {
            _holdAnchorPrefab = (GameObject)Resources.Load(GameSceneConstants.RESOURCES_PATH_HOLDANCHORPREFAB);
        }

        //譜面データのロード
        noteVariableList = DataManager.GetInstance().playData.NotesList;

        //各ノートのプールサイズ用data
        int singleCount = 1;
        // The counts start at 1, so every pool holds at least one object, which GetNote needs
        // because it takes the cursor modulo pool.Count.
        int doubleCount = 1;
        int flickCount = 1;
        int holdCount = 1;
        int scratchCount = 1;
        int count = 1;
        int holdAnchorCount = 1;
        float arrivedTime = 0f;

        //各ノートごとのプールサイズを閾値時間内に最大何ノート存在するかで設定する
        for (int i = 0; i < noteVariableList.Count; i++)
        {
            // For each note i, the window ends at its arrive time plus the miss margin plus 3
            // seconds. Later notes of the same kind whose start time falls in that window count as
            // being on screen together with it.
            arrivedTime = noteVariableList[i].noteArriveTime;
            NoteVariables.NoteType noteType = noteVariableList[i].noteType;

            // Starts from 0 because the inner loop begins at j = i and so also checks note i
            // against itself.
            count = 0;

            // This loop does not stop at the first note outside the window. It checks every later
            // note, so a note that falls outside and is followed by one inside can still raise the
            // count.
            for (int j = i; j < noteVariableList.Count; j++)
            {
                NoteVariables.NoteType compareNote = noteVariableList[j].noteType;

                //ホールドの場合は始点と終点を同じ種類として数える
                if (noteType == NoteVariables.NoteType.HOLDEND || noteType == NoteVariables.NoteType.HOLDSTART)
                {
                    // Hold starts and hold ends share one pool, so each counts against the other.
                    // Other kinds only count notes of their own type.
                    switch (compareNote)
                    {
                        case NoteVariables.NoteType.HOLDEND:
                        case NoteVariables.NoteType.HOLDSTART:
                            break;
                        default:
                            continue;
                    }
                }
                else if (noteType != compareNote)
                {
                    continue;
                }

                float compareArrivedTime = noteVariableList[j].noteStartTime;

                // With an arrive time of 10.0 and a miss margin of 0.2, a note counts if its start
                // time is at most 13.2. A start time of 11.0 counts; 13.5 does not.
                if (arrivedTime + GameSceneConstants.tapNoteMissMarginTime >= compareArrivedTime - 3f)
                {
                    //比較ノートの開始時間が閾値時間内に収まっている場合、プールサイズを1加算
                    count++;

                    // Only the largest overlap seen for each kind is kept. SWIPE and Miss notes
                    // are counted but never stored.
                    switch (noteType)
                    {
                        case NoteVariables.NoteType.SINGLE:
                            singleCount = CompareMaxNoteCount(count, singleCount);
                            break;
                        case NoteVariables.NoteType.DOUBLE:
                            doubleCount = CompareMaxNoteCount(count, doubleCount);
                            break;
                        case NoteVariables.NoteType.FLICK:
                            flickCount = CompareMaxNoteCount(count, flickCount);
                            break;
                        case NoteVariables.NoteType.HOLDSTART:
                        case NoteVariables.NoteType.HOLDEND:
                            holdCount = CompareMaxNoteCount(count, holdCount);
                            break;
                        case NoteVariables.NoteType.SCRATCH:
                            scratchCount = CompareMaxNoteCount(count, scratchCount);
                            break;
                    }
                }
            }
        }

        //ホールドアンカーのプールのサイズは通常のホールドノートの半分のサイズでok
        holdAnchorCount = Mathf.CeilToInt((float)holdCount / 2f);

        //プール作成
        _singleNotesPool = CreateNotesPool(_singleNotePrefab, singleCount);
        _doubleNotesPool = CreateNotesPool(_doubleNotePrefab, doubleCount);
        _holdNotesPool = CreateNotesPool(_holdNotePrefab, holdCount);
        _flickNotesPool = CreateNotesPool(_flickNotePrefab, flickCount);
        _scratchNotesPool = CreateNotesPool(_scratchNotePrefab, scratchCount);
        // The anchor pool is half the hold pool, rounded up, because each anchor joins one start
        // note and one end note. A hold count of 5 gives 3 anchors.
        _holdAnchorsPool = CreateNotesPool(_holdAnchorPrefab, holdAnchorCount);

        //最初に到達するノートまで余裕をもって設定
        goTime = noteVariableList[currentIndex].noteStartTime + GameSceneConstants.songLatency;
    }

    /// <summary>
    /// The guard stops the index from running past the chart once every note has been placed.
    /// </summary>
    private void Update()
    {
        //すべてのノートを設置していたら処理を終了する
        if (currentIndex >= noteVariableList.Count)
        {
            return;
        }

        // The note spawns 3 seconds before its goTime. At most one note is placed per frame.
        if (TimerManager.timer >= goTime - 3f)
        {
            SetUp();
        }
    }

    //メソッド
    //ノートセットアップ
    private void SetUp()
    {
        //ノート設置
        SetUpNote(noteVariableList[currentIndex]);

        //現在設置したノートのインデックスを++
        currentIndex++;

        //インデックスがノートリストの範囲以内であった時のみノートの設置時間を更新
        if (currentIndex < noteVariableList.Count)
        {
            // Later spawn times add startMusicDelayTime to the start time, while the first one set
            // in Awake adds songLatency. goTime is only updated while a next note exists.
            goTime = noteVariableList[currentIndex].noteStartTime + GameSceneConstants.startMusicDelayTime;
        }
    }

    //ノートの種類ごとのノートセットアップ
    private void SetUpNote(NoteVariables noteVariable)
    {
        // SWIPE and Miss entries fall to the default case and spawn nothing, but they still use up
        // an index in SetUp.
        switch (noteVariable.noteType)
        {
            case NoteVariables.NoteType.SINGLE:
                CreateSingleNote(noteVariable);
                break;

            case NoteVariables.NoteType.DOUBLE:
                CreateDoubleNote(noteVariable);
                break;

            case NoteVariables.NoteType.HOLDSTART:
                CreateHoldStartNote(noteVariable);
                break;

            case NoteVariables.NoteType.HOLDEND:
                CreateHoldEndNote(noteVariable);
                break;

            case NoteVariables.NoteType.FLICK:
                CreateFlickNote(noteVariable);
                break;

            case NoteVariables.NoteType.SCRATCH:
                CreateScratchNote(noteVariable);
                break;

            default:
                break;
        }
    }

    //シングルノートの作成
    private void CreateSingleNote(NoteVariables data)
    {
        // The tween on the child is turned off and its colour and scale are reset, because
        // SingleNoteTouchController's fast effect fades and scales the same child and the object
        // may be reused.
        GameObject singleNote = GetNote(ref _singlePoolCurrent, _singleNotesPool, _singleNotePrefab);
        singleNote.transform.GetChild(0).GetComponent<TweenAlpha>().enabled = false;
        singleNote.transform.GetChild(0).GetComponent<SpriteRenderer>().color = whiteCol;
        singleNote.transform.GetChild(0).localScale = vectorOne;
        singleNote.transform.parent = noteParent;
        singleNote.GetComponent<BaseNoteController>().SetUp(data);

        // When colour change is on, every single note flips the shared flag, so consecutive
        // singles alternate colours.
        if (DataManager.IsNoteColorChangeFlag == true)
        {
            noteColorChange = !noteColorChange;
            singleNote.transform.GetChild(0).GetComponent<BaseNoteAnimatorController>().isNoteColorScheme = noteColorChange;
        }

        return;
    }

    //ダブルノートの作成
    private void CreateDoubleNote(NoteVariables data)
    {
        // Unlike single notes, the child's TweenAlpha is not turned off here; only the colour and
        // scale are reset.
        GameObject doubleNote = GetNote(ref _doublePoolCurrent, _doubleNotesPool, _doubleNotePrefab);
        doubleNote.transform.GetChild(0).GetComponent<SpriteRenderer>().color = whiteCol;
        doubleNote.transform.GetChild(0).localScale = vectorOne;
        doubleNote.transform.parent = noteParent;
        doubleNote.GetComponent<BaseNoteController>().SetUp(data);

        if (DataManager.IsNoteColorChangeFlag == true)
        {
            // Tracing from a count of 0: the first and second doubles keep the current colour
            // (count 0 and then 1). The third sees count 2, flips the colour, resets the count to
            // 0 and ends with it at 1. So doubles change colour every two notes.
            if (doubleNoteCreateCount >= doubleNoteColorChangeNum)
            {
                noteColorChange = !noteColorChange;
                doubleNoteCreateCount = 0;
            }

            doubleNote.transform.GetChild(0).GetComponent<BaseNoteAnimatorController>().isNoteColorScheme = noteColorChange;
            doubleNoteCreateCount++;
        }

        return;
    }

    //ホールドノートベースの作成
    private void CreateHoldStartNote(NoteVariables data)
    {
        //ホールドノートベースの作成
        GameObject note = GetNote(ref _holdPoolCurrent, _holdNotesPool, _holdNotePrefab);
        // Gets a hold start note and links it to a new anchor. element1 is the start note.
        // element2 points at the anchor's own transform until the matching end note spawns and
        // replaces it.
        note.transform.GetChild(0).GetComponent<SpriteRenderer>().color = whiteCol;
        note.transform.parent = noteParent;
        note.GetComponent<BaseNoteController>().SetUp(data);

        //ベースからホールドアンカーを作成
        GameObject holdAnchorGameObject = GetNote(ref _holdAnchorCurrent, _holdAnchorsPool, _holdAnchorPrefab);
        // The anchor comes from its own pool with its own cursor, separate from the hold note
        // pool.
        HoldAnchorController holdAnchorController = holdAnchorGameObject.GetComponent<HoldAnchorController>();
        holdAnchorController.transform.parent = noteParent;

        holdAnchorController.element1 = note.transform;
        note.GetComponent<HoldNoteController>().holdAnchorController = holdAnchorController;

        //ベースのデータを元に、対になるホールドエンドのデータを作成
        NoteVariables holdEndData = GetHoldEndVarible(data.noteID);
        // The anchor is set up with the matching end note's data, not the start note's.
        holdAnchorController.element2 = holdAnchorController.transform;
        holdAnchorController.SetUp(holdEndData);

        //すでに作成されているホールドアンカーが存在しているか判定
        GameObject holdAnchor = GetHoldAnchorNote(data.noteID);

        //すでにホールドアンカーが作成されていいた場合に、そのエレメント2を現在作成したノート(ベース)に設定する
        if (holdAnchor != null)
        {
            // If an active anchor already has this start note's ID, its far end is pointed at this
            // new start note.
            holdAnchor.GetComponent<HoldAnchorController>().element2 = note.transform;
        }

        //エフェクトのON/OFF
        if (DataManager.IsHoldEffectActive == false)
        {
            // The start arrow is added only when both the player setting and the current skin
            // allow hold effects.
            return;
        }
        else if (NoteAnimatorManager.s_skinData.hasHoldEffect == false)
        {
            return;
        }

        //ホールドアンカーを作った場合、ホールドスタートエフェクトを追加する
        HoldNoteController holdNoteController = note.GetComponent<HoldNoteController>();
        if (holdNoteController != null)
        {
            // The arrow uses the end note's lane (guidPositionNum) so that it points toward where
            // the hold finishes.
            holdNoteController.SetUpStartArrow(holdEndData.guidPositionNum);
        }

        return;
    }

    //ホールドノートエンドの作成
    private void CreateHoldEndNote(NoteVariables data)
    {
        //ホールドノートエンドの作成
        GameObject note = GetNote(ref _holdPoolCurrent, _holdNotesPool, _holdNotePrefab);
        note.transform.GetChild(0).GetComponent<SpriteRenderer>().color = whiteCol;
        note.transform.parent = noteParent;

        //既存のホールドアンカーの存在を確認し、存在が確認できた場合にポジショニング
        GameObject holdAnchor = GetHoldAnchorNote(data.noteID);
        // Looks for the active anchor whose stored noteID equals this end note's ID and attaches
        // this note as its second end.
        if (holdAnchor != null)
        {
            holdAnchor.GetComponent<HoldAnchorController>().element2 = note.transform;
        }

        // The note is linked to that anchor before BaseNoteController.SetUp runs.
        note.GetComponent<HoldNoteController>().holdAnchorController = holdAnchor.GetComponent<HoldAnchorController>();

        note.GetComponent<BaseNoteController>().SetUp(data);

        //エフェクトのON/OFF
        if (DataManager.IsHoldEffectActive == false)
        {
            return;
        }
        else if (NoteAnimatorManager.s_skinData.hasHoldEffect == false)
        {
            return;
        }

        // Runs only under the same two effect conditions as the start arrow.
        note.GetComponent<HoldNoteController>().SetUpEndArrpw();
    }

    //フリックノートの作成
    private void CreateFlickNote(NoteVariables data)
    {
        // Flick and scratch notes have no sprite reset or colour logic; they are only reparented
        // and set up.
        GameObject note = GetNote(ref _flickPoolCurrent, _flickNotesPool, _flickNotePrefab);

        note.transform.parent = noteParent;
        note.GetComponent<BaseNoteController>().SetUp(data);

        return;
    }

    //スクラッチノートの作成
    private void CreateScratchNote(NoteVariables data)
    {
        GameObject note = GetNote(ref _scratchPoolCurrent, _scratchNotesPool, _scratchNotePrefab);

        note.transform.parent = noteParent;
        note.GetComponent<BaseNoteController>().SetUp(data);
    }

    //ノートの取得
    private GameObject GetNote(ref int index, List<GameObject> pool, GameObject prefab)
    {
        //プールにある取得したいノートのインデックスを加算
        index++;

        //取得したいノートのインデックスがプールサイズを超えた場合0に戻ってループ
        index %= pool.Count;

        //取得したいノートを一時格納
        GameObject note = pool[index];

        //すでに取得したいノートが使用されていた場合処理
        if (note.activeInHierarchy)
        {
            //新しくノートを作成しプールに入れる
            note = GameObject.Instantiate(prefab);
            // A fresh instance is named after its instance ID, so it can be told apart from the
            // pool's original "<prefab><index>" names.
            note.name = note.GetInstanceID().ToString();
            // Appending grows the pool. The cursor stays on the occupied slot, and the next call
            // goes on from there modulo the new Count. For example, with Count 3 the cursor moves
            // 2 → 0; after one growth it moves 0 → 1 of 4.
            pool.Add(note);
        }

        // Whether pooled or new, the object is returned without being activated; the caller's
        // SetUp is expected to do that.
        return (note);
    }

    /// <summary>
    /// Does a linear search over active anchors only, so anchors still sitting in the pool never
    /// match. Returns the first anchor whose stored noteID matches, or null.
    /// </summary>
    private GameObject GetHoldAnchorNote(int id)
    {
        for (int i = 0; i < _holdAnchorsPool.Count; ++i)
        {
            if (_holdAnchorsPool[i].activeInHierarchy)
            {
                //ノートの存在を判定
                if (_holdAnchorsPool[i].GetComponent<HoldAnchorController>().noteVariables.noteID == id)
                {
                    //存在した場合、ノートを返す
                    return _holdAnchorsPool[i];
                }
            }


        }

        //ノートが見つからなければnullを返す
        return null;
    }

    //ホールドエンドの変数取得
    private NoteVariables GetHoldEndVarible(int id)
    {
        // If no matching end note is found, the caller gets a default NoteVariables with every
        // field zero.
        NoteVariables holdEnd = new NoteVariables();

        // The search starts at currentIndex, the start note being placed, because an end note
        // always comes later in the chart. The first entry whose holdStart equals the ID wins.
        for (int i = currentIndex; i < noteVariableList.Count; i++)
        {
            //ベースノートのidと一致するホールドエンドのノートを探索
            if (noteVariableList[i].holdStart == id)
            {
                //見つかった場合、ホールドエンドの変数を格納
                holdEnd = noteVariableList[i];
                break;
            }
        }

        return (holdEnd);
    }

    //プールの作成
    private List<GameObject> CreateNotesPool(GameObject prefab, int length)
    {
        // Each pooled object is parented under this creator, named with the prefab name plus its
        // index, and deactivated so that GetNote sees it as free.
        List<GameObject> notesPool = new List<GameObject>(length);

        for (int i = 0; i < length; i++)
        {
            notesPool.Add(GameObject.Instantiate(prefab));
            notesPool[i].transform.parent = gameObject.transform;
            notesPool[i].name = prefab.name + i;
            notesPool[i].SetActive(false);
        }

        return (notesPool);
    }

    //ノートを再度プールに戻す
    public static void ReturnNote(Transform parent, GameObject note)
    {
        // Parents the note back under the given transform, tears down its controller if it has
        // one, and then lets the scene manager decide what happens to the object.
        note.transform.parent = parent;

        if (note.GetComponent<BaseNoteController>() != null)
        {
            note.GetComponent<BaseNoteController>().TearDown();
        }

        AbstractGameSceneManager.s_instance.DestroyNote(note);
    }

    //2つのノート数を比較する
    private int CompareMaxNoteCount(int newNoteCount, int maxNoteCount)
    {
        // Returns the larger of the two counts; on a tie the stored maximum is kept.
        if (newNoteCount > maxNoteCount)
        {
            return (newNoteCount);
        }

        return (maxNoteCount);
    }

    private void OnDestroy()
    {
        // Clears the static instance and empties the pool lists. Objects parented under this
        // creator go with it when it is destroyed.
        _s_instance = null;

        noteParent = null;
        _singleNotesPool.Clear();
        _doubleNotesPool.Clear();
        _holdNotesPool.Clear();
        _flickNotesPool.Clear();
        _scratchNotesPool.Clear();
        _holdAnchorsPool.Clear();
        _singleNotePrefab = null;
        _doubleNotePrefab = null;
        _holdNotePrefab = null;
        _flickNotePrefab = null;
        _scratchNotePrefab = null;
        _holdAnchorPrefab = null;
    }
}
