using UnityEngine;
using UnityEngine.UI;

namespace CLViews {
	/// <summary>
	/// Wrapper over a VerticalLayoutGroup; the accessors need _layout assigned or they throw.
	/// </summary>
	public class CLVerticalListView : CLUIComponentView {

		[SerializeField] private VerticalLayoutGroup _layout;

		public VerticalLayoutGroup layout {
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
		 *  You Can Test UIType by GetUiType() == CLUIType.UIType.CLVerticalList.
		 * @method
		 * 
		 * @return {UIType} return UIType. 
		*/
		public override CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLVerticalList;
		}

		/** Add Child Into List
		 * 		 
		 * @method
		 * 
		 * @param {GameObject} obj - list's child gameobject
		 * 
		*/
		public void AddChild(GameObject obj){
			// Keeps the world position; use the overload with false to keep a prefab's local
			// layout.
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
		 * @param {UnityEngine.TextAnchor} anchor - child's anchor(align up, center, down)
		 * 
		*/
		public void SetChildAlignment(TextAnchor anchor){
			// Sets where children sit in spare space, for example at the top, middle or bottom.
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

		public override bool IsContainer(){
			return true;
		}
	}

}
