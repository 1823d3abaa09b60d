using UnityEngine;

/// <summary>
/// ショップへ遷移するボタンのビュー
/// </summary>
public class STShopButtonView : CLViews.CLToggleView {

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start() {
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update() {
	}


	/// <summary>
	/// タップ時の処理
	/// </summary>
	public void OnTapToggleButton() {
		// Sends the tap to the on or off handler based on the toggle's current state.
		if (IsOn()) {
			OnTapToggleButtonCaseOn();
			return;
		}
		OnTapToggleButtonCaseOff();
	}

	/// <summary>
	/// タップイベントハンドラメソッド
	/// ボタンをOnにするとき
	/// </summary>
	private void OnTapToggleButtonCaseOn() {
	}

	/// <summary>
	/// 	タップイベントハンドラメソッド
	/// ボタンをOffにするとき
	/// </summary>
	private void OnTapToggleButtonCaseOff() {
	}

	/// <summary>
	/// ボタンをアクティブにする
	/// </summary>
	public void OnActive() {
	}

	/// <summary>
	/// ボタンを非アクティブにする
	/// </summary>
	public void OnInActive() {
	}
	
	
}
