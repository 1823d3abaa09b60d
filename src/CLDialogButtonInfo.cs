/*
 * Plain data for one dialog button: its label, an optional click callback and a
 * CLDialogButtonType. All three are set in the constructor and can be changed through properties,
 * and no checks are made, so a null text or onClick is kept as given.
 */
using UnityEngine;
using UnityEngine.Events;

public class CLDialogButtonInfo{
	private UnityAction _onClick;
	private CLDialogButtonType _buttonType;
	private string _text = string.Empty;
	
	public CLDialogButtonInfo(string text,UnityAction onClick = null,CLDialogButtonType buttonType = CLDialogButtonType.NORMAL){
		
		this._text = text;
		this._onClick = onClick;
		this._buttonType = buttonType;
	}
	
	public string text {
		get
		{
			return this._text;
		}
		set
		{
			this._text = value;
		}
	}

	public UnityAction onClick {
		get
		{
			return this._onClick;
		}
		set
		{
			this._onClick = value;
		}
	}

	public CLDialogButtonType buttonType {
		get
		{
			return this._buttonType;
		}
		set
		{
			this._buttonType = value;
		}
	}

}
