/*
 * Combines an input field view with a submit button and text views into one submit control. Every
 * text and input setting is forwarded unchanged to the wrapped CLInputFieldView. Its methods are
 * virtual, so a subclass placed in _inputField changes this view's behaviour too. The hint, input
 * text, button and button text views are only stored and exposed, and no code here connects the
 * button to the field.
 */
using UnityEngine;

namespace CLViews {
	public class CLSubmitView : CLUIComponentView {
		[SerializeField] private CLInputFieldView _inputField;
		[SerializeField] private CLTextView _inputHintText;
		[SerializeField] private CLTextView _inputText;
		[SerializeField] private CLButtonView _submitButton;
		[SerializeField] private CLTextView _buttonText;

		public CLInputFieldView inputField {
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
		public CLButtonView submitButton {
			get {
				return _submitButton;
			}
			set {
				_submitButton = value;
			}
		}
		public CLTextView buttonText {
			get {
				return _buttonText;
			}
			set {
				_buttonText = value;
			}
		}

		private void Awake()
		{
		}

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		public override CLUIType.UIType GetUiType() {
			return CLUIType.UIType.CLSubmit;
		}

		/// <summary>
		/// These forwarders call _inputField without a null check, so it must be assigned first.
		/// They are not virtual, so subclasses cannot override them.
		/// </summary>
		public void SetText( string text ) {
			_inputField.SetText( text );
		}
		
		public string GetText() {
			return _inputField.GetText();
		}
		
		public void SetInputType( UnityEngine.UI.InputField.InputType type ) {
			_inputField.SetInputType( type );
		}
		
		public UnityEngine.UI.InputField.InputType GetInputType() {
			return _inputField.GetInputType();
		}
		
		public void SetLineType( UnityEngine.UI.InputField.LineType type ) {
			_inputField.SetLineType( type );
		}
		
		public UnityEngine.UI.InputField.LineType GetLineType() {
			return _inputField.GetLineType();
		}
		
		public void SetLimit( int limit ) {
			_inputField.SetLimit( limit );
		}
		
		public int GetLimit() {
			return _inputField.GetLimit();
		}
		
		public void SetContentType( UnityEngine.UI.InputField.ContentType type ) {
			_inputField.SetContentType( type );
		}
		
		public UnityEngine.UI.InputField.ContentType GetContentType() {
			return _inputField.GetContentType();
		}
		
		public bool IsFocused() {
			return _inputField.IsFocused();
		}
		
		/// <summary>
		/// The event object is passed through, so the input field replaces its existing end-edit
		/// event and earlier listeners on it stop firing.
		/// </summary>
		public void SetOnEndEditListener( UnityEngine.UI.InputField.SubmitEvent listener ) {
			_inputField.SetOnEndEditListener( listener );
		}

		public void SetOnValueChangedListener( UnityEngine.UI.InputField.OnChangeEvent listener ) {
			_inputField.SetOnValueChangedListener( listener );
		}
	}
}
