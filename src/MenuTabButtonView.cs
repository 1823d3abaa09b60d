/*
 * Shows its panel only while the toggle on this object is on, checked at Start and on each
 * OnChangeToggle; Start writes the title label only when the toggle is on, while OnChangeToggle
 * always writes it.
 */
using UnityEngine;

public class MenuTabButtonView : MonoBehaviour {
	
	[SerializeField]
	GameObject _mainView;

	[SerializeField]
	private CLViews.CLTextView _textView;

	/// <summary>
	/// Text label for display 文字列
	/// ２回目以降の呼び出し時に変更できるように関数を用意している
	/// </summary>
	[SerializeField]
	string _title;

	// Use this for initialization
	void Start () {
		bool changed=ChangeMainViewActive();
		if (changed) {
			ChangeTitleLabel();
		}
	}
	
	bool ChangeMainViewActive() {
		// Needs a CLToggleView on the same GameObject.
		bool isOn = this.gameObject.GetComponent<CLViews.CLToggleView>().IsOn();
		_mainView.SetActive(isOn);
		return isOn;
	}

	void ChangeTitleLabel(){
		if (_textView!=null) {
			_textView.SetText (_title);
		}
	}

	public void OnChangeToggle() {
		ChangeMainViewActive();
		ChangeTitleLabel();
	}
}
