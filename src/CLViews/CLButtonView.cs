/*
 * Wraps a UI Button and an optional CLTextView label, adding a just-once mode and pointer down, up
 * and exit events. Start registers OnClick on the Button; in just-once mode OnClick disables the
 * Button component after a click. Pointer callbacks arrive through the EventSystem interfaces and
 * are passed on to code-only UnityEvents managed by the Add, Remove and Clear methods. Most
 * accessors return quietly, or return a default, when no Button is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace CLViews {
	public class CLButtonView : CLUIComponentView,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler {
		[SerializeField] protected Button _button;
		[SerializeField] private CLTextView _buttonText;
		/// <summary>
		/// Read by OnClick at click time, so a change takes effect on the next click.
		/// </summary>
		[SerializeField] protected bool _justOnce = false;

		/// <summary>
		/// Created inline and not serialized, so they start non-null and hold only listeners added
		/// from code.
		/// </summary>
		protected UnityEvent _onPointerDown = new UnityEvent();
		protected UnityEvent _onPointerUp = new UnityEvent();
		protected UnityEvent _onPointerExit = new UnityEvent();

		public Button button {
			get{ return _button; }
			set{ _button = value;	}
		}

		public CLTextView buttonText {
			get{ return _buttonText; }
			set{ _buttonText = value; }
		}

		public bool justOnce {
			get{ return _justOnce; }
			set{ _justOnce = value; }
		}


		private void Start(){
			// Needs _button assigned before Start, unlike the other methods, which check it for
			// null.
			this._button.onClick.AddListener(OnClick);
		}

		public override void SetEnable(bool enable)
		{
			if(this._button == null)
			{
				return;
			}
			// Uses interactable, which is separate from the enabled flag that SetButtonActive and
			// just-once mode change. IsEnable therefore reports only interactable.
			this._button.interactable = enable;
		}

		public override bool IsEnable(){
			
			if(this._button == null ){
				return false;
			}
			
			
			return this._button.interactable;
		}
		

		private void OnClick(){
			if(this._justOnce == true){
				// Turning off the Button component stops further clicks while the object stays
				// visible.
				this.SetButtonActive(false);
			}

		}
		
		public void SetJustOnce(bool justOnce){

			this._justOnce = justOnce;
		}
		

		public bool IsJustOnce(){
			return this._justOnce;
		}
		

		/** Enable Or Disable Button Component* @method
 		* 
 		* @param {bool} active - enable or disable
 		* 
 		*/
		public void SetButtonActive(bool active){
			
			if(this._button == null)
			{
				return;
			}
			
			this._button.enabled = active;
		}

		/** Get UI Type
		 *  You Can Test UIType by GetUiType() == CLUIType.UIType.CLButton.
		 * @method
		 * 
		 * @return {UIType} return UIType. 
		*/
		public override CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLButton;
		}

		/** Set On Click Listener Into Button
		 *  
		 * @method
		 * 
		 * @param {UnityEngine.UI.Button.ButtonClickedEvent} listener - listener reference
		 * 
		*/
		public void SetOnClickListener(Button.ButtonClickedEvent listener){
			
			if(this._button == null){
				return;
			}
			
			// Replacing the event drops the OnClick added in Start, so it is added again to keep
			// just-once mode working.
			this._button.onClick = listener;
			this._button.onClick.AddListener(this.OnClick);
		}

		/** Add Listener into Button
		 *  
		 * @method
		 * 
		 * @param {UnityAction} listener - listener reference
		 * 
		*/
		public void AddOnClickListener(UnityAction listener){
			
			if(this._button == null){
				return;
			}
			
			this._button.onClick.AddListener(listener);
		}

		/** Set Button Image
		 *  
		 * @method
		 * 
		 * @param {Sprite} sprite - sprite reference
		 * 
		*/
		public void SetSprite(Sprite sprite){

			if (this._button == null)
			{
				return;
			}
			
			this._button.image.sprite = sprite;
		}
		
		public Sprite GetSprite(){
			if (this._button == null)
			{
				return null;
			}
			
			return this._button.image.sprite;
		}
		

		public void SetImage(UnityEngine.UI.Image image){

			if (this._button == null)
			{
				return;
			}
			
			// Replaces the Image the Button refers to; SetSprite and GetSprite then read and write
			// that Image.
			this._button.image = image;
		}


		/** Get Button Image
		 *  
		 * @method
		 * 
		*/
		public UnityEngine.UI.Image GetImage(){
			if (this._button == null)
			{
				return null;
			}
			
			return this._button.image;
		}

		public virtual void SetButtonText(string text)
		{
			if (this._buttonText == null)
			{
				return;
			}
			
			this._buttonText.SetText(text);
		}

		public virtual string GetButtonText()
		{
			if (this._buttonText == null)
			{
				return string.Empty;
			}

			return this._buttonText.GetText();
		}

		/** Set Transition Mode
		 *  
		 * @method
		 * 
		 * @param {Selectable.Transition} transition - transition mode
		 * 
		*/
		public void SetTransition(Selectable.Transition transition){
			
			if (this._button == null)
			{
				return;
			}
			
			this._button.transition = transition;
		}


		/** Get Transition Mode
		 *  
		 * @method
		 * 
		*/
		public Selectable.Transition GetTransition(){
			
			if (this._button == null)
			{
				return Selectable.Transition.None;
			}
			
			return this._button.transition;
		}


		/// <summary>
		/// Called by the EventSystem when a pointer is pressed on this object. The matching pointer
		/// up arrives on the object that got the down, even if the pointer is released elsewhere.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData)
		{
			if (this._onPointerDown != null)
			{
				this._onPointerDown.Invoke();
			}
		}

		public void OnPointerUp (PointerEventData eventData)
		{
			if (this._onPointerUp != null)
			{
				this._onPointerUp.Invoke();
			}
		}

		/// <summary>
		/// Fires when the pointer leaves the object, including while it is pressed.
		/// </summary>
		public void OnPointerExit(PointerEventData eventData)
		{
			if (this._onPointerExit != null)
			{
				this._onPointerExit.Invoke();
			}
		}

		public void AddOnPointerDown(UnityAction listener)
		{
			this._onPointerDown.AddListener (listener);
		}

		public void AddOnPointerUp(UnityAction listener)
		{
			this._onPointerUp.AddListener (listener);
		}

		public void AddOnPointerExit(UnityAction listener)
		{
			this._onPointerExit.AddListener (listener);
		}
		
		public void RemoveOnPointerDown(UnityAction listener)
		{
			this._onPointerDown.RemoveListener (listener);
		}
		
		public void RemoveOnPointerUp(UnityAction listener)
		{
			this._onPointerUp.RemoveListener (listener);
		}
		
		public void RemoveOnPointerExit(UnityAction listener)
		{
			this._onPointerExit.RemoveListener (listener);
		}

		/// <summary>
		/// Removes only listeners added with AddOnPointerDown; these events have none set in the
		/// Inspector.
		/// </summary>
		public void ClearOnPointerDown()
		{
			this._onPointerDown.RemoveAllListeners ();
		}
		
		public void ClearOnPointerUp()
		{
			this._onPointerUp.RemoveAllListeners ();
		}
		
		public void ClearOnPointerExit()
		{
			this._onPointerExit.RemoveAllListeners ();
		}

	}

}
