/*
 * Vertical pager that casts the inherited scroll snap to VerticalScrollSnap, so that field must
 * hold one. It refreshes the layout after every SetChildOrder.
 */
using UnityEngine.UI.Extensions;
using UnityEngine.UI;
using UnityEngine;

namespace CLViews {
	public class CLVerticalPagerView : CLBasePager {

		public override CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLVerticalPager;
		}

		
		/// <summary>
		/// Passes false for worldPositionStays, unlike the two-argument overload, where the caller
		/// chooses.
		/// </summary>
		public void AddChild(GameObject obj){
			
			((VerticalScrollSnap)this._scrollSnap).AddChild (obj,false);
		}
		
		public void AddChild(GameObject obj,bool WorldPositionStays){
			
			((VerticalScrollSnap)this._scrollSnap).AddChild (obj,WorldPositionStays);
		}

		public VerticalScrollSnap GetVerticalScrollSnap(){
			return ((VerticalScrollSnap)this._scrollSnap);
		}

		public void UpdateLayout(){
			((VerticalScrollSnap)this._scrollSnap).UpdateLayout ();
		}
		
		
		public override void SetChildOrder(int current , int after){
			base.SetChildOrder (current , after);
			UpdateLayout ();
		}
	}

}
