/*
 * Plays a sound effect for pointer events on a linked CLButtonView, each event's sound chosen from
 * an inspector-set ButtonSEType. Start hooks press, release and exit handlers onto the button.
 * _hold is set on press and cleared when the pointer leaves, so a release plays a sound only if
 * the pointer stayed on the button. PlaySE maps each enum value to a ResourceNameConstants entry
 * and hands it to STMusicPlayer.
 */
using UnityEngine;

/// <summary>
///  CLButtonViewにJingleを設定する
/// </summary>
public class STButtonSEPlayer : MonoBehaviour
{

	/// <summary>
	/// NONE selects no sound; MAX_BUTTON_SE_TYPE marks the end of the list and has no case in
	/// PlaySE.
	/// </summary>
	public enum ButtonSEType
	{
		NONE = 0,

		JINGLE01,					//!< ボタン
		JINGLE02,                   //!< プレイボタン

		NORMAL01,					//!< 他ページへ
		NORMAL02,					//!< 設定の変更
		NORMAL03,					//!< 画面遷移ボタン(ミッション、ガチャ)
		POSITIVE01,					//!< 金貨の使用
		POSITIVE02,                 //!< 共通のポジティブ
		NEGATIVE01,					//!< 他ページへ戻る
		NEGATIVE02,					//!< 共通のネガティブ

		MAX_BUTTON_SE_TYPE
	}

	[SerializeField] private CLViews.CLButtonView _buttonView;


	/// <summary>
	/// ボタンを押した時に鳴らすSEを持つ
	/// </summary>
	[SerializeField]
	private STButtonSEPlayer.ButtonSEType _onDownSE;
	/// <summary>
	/// ボタンを外した時に鳴らすSEを持つ
	/// </summary>
	[SerializeField]
	private STButtonSEPlayer.ButtonSEType _onUpSE;
	/// <summary>
	/// ボタンを無効の状態で外した時に鳴らすSEを持つ
	/// </summary>
	[SerializeField]
	private STButtonSEPlayer.ButtonSEType _onDisableSE;

	/// <summary>
	/// ボタンが押されているかどうか
	/// </summary>
	private bool _hold;


	/// <summary>
	/// ボタンを押した時に鳴らすSEを取得する
	/// <para>ボタンを押した時に鳴らすSEを設定する</para>
    /// </summary>
	public STButtonSEPlayer.ButtonSEType onDownSE
	{
		get { return _onDownSE; }
		set { _onDownSE = value; }
	}


	/// <summary>
	/// ボタンを外した時に鳴らすSEを取得する
	/// <para>ボタンを外した時に鳴らすSEを設定する</para>
    /// </summary>
	public STButtonSEPlayer.ButtonSEType onUpSE
	{
		get { return _onUpSE; }
		set { _onUpSE = value; }
	}

	/// <summary>
	/// ボタンを無効の状態で外した時に鳴らすSEを取得する
	/// <para>ボタンを無効の状態で外した時に鳴らすSEを設定する</para>
    /// </summary>
	public STButtonSEPlayer.ButtonSEType onDisableSE
	{
		get { return _onDisableSE; }
		set { _onDisableSE = value; }
	}


	void Start()
	{
		// With no button assigned, no handlers are registered and the component never plays
		// anything.
		if (_buttonView) {
			_buttonView.AddOnPointerDown(OnButtonDown);
			_buttonView.AddOnPointerUp(OnButtonUp);
			_buttonView.AddOnPointerExit(OnButtonExit);
		}
	}


	/// <summary>
	/// ボタンが押されたら
	/// </summary>
	private void OnButtonDown()
	{
		_hold = true;
		// A disabled button is silent on press; it gets _onDisableSE on release instead.
		if (_buttonView.IsEnable()) {
			PlaySE(_onDownSE);
		}
	}


	/// <summary>
	/// ボタンが上げられたら
	/// </summary>
	private void OnButtonUp()
	{
		// A release after the pointer left the button finds _hold cleared by OnButtonExit and
		// plays nothing.
		if (_hold) {
			if (_buttonView.IsEnable())
				PlaySE(_onUpSE);
			else
				PlaySE(_onDisableSE);
		}
	}


	/// <summary>
	/// ボタンが押されたままスライドされたら
	/// </summary>
	private void OnButtonExit()
	{
		_hold = false;
	}
	

	/// <summary>
	/// 押したボタンに対応したSEを鳴らす
	/// </summary>
	/// <param name="type">押されたボタンの種類</param>
	void PlaySE(ButtonSEType type)
	{
		// Values without a case here, such as MAX_BUTTON_SE_TYPE, pass through the switch without
		// playing anything.
		switch (type) {

			case STButtonSEPlayer.ButtonSEType.NONE:
				break;

			case ButtonSEType.JINGLE01:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHTAPTOSTART);
				break;
			case ButtonSEType.JINGLE02:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHPLAYBUTTON);
				break;
			case ButtonSEType.POSITIVE01:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PAYMUSIC);
				break;
            case ButtonSEType.POSITIVE02:
                STMusicPlayer.Instance.PlaySe(ResourceNameConstants.SE_COMMON_POSITIVE);
                break;
			case ButtonSEType.NEGATIVE01:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBACKBUTTON);
				break;
            case ButtonSEType.NEGATIVE02:
                STMusicPlayer.Instance.PlaySe(ResourceNameConstants.SE_COMMON_NEGATIVE);
                break;
			case ButtonSEType.NORMAL01:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
				break;
			case ButtonSEType.NORMAL02:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.CHANGESETTINGS);
				break;
			case ButtonSEType.NORMAL03:
				STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHCHANGEDIFFICULTYBUTTON);
				break; 


		}
	}
}
