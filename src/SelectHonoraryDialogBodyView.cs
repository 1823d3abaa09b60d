/*
 * Builds the honorary choice grid from the player's owned honoraries, with the current one
 * switched on. It keeps the original and chosen ids for the OK check in ProfileSideMenuView.
 * Without an STPlayer instance nothing is built and both ids stay 0.
 */
using UnityEngine;
using CLViews;

public class SelectHonoraryDialogBodyView : MonoBehaviour
{
	// Unity上で設定
	[UnityEngine.SerializeField] private CLGridLayoutView _gridLayout;					
	[UnityEngine.SerializeField] private GameObject _honoraryTogglePrefab;		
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

		_currentId = player.playerData.honoraryId;
		_newId = _currentId;

		foreach (var honorary in player.userHonoraryList.Values)
		{
			GameObject instance = GameObject.Instantiate(_honoraryTogglePrefab);
			CLToggleView toggleView = instance.GetComponent<CLToggleView>();
			toggleView.SetGroup( _toggleGroup );

			toggleView.SetIsOn( _currentId == honorary.id );

			// ハンドラ追加
			toggleView.AddOnValueChangedListener((bool isOn)=>
			{
				// This listener sets _newId to its honorary on every value change of the toggle.
				_newId = honorary.id;
			});

			STHonoraryView honoraryView = instance.GetComponent<STHonoraryView>();
			honoraryView.Setup( honorary );
		
			_gridLayout.AddChild( instance, true );
		} 
	}

	/// <summary>
	/// 変更前の称号idを返す
	/// </summary>
	public int GetBeforeId()
	{
		return _currentId;
	}
	
	/// <summary>
	/// 変更後の称号idを返す
	/// </summary>
	public int GetAfterId()
	{
		return _newId;
	}
	
}
