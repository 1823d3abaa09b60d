/*
 * On Start, adds one album button per pay item to the grid, places a copy of the matching cover
 * under it and gives that copy to the button, then repositions the grid.
 */
using UnityEngine;

public class StoreAlbumListScrollView : MonoBehaviour {

	[SerializeField]
	private GameObject _albumButtonPrefab;

	[SerializeField]
	private UIGrid _grid;

	[SerializeField]
	private GameObject[] _albumCoverImage;

	void Start () {
		SetUp ();
	}

	void SetUp(){
		for(int i = 0; i < SubChapter.GetPayItemList().Count; ++i){
			// Covers are matched by index, so _albumCoverImage needs at least as many entries as
			// the pay item list.
			var coverImagek = _albumCoverImage [i];
			GameObject pobj = NGUITools.AddChild(_grid.gameObject,_albumButtonPrefab);
			StoreAlbumButton sab = pobj.GetComponent<StoreAlbumButton>();
			sab.SetUp(SubChapter.GetPayItemList()[i]);
			GameObject cobj = NGUITools.AddChild(pobj, coverImagek);
			sab.SetCoverImage = cobj;
		}
		_grid.Reposition();
	}



}
