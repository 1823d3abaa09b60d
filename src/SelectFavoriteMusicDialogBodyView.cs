/*
 * Builds the favorite-music choice list for the profile dialog: one grouped toggle per music
 * master entry, with the player's current favorite switched on. currentId keeps the favorite at
 * open, and newId follows the toggle turned on. ProfileSideMenuView compares the two on OK.
 */
using UnityEngine;
using CLViews;
using System.Collections.Generic;

public class SelectFavoriteMusicDialogBodyView : MonoBehaviour
{
	// Unity上で設定
	[UnityEngine.SerializeField] private CLVerticalListView _layout;					
	[UnityEngine.SerializeField] private GameObject _favoriteMusicTogglePrefab;		
	[UnityEngine.SerializeField] private UnityEngine.UI.ToggleGroup	_toggleGroup;
    
	public int currentId{ get{ return _currentId; } set{ _currentId = value; } }
	private int _currentId;

	public int newId{ get{ return _newId; } set{ _newId = value; } }
	private int _newId;

	void Start ()
	{
		_currentId = STPlayer.instance.playerData.favoriteMusic;
		_newId = _currentId;

		List<STMusic> musicList = new List<STMusic>( STModelManager<STMusicMaster>.instance.musicList.Values );
		// ソート
		musicList.Sort( (a, b) => { return a.order - b.order; } );

		foreach(var music in musicList)
		{
			GameObject instance = GameObject.Instantiate(_favoriteMusicTogglePrefab);
			CLToggleView toggleView = instance.GetComponent<CLToggleView>();
			toggleView.SetGroup( _toggleGroup );

			toggleView.SetIsOn( _currentId == music.id );

			// ハンドラ追加
			toggleView.AddOnValueChangedListener((bool isOn)=>
			{
				// 現在選択しているものになった場合
				if(isOn)
				{
					// Only a toggle turning on updates newId. The toggle the group switches off
					// leaves it unchanged.
					_newId = music.id;
				}

            });

			STMusicInfoView musicInfoView = instance.GetComponent<STMusicInfoView>();
            musicInfoView.Setup( music );

            _layout.AddChild( instance, false );
		} 
	}

}
