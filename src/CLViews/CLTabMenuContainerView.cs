/*
 * Tab content panel. Show and Hide toggle the object's active state, and the resulting OnEnable
 * and OnDisable raise the display and hidden events. These events can be replaced whole or are
 * created on the first Add. The index is -1 until SetIndex, which CLTabMenuButtonView.Start calls
 * with its own sibling index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CLViews {
	public class CLTabMenuContainerView : CLUIComponentView {

		[SerializeField] private UnityEngine.Events.UnityEvent _onDisplay;
		[SerializeField] private UnityEngine.Events.UnityEvent _onHidden;

		
		private int _index = -1;

		/// <summary>
		/// Fires on every activation, including the first one when the scene loads, not only
		/// through Show. Show on an already active object fires nothing.
		/// </summary>
		void OnEnable(){
			if (this._onDisplay == null) {
				return;
			}
			
			this._onDisplay.Invoke ();
		}
		
		void OnDisable(){
			if (this._onHidden == null) {
				return;
			}
			
			this._onHidden.Invoke ();
		}

		public override CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLTabMenuContainer;
		}

		public override bool IsContainer(){
			return true;
		}
		
		public void Show(){
			
			this.gameObject.SetActive (true);	
		}
		
		public void Hide(){
			
			this.gameObject.SetActive (false);	
		}

		
		public void SetOnDisplayListener(UnityEngine.Events.UnityEvent listener){
			this._onDisplay = listener;
		}
		
		public void SetOnHiddenListener(UnityEngine.Events.UnityEvent listener){
			this._onHidden = listener;
		}
		
		public void AddOnDisplayListener(UnityEngine.Events.UnityAction listener){
			
			if(this._onDisplay == null){
				this._onDisplay = new UnityEngine.Events.UnityEvent();
			}
			
			this._onDisplay.AddListener (listener);
		}
		
		public void AddOnHiddenListener(UnityEngine.Events.UnityAction listener){
			
			if(this._onHidden == null){
				this._onHidden = new UnityEngine.Events.UnityEvent();
			}
			
			this._onHidden.AddListener (listener);
		}


		public void SetIndex(int index){
			this._index = index;
		}
		
		public int GetIndex(){
			return this._index;
			
		}
	}
	
}
