/*
 * Builds the scrolling track list and passes fades on to ListMainAnimatorViewSpecial. SetUp runs
 * SetUpCo, which clears the grid, waits a frame, fills it for the current list type and re-applies
 * the centred index through ListMainScrollEvent. Icons follow each track's order value. When an
 * icon matches the track in the play data, the grid centres on it after layout.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// アイコンを動かすscrollviewで特殊欲求が必要な要素のアニメーション(掛け合いする人だったり)を担当する
/// </summary>
[RequireComponent (typeof(ListMainAnimatorViewSpecial))]
public class ListMainView : MonoBehaviour
{
	
	[SerializeField]
	GameObject _listMainScrollIconPrefab;

	[SerializeField]
	GameObject _eventListMainScrollIconPrefab;

	[SerializeField]
	UIGrid _grid;

	[SerializeField]
	ListMainScrollEvent _listMainScrollEvent;

    [SerializeField]
    ListMainAnimatorViewSpecial _listMainAnimatorView;

	[SerializeField]
	ChangeListTypeButton _changeListTypeButton;
    
    /// <summary>
    /// Icon of the last played track, used as the centring target after the grid is filled.
    /// </summary>
    private Transform lastItem;

	void Start ()
	{
        // When the field is unset, the component on this object is used, which RequireComponent
        // guarantees.
        if (_listMainAnimatorView == null) //ダイアログ画面ではNull
        {
            _listMainAnimatorView = GetComponent<ListMainAnimatorViewSpecial>();
        }

    }
	
	public void SetUp ()
	{
		StartCoroutine (SetUpCo ());
	}
	
	IEnumerator SetUpCo ()
	{
		//------  GridClear -------
		GridClear ();
		// Destroy takes effect at the end of the frame, so waiting one frame keeps the old
		// children out of the new list and out of childCount.
		yield return null;
		
		//------- 選曲リスト生成 ------
        Debug.Log("DataManager.listType : " + DataManager.listType);
		switch (DataManager.listType) {
		case DataManager.ListType.Normal:
			CreateNormalList ();
			break;
		case DataManager.ListType.Another:
			CreateAnotherList();
			break;
		case DataManager.ListType.Event:
			CreateEventList();
			break;
		default:
			throw new ArgumentOutOfRangeException ();
		}
		
		// If the list is now shorter than the saved index, selection falls back to the first row.
		// Calling OnChangeIndexEvent afterwards selects a row even when the index has not changed.
		if (_grid.transform.childCount <= _listMainScrollEvent.centeredObjIndex) {
			_listMainScrollEvent.centeredObjIndex = 0;
		}
		
		_listMainScrollEvent.OnChangeIndexEvent (_listMainScrollEvent.centeredObjIndex);
	}
	
	
	
	void CreateNormalList ()
	{
		// Icons are created one sub-chapter at a time; the sibling indices set per icon place them
		// by order across calls.
		foreach (var chapter in Chapter.GetDataList()) {
			for (int i = 0; i < chapter.subChapterList.Count; i++) {
				CreateListScrollView (chapter.subChapterList [i].musicList);
			}
		}
	}

	void CreateAnotherList()
	{
		List<Music> ls = new List<Music>();
		
		// SPスコアがあるものだけを抜き出し
		foreach (var chapter in Chapter.GetDataList()) {
			for (int i = 0; i < chapter.subChapterList.Count; i++) {
				for (int index=0; index < chapter.subChapterList[i].musicList.Count; index++) 
				{
					Music music = chapter.subChapterList[i].musicList[index];
					// The Another list holds only tracks with a special score, gathered into a
					// single list.
					if(music.HasSpecialScore())
					{
						ls.Add(music);					
					}
				}
			}
		}

		CreateListScrollView (ls);
	}

	void CreateEventList()
	{
		List<EventMusicModel> ls = new List<EventMusicModel>();

		ls = EventMusicModel.GetAvailableList ();

		CreateEventListScrollView (ls);
	}

	void CreateListScrollView (List<Music> data)
	{
		// 表示順に並び替える
		data.Sort((a, b) => a.order - b.order); 


		for (int i = 0; i < data.Count; i++) {

			//生成
			GameObject musicIcon = NGUITools.AddChild (_grid.gameObject, _listMainScrollIconPrefab);
			musicIcon.name = data [i].name;
            // Places the icon by the track's order value, not by its creation order.
            musicIcon.transform.SetSiblingIndex(data[i].order);
            //データセット
            musicIcon.GetComponent<ListMainScrollIcon>().SetUp(data[i]);
            if (DataManager.GetInstance().playData != null && DataManager.GetInstance().playData.music != null && DataManager.GetInstance().playData.music.id == data[i].id)
            {
                lastItem = musicIcon.transform;
            }
		}
			
		_grid.Reposition ();
		_grid.GetComponent<UICenterOnChild> ().Recenter ();
		// CenterOn goes through Invoke, so it runs later instead of during this layout call.
		if (lastItem != null)
			Invoke ("CenteronLastMusic", 0f);
	}
	
	
	void CreateEventListScrollView(List<EventMusicModel> data)
	{
		// 表示順に並び替える
		data.Sort((a, b) => a.order - b.order); 
		
		for (int i = 0; i < data.Count; i++) {

			//生成
			GameObject musicIcon = NGUITools.AddChild (_grid.gameObject, _eventListMainScrollIconPrefab);
            
		    Music music = Music.GetDataWithId(data[i].musicID);

            // Joins the track name and the event name, so one track in two events gets distinct
            // names.
            musicIcon.name = music.name + data [i].eventName;
            musicIcon.transform.SetSiblingIndex(music.order);

		    //データセット
		    musicIcon.GetComponent<ListMainScrollEventIcon>().SetUp(data[i]);
            if (DataManager.GetInstance().playData != null && DataManager.GetInstance().playData.music != null && DataManager.GetInstance().playData.music.id == music.id)
            {
                lastItem = musicIcon.transform;
            }
		}
		
		_grid.Reposition ();
		_grid.GetComponent<UICenterOnChild> ().Recenter ();
		if (lastItem != null)
			Invoke ("CenteronLastMusic", 0f);
	}
	
	void CenteronLastMusic ()
	{
		_grid.GetComponent<UICenterOnChild> ().CenterOn (lastItem);
	}
	
	void GridClear ()
	{
		foreach (Transform child in _grid.transform) {
			GameObject.Destroy (child.gameObject);
		}
	}

	/// <summary>
	/// Points the waiting label at the requested type first, so ChangeListState then selects it.
	/// </summary>
	public void CenterOnMusicWithMusicId(DataManager.ListType listType, int musicId){
		_changeListTypeButton.SetWaitListTypeLabel(listType);
		//ボタンの変更を行う
		_changeListTypeButton.ChangeListType(listType);
		_changeListTypeButton.ChangeListState();
	}

	/// <summary>
	/// Waits 0.6 s, then centres on the row whose track id matches, or on the first row if none
	/// does.
	/// </summary>
	IEnumerator CenterOnCollaborationMusic (int musicId)
	{
		yield return new WaitForSeconds (0.6f);
		lastItem = _grid.GetChild (0);

		foreach (Transform child in _grid.transform) {
			if (child.GetComponent<ListMainScrollIcon> ().selectMusic.id == musicId) {
				lastItem = child;
				break;
			}
		}
		CenteronLastMusic ();
	}

	//Flare

	public void FadeInFlareAnimation(){
		_listMainAnimatorView.FadeInFlareAnimation ();
	}
	
	public void FadeOutFlareAnimation(){
		_listMainAnimatorView.FadeOutFlareAnimation ();
	}

    public void FadeOutMusicList()
    {
        _listMainAnimatorView.FadeOutMusicList();
    }
    



	public void FadeInMusicList(){
		StartCoroutine (FadeInMusicListCo());
    }

    IEnumerator FadeInMusicListCo()
    {
        // Starts the fade one frame after the call.
        yield return null;
        _listMainAnimatorView.FadeInMusicList();
    }
}
