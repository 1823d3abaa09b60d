/*
 * A horizontal pager that also holds serialized next and previous button views, exposes those two
 * through properties, and reports the slide-selector UI type.
 */
using UnityEngine;

namespace CLViews {
	public class CLHorizontalSlideSelectorView : CLHorizontalPagerView {
		[SerializeField] private CLSimpleButtonView _next;
		[SerializeField] private CLSimpleButtonView _prev;
		[SerializeField] private CLHorizontalPagerView _pager;

		public CLSimpleButtonView nextButton {
			get {
				return _next;
			}
			set {
				_next = value;
			}
		}
		public CLSimpleButtonView prevButton {
			get {
				return _prev;
			}
			set {
				_prev = value;
			}
		}

		public override CLUIType.UIType GetUiType() {
			return CLUIType.UIType.CLHorizontalSlideSelector;
		}
	}
}
