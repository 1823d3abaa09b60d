/*
 * Plays a sound effect when a press on a linked CLToggleView is released over it, choosing the
 * sound from the toggle's state at release. Start subscribes press, release and exit; press sets
 * _hold, exit clears it, and release plays a sound only while _hold is set. PlaySE resolves enum
 * values through ResourceNameConstants and STMusicPlayer, using the same resource for each name
 * shared with the button player.
 */
using UnityEngine;

/// <summary>
///  CLToggleViewにSEを設定する
/// </summary>
public class STToggleSEPlayer : MonoBehaviour
{

	public enum ToggleSEType
	{
		NONE = 0,

		JINGLE01,
		JINGLE02,

		NORMAL01,
		NORMAL02,
		NORMAL03,
		POSITIVE01,
		NEGATIVE01,

		MAX_BUTTON_SE_TYPE
	}

	[SerializeField] private CLViews.CLToggleView _toggleView;


	/// <summary>
	/// 選択状態で離した時に鳴らすSEを持つ
	/// </summary>
	[SerializeField]
	private STToggleSEPlayer.ToggleSEType _onSelectedSE;
	/// <summary>
	/// 非選択状態で離した時に鳴らすSEを持つ
	/// </summary>
	[SerializeField]
	private STToggleSEPlayer.ToggleSEType _onNotSelectedSE;
	/// <summary>
	/// 無効の状態で離した時に鳴らすSEを持つ
	/// </summary>
	[SerializeField]
	private STToggleSEPlayer.ToggleSEType _onNotActiveSE;

	/// <summary>
	/// トグルが押されているかどうか
	/// </summary>
	private bool _hold;


	public STToggleSEPlayer.ToggleSEType onSelectedSE
	{
		get { return _onSelectedSE; }
		set { _onSelectedSE = value; }
	}


	public STToggleSEPlayer.ToggleSEType onNotSelectedSE
	{
		get { return _onNotSelectedSE; }
		set { _onNotSelectedSE = value; }
	}


	public STToggleSEPlayer.ToggleSEType onNotActiveSE
	{
		get { return _onNotActiveSE; }
		set { _onNotActiveSE = value; }
	}


	void Start()
	{
		if (_toggleView) {
			_toggleView.AddOnPointerDown(OnTouchDown);
			_toggleView.AddOnPointerUp(OnTouchUp);
			_toggleView.AddOnPointerExit(OnTouchExit);
		}
	}


	/// <summary>
	/// トグルが押されたら
	/// </summary>
	private void OnTouchDown()
	{
		// Pressing only arms _hold; unlike the button player, every sound here comes on release.
		_hold = true;
	}


	/// <summary>
	/// トグルが離されたら
	/// </summary>
	private void OnTouchUp()
	{
		if (!_hold || !_toggleView) {
			return;
		}
		// Disabled is checked first, so a disabled toggle plays _onNotActiveSE whatever its on/off
		// state.
		if (!_toggleView.IsEnable())
			PlaySE(_onNotActiveSE);
		else if (_toggleView.IsOn())
			PlaySE(_onSelectedSE);
		else
			PlaySE(_onNotSelectedSE);
	}


	/// <summary>
	/// トグルが押されたままスライドされたら
	/// </summary>
	private void OnTouchExit()
	{
		_hold = false;
	}


	/// <summary>
	/// 種類に対応したSEを鳴らす
	/// </summary>
	/// <param name="type">SEの種類</param>
	void PlaySE(ToggleSEType type)
	{
		// NONE and MAX_BUTTON_SE_TYPE play nothing.
		switch (type) {

			case ToggleSEType.NONE:
				break;

			case ToggleSEType.JINGLE01:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHTAPTOSTART);
				break;
			case ToggleSEType.JINGLE02:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHPLAYBUTTON);
				break;
			case ToggleSEType.POSITIVE01:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PAYMUSIC);
				break;
			case ToggleSEType.NEGATIVE01:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBACKBUTTON);
				break;
			case ToggleSEType.NORMAL01:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
				break;
			case ToggleSEType.NORMAL02:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.CHANGESETTINGS);
				break;
			case ToggleSEType.NORMAL03:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHCHANGEDIFFICULTYBUTTON);
				break;
		}
	}
}
