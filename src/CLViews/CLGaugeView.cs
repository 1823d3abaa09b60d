/*
 * A slider view that differs only by reporting the gauge UI type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CLViews {
	public class CLGaugeView : CLSliderView {
		public override CLUIType.UIType GetUiType() {
			return CLUIType.UIType.CLGauge;
		}
	}
}
