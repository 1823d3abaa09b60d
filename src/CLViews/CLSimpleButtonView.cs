/*
 * Button view without a label: setting text does nothing and reading it always returns an empty
 * string.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CLViews {
	public class CLSimpleButtonView : CLButtonView {

		public override CLUIType.UIType GetUiType ()
		{
			return CLUIType.UIType.CLSimpleButton;
		}

		public override void SetButtonText(string text)
		{
		}
		
		public override string GetButtonText()
		{
			return string.Empty;
		}
	}

}
