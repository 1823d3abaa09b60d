/*
 * Plain container view that reports the CLContainer type and counts as a container.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CLViews {
	public class CLContainerView : CLUIComponentView {

		public override CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLContainer;
		}

		public override bool IsContainer(){
			return true;
		}

	}

}
