using UnityEngine;
using UnityEngine.UI;

namespace CLViews {
	/// <summary>
	/// Wrapper over a HorizontalLayoutGroup; the accessors need _layout assigned or they throw.
	/// </summary>
	public class CLHorizontalListView : CLUIComponentView {
		[SerializeField] private HorizontalLayoutGroup _layout;
		
		public HorizontalLayoutGroup layout {
			get{
				return this._layout;
			}
			set{
				this._layout = value;
			}
		}

		// Use this for initialization
		void Awake () {
		
		}

		void Start () {		
		}
		
		// Update is called once per frame
		void Update () {	
		  
		}

		/** Get UI Type
		 *  You Can Test UIType by GetUiType() == CLUIType.UIType.CLHorizontalList.
		 * @method
		 * 
		 * @return {UIType} return UIType. 
		*/
		public override CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLHorizontalList;
		}

		/** Add Child Into List
		 * 		 
		 * @method
		 * 
		 * @param {GameObject} obj - list's child gameobject
		 * 
		*/
		public void AddChild(GameObject obj){
			// Keeps the world position; use the two-argument overload with false to keep the local
			// layout of a prefab.
			obj.transform.SetParent (this.gameObject.transform);
		}

		/** Add Child Into List 
		 * 		 
		 * @method
		 * 
		 * @param {GameObject} obj - list's child gameobject
		 * 
		 * @param {bool} worldPositionStays
		 * 
		 * @see https://docs.unity3d.com/ScriptReference/Transform.SetParent.html
		*/
		public void AddChild(GameObject obj,bool worldPositionStays){
			obj.transform.SetParent (this.gameObject.transform, worldPositionStays);
		}

		/** Set Child Alignment
		 * 		 
		 * @method
		 * 
		 * @param {UnityEngine.TextAnchor} anchor - child's anchor(align left, center, right)
		 * 
		*/
		public void SetChildAlignment(TextAnchor anchor){
			this._layout.childAlignment = anchor;
		}

		/** Get Child Alignment
		 * 		 
		 * @method
		 * 
		*/
		public TextAnchor GetChildAlignment(){
			return this._layout.childAlignment;
		}

		
		/** Set Child Force Expand Height
		 * 		 
		 * @method
		 * 
		 * @param {bool} enable - enable or disable
		 * 
		*/
		public void SetChildForceExpandHeight(bool enable){
			// When on, children are stretched to the full height of the row.
			this._layout.childForceExpandHeight = enable;
		}
		

		/** Set Child Force Expand Width
		 * 		 
		 * @method
		 * 
		 * @param {bool} enable - enable or disable
		 * 
		*/
		public void SetChildForceExpandWidth(bool enable){
			// When on, spare width is shared out among the children.
			this._layout.childForceExpandWidth = enable;
		}

		public override bool IsContainer(){
			return true;
		}
	}
}
