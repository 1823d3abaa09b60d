using UnityEngine;
using UnityEngine.UI;


namespace CLViews {
	/// <summary>
	/// Wrapper over a ScrollRect; the scrolling setters need _scrollRect assigned or they throw.
	/// </summary>
	public class CLScrollViewView : CLUIComponentView {
		[SerializeField] private ScrollRect _scrollRect;
		[SerializeField] private CLImageView _scrollbarHorizontal;
		[SerializeField] private CLImageView _scrollbarVertical;

		public ScrollRect scrollRect {
			get{
				return this._scrollRect;
			}
			set{
				this._scrollRect = value;
			}
		}

		public CLImageView scrollbarHorizontal {
			get{
				return this._scrollbarHorizontal;
			}
			
			set{
				this._scrollbarHorizontal = value;
			}
		}

		public CLImageView scrollbarVertical {
			get{
				return this._scrollbarVertical;
			}
			
			set{
				this._scrollbarVertical = value;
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
		 *  You Can Test UIType by GetUiType() == CLUIType.UIType.CLScrollView.
		 * @method
		 * 
		 * @return {UIType} return UIType. 
		*/
		public override CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLScrollView;
		}
		
		public override bool IsContainer(){
			return true;
		}

		/** Add Child Into List
		 * 		 
		 * @method
		 * 
		 * @param {GameObject} obj - list's child gameobject
		 * 
		*/
		public void AddChild(GameObject obj){
			// Parents to this object itself, not the ScrollRect's content, so the child does not
			// scroll unless this object is the content.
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
		

		/** Set horizontal scrolring enable or not
		*  
		* @method
		* 
		* @param {bool} enable - scrolling enable or not
		* 
		*/
		public void SetHorizontalEnable(bool enable){
			// Turns off dragging along x; the content position is kept.
			this._scrollRect.horizontal = enable;
		}
		
		/** Get horizontal scrolring enable or not
		*  
		* @method
		* 
		* @return {bool} scrolling enable or not
		* 
		*/
		public bool IsHorizontalEnable(){
			return this._scrollRect.horizontal;
		}

		/** Set vertical scrolling enable or not
		*  
		* @method
		* 
		* @param {bool} enable - scrolling enable or not
		* 
		*/
		public void SetVerticalEnable(bool enable){
			// Turns off dragging along y; the content position is kept.
			this._scrollRect.vertical = enable;
		}
		
		/** Get vertical scrolring enable or not
		*  
		* @method
		* 
		* @return {bool} scrolling enable or not
		* 
		*/
		public bool IsVerticalEnable(){
			return this._scrollRect.vertical;
		}
	}
}
