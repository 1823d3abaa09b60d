/*
 * Builds the icon choice grid from the player's owned icons, with the current icon switched on.
 * GetBeforeId returns the id at open, and GetAfterId the id of the toggle last turned on. Without
 * an STPlayer instance nothing is built and both ids stay 0.
 */
using UnityEngine;
using CLViews;

public class SelectIconDialogBodyView : MonoBehaviour
{
	// Unity上で設定
	[UnityEngine.SerializeField] private CLGridLayoutView _gridLayout;					
	[UnityEngine.SerializeField] private GameObject _iconTogglePrefab;		
	[UnityEngine.SerializeField] private UnityEngine.UI.ToggleGroup	_toggleGroup;
	
	private int _currentId;
	private int _newId;
	
	void Start ()
	{
		STPlayer player = STPlayer.instance;
		if(player == null)
		{
			return;
		}
		
		_currentId = player.playerData.iconId;
		_newId = player.playerData.iconId;
		
		foreach (var icon in player.userIconList.Values)
		{
			GameObject instance = GameObject.Instantiate(_iconTogglePrefab);
			CLToggleView toggleView = instance.GetComponent<CLToggleView>();
			toggleView.SetGroup( _toggleGroup );
			
			toggleView.SetIsOn( _currentId == icon.id );

			STIconView iconView = instance.GetComponent<STIconView>();
			iconView.Setup( icon );

			// ハンドラ追加
			toggleView.AddOnValueChangedListener((bool isOn)=>
			{
				// 現在選択しているものになった場合
				if(isOn)
				{
					// Only a toggle turning on updates _newId, so the toggle the group switches
					// off does not overwrite the new choice.
					_newId = icon.id;
				}
			});
			
			_gridLayout.AddChild( instance, false );
		} 
	}
	
	
	/// <summary>
	/// 変更前のアイコンidを返す
	/// </summary>
	public int GetBeforeId()
	{
		return _currentId;
	}
	
	/// <summary>
	/// 変更後のアイコンidを返す
	/// </summary>
	public int GetAfterId()
	{
		return _newId;
	}
	
}
