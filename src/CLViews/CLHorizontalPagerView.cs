/*
 * Horizontal pager that casts the inherited scroll snap to HorizontalScrollSnap for adding
 * children and for layout, so that field must hold one. Each SetChildOrder is followed by
 * UpdateLayout, so positions match the new sibling order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace CLViews {
	public class CLHorizontalPagerView : CLBasePager {

		public override CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLHorizontalPager;
		}

		public void AddChild(GameObject obj){
			
			((HorizontalScrollSnap)this._scrollSnap).AddChild (obj);
		}

		public void AddChild(GameObject obj,bool WorldPositionStays){
			
			((HorizontalScrollSnap)this._scrollSnap).AddChild (obj,WorldPositionStays);
		}

		public HorizontalScrollSnap GetHorizontalScrollSnap(){
			return ((HorizontalScrollSnap)this._scrollSnap);
		}


		public void UpdateLayout(){
			((HorizontalScrollSnap)this._scrollSnap).UpdateLayout ();
		}


		public override void SetChildOrder(int current , int after){
			base.SetChildOrder (current , after);
			UpdateLayout ();
		}

	}

}
