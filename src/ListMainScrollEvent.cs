/*
 * Tracks which grid row sits at the centre of the scroll view. Each frame, Update turns the
 * panel's clip offset into a row index. When the index changes, OnChangeIndexEvent moves the
 * highlight, stores the track or event in ListSceneManager, starts the track preview and refreshes
 * the list view.
 */
using UnityEngine;


[RequireComponent (typeof(UIScrollView))]
public class ListMainScrollEvent : MonoBehaviour
{
	private const float FADE_TIME = 30f;
	private const float ROUND = 1000f;

	private UIScrollView _scrollView;
	
	[SerializeField]
	private UIGrid _grid;

	private int currentIndex;
	
	private bool _isSeEnable;

    private float offsetY = -1;

	public int centeredObjIndex{
		get { return currentIndex;}
		set { currentIndex = value;}
	}

	void Start ()
	{
		_scrollView  = GetComponent<UIScrollView> ();

		_isSeEnable = false;
	}

    void Update()
    {
        // Skips the work while the view has not moved.
        if (-1 * _scrollView.panel.clipOffset.y == offsetY)
            return;

        offsetY = -1 * _scrollView.panel.clipOffset.y;
        // E.g. clip offset y -260 with a cell height of 100 gives 2.6, which rounds to row 3; the
        // result is then clamped to the last child.
        int newIndex = Mathf.RoundToInt(offsetY / _grid.cellHeight);
        newIndex = Mathf.Clamp(newIndex, 0, _grid.GetChildList().Count - 1);
        
        if(currentIndex != newIndex){
            OnChangeIndexEvent(newIndex);
        }
    }
	
	public void OnChangeIndexEvent (int newIndex)
	{

		if (_grid.GetChildList ().Count == 0) {
			return;
		}

		//the first select sound not play.
		if(_isSeEnable){
			MusicPlayer.Instance.PlaySe(ResourceNameConstants.LISTSCROLL);
		}
		_isSeEnable = true;

		//select change.
		_grid.GetChild (currentIndex).GetComponent<ListMainScrollIcon> ().UnSelectListMainScrollIcon ();
		currentIndex = newIndex;
		_grid.GetChild (currentIndex).GetComponent<ListMainScrollIcon> ().SelectkListMainScrollIcon ();
		
		switch (DataManager.listType) {
		case DataManager.ListType.Normal:
		case DataManager.ListType.Another:
			ListSceneManager.s_instance.selectMusic = _grid.GetChild (currentIndex).GetComponent<ListMainScrollIcon> ().selectMusic;
			break;
		case DataManager.ListType.Event:
			ListSceneManager.s_instance.selectEventMusic = _grid.GetChild (currentIndex).GetComponent<ListMainScrollEventIcon> ().eventMusic;
			break;
		}

		Music music = ListSceneManager.s_instance.selectMusic;
		// previewStart is scaled by 1000 and truncated, e.g. 12.5 becomes 12500.
		MusicPlayer.Instance.PlayMusicSample (music.filename, FADE_TIME, (long)(music.previewStart * ROUND));
		ListSceneManager.s_instance.OnUpdateListView ();
	}
}
