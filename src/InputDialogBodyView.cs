/*
 * Shows a message above a text input field and keeps a caller-supplied OK button enabled only
 * while the typed length is within the bounds passed to Setup. Awake forces standard, single-line
 * input, and SetContentType and SetLineType can change that afterwards. GetInputData returns
 * whatever the field currently holds.
 */
using System;
using CLViews;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 入力ダイアログ
/// </summary>
public class InputDialogBodyView : CLUIComponentView
{
	[SerializeField] private CLTextView _messageText;   //!< メッセージ用テキストビュー
	[SerializeField] private CLInputFieldView _inputField; //!< 入力用テキストビュー

	public CLTextView messageText
	{
		get { return _messageText; }
		set { _messageText = value; }
	}

	public CLInputFieldView inputField
	{
		get { return _inputField; }
		set { _inputField = value; }
	}

	private void Awake()
	{
		_inputField.SetContentType(InputField.ContentType.Standard);
		_inputField.SetLineType(InputField.LineType.SingleLine);
	}

	/// <summary>
	/// The listener is added after the default text is set and the button is then disabled, so OK
	/// stays off until the user first edits the text, even if the default already fits.
	/// </summary>
	public void Setup(CLButtonView okButton, String message, String defaultValue, String hint, int maxLength = 10, int minLength = -1)
	{
		_messageText.SetText(message);
		_inputField.SetText(defaultValue);
		_inputField.inputHintText.SetText(hint);
		_inputField.SetLimit(maxLength);

		_inputField.inputField.onValueChange.AddListener(delegate(string str) {
			// minLength defaults to -1, so this check passes unless a positive bound is given;
			// e.g. minLength 3 disables OK for "ab" but enables it for "abc".
			if (minLength > str.Length)
			{
				okButton.SetEnable(false);
				return;
			}
			if (str.Length > maxLength)
			{
				okButton.SetEnable(false);
				return;
			}
			okButton.SetEnable(true);
		});

		okButton.SetEnable(false);
	}

	public void SetContentType(InputField.ContentType contentType)
	{
		_inputField.SetContentType(contentType);
	}

	public void SetLineType(InputField.LineType lineType)
	{
		_inputField.SetLineType(lineType);
	}

	public string GetInputData()
	{
		return _inputField.GetText();
	}
}
