using UnityEngine;
using UnityEngine.UI;

namespace CLViews {
	/// <summary>
	/// Tab toggle that shows its linked container when selected and hides it when deselected.
	/// </summary>
	public class CLTabMenuButtonView : CLToggleView {
		[SerializeField] private UnityEngine.Events.UnityEvent _onSelected;
		[SerializeField] private CLTabMenuContainerView _container;

		[SerializeField] private int _index = -1;



		void Start(){
			// Setup runs before SetIndex, so the container receives the sibling index rather than
			// the serialized -1.
			this.Setup ();
			
			if (this._container) {
				this._container.SetIndex (this._index);
			}
		}
		
		void OnValidate(){
			// OnValidate runs in the editor on every inspector change, so each run adds another
			// copy of the value-changed listener.
			this.Setup ();	
		}
		
		private void Setup(){		
			this.OnSelected (this.IsOn ());		
			this.AddOnValueChangedListener (this.OnSelected);
			// The index follows the button's place among its siblings, so reordering the tabs
			// changes it.
			this._index = this.transform.GetSiblingIndex ();
		}

		public override CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLTabMenuButton;
		}	
		
		/** On Selected Event Method here. you can add event listener, or pass event method onSelected UnityEvent inspector
		*  
		* @method
		* 
		* @param {bool} selected - true is selected false is deselected
		*	
		*/
		public void OnSelected(bool selected){
			if (selected) {

				if (this._onSelected != null) {
					this._onSelected.Invoke ();
				}

				if (this._container != null) {
					this._container.Show ();
				}
			} else {

				if (this._container != null) {
					this._container.Hide ();
				}
			}
		}

		public CLTabMenuContainerView GetTabMenuContainerView(){
			return this._container;
		}

		/** Set On Selected UnityEvent. 
		*  
		* @method
		* 
		* @param {UnityEngine.Events.UnityEvent} listener - On Selected UnityEvent Reference
		* 
		*/
		public void SetOnSelectedListener(UnityEngine.Events.UnityEvent listener){
		// Replaces the inspector-set event and all of its listeners.
		this._onSelected = listener;
	}
	
	 /** Add Listener for On Selected UnityEvent.
		*  
		* @method
		* 
		* @param {UnityEngine.Events.UnityAction} listener - On Selected Listener
		*	
		*/
	public void AddOnSelectedListener(UnityEngine.Events.UnityAction listener){
		if(this._onSelected == null){
			this._onSelected = new UnityEngine.Events.UnityEvent();
		}
		this._onSelected.AddListener (listener);
	}

		/** Get Index
		 * @method
		 * 
		 * @return {int} index 
		*/
		public int GetIndex(){
			return this._index;
			
		}

	}
	
}
