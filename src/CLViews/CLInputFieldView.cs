/*
 * Wraps a Unity InputField so callers read and set its text, input, line and content types,
 * character limit and listeners through virtual methods that subclasses can override. Hint and
 * input text views are stored alongside for outside access, but nothing here writes to them.
 * Enabling maps to the field's interactable flag.
 */
using UnityEngine;

namespace CLViews {
	public class CLInputFieldView : CLUIComponentView {
		[SerializeField] private UnityEngine.UI.InputField _inputField;
		[SerializeField] private CLTextView _inputHintText;
		[SerializeField] private CLTextView _inputText;

		public UnityEngine.UI.InputField inputField {
			get {
				return _inputField;
			}
			set {
				_inputField = value;
			}
		}
		public CLTextView inputHintText {
			get {
				return _inputHintText;
			}
			set {
				_inputHintText = value;
			}
		}
		public CLTextView inputText {
			get {
				return _inputText;
			}
			set {
				_inputText = value;
			}
		}

		public override CLUIType.UIType GetUiType() {
			return CLUIType.UIType.CLInputField;
		}

		/// <summary>
		/// Without an assigned field this does nothing, and IsEnable then reports false, so the
		/// view counts as disabled.
		/// </summary>
		public override void SetEnable( bool enable ) {
			if( _inputField ) {
				_inputField.interactable = enable;
			}
		}

		public override bool IsEnable() {
			if( _inputField == null ) {
				return false;
			}
			return _inputField.interactable;
		}


		/// <summary>
		/// From here on, each method reads or writes _inputField directly, so the field must be
		/// assigned before they are called.
		/// </summary>
		public virtual void SetText( string text ) {
			_inputField.text = text;
		}
		
		public virtual string GetText() {
			return _inputField.text;
		}
		
		public virtual void SetInputType( UnityEngine.UI.InputField.InputType type ) {
			_inputField.inputType = type;
		}
		
		public virtual UnityEngine.UI.InputField.InputType GetInputType() {
			return _inputField.inputType;
		}
		
		public virtual void SetLineType( UnityEngine.UI.InputField.LineType type ) {
			_inputField.lineType = type;
		}
		
		public virtual UnityEngine.UI.InputField.LineType GetLineType() {
			return _inputField.lineType;
		}
		
		public virtual void SetLimit( int limit ) {
			_inputField.characterLimit = limit;
		}
		
		public virtual int GetLimit() {
			return _inputField.characterLimit;
		}
		
		public virtual void SetContentType( UnityEngine.UI.InputField.ContentType type ) {
			_inputField.contentType = type;
		}
		
		public virtual UnityEngine.UI.InputField.ContentType GetContentType() {
			return _inputField.contentType;
		}
		
		public virtual bool IsFocused() {
			return _inputField.isFocused;
		}
		
		/// <summary>
		/// Assigning a new event object replaces the previous one, so listeners added to the old
		/// one, including those set in the inspector, stop firing. The value-changed setter below
		/// works the same way.
		/// </summary>
		public virtual void SetOnEndEditListener( UnityEngine.UI.InputField.SubmitEvent listener ) {
			_inputField.onEndEdit = listener;
		}

		public virtual void SetOnValueChangedListener( UnityEngine.UI.InputField.OnChangeEvent listener ) {
			_inputField.onValueChanged = listener;
		}
	}
}
