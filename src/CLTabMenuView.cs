/*
 * Reports the selected tab of a toggle group. It returns the CLTabMenuButtonView on the first
 * active toggle and that button's index, or -1 when no toggle is active or the group is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class CLTabMenuView : MonoBehaviour {

	[SerializeField] CLViews.CLToggleGroupView _toggleGroup;

	public int GetCurrentIndex(){

		CLViews.CLTabMenuButtonView uiTabView = this.GetCurrentToggle ();

		if (uiTabView) {
			return uiTabView.GetIndex();
		}
		
		return -1;
	}

	public CLViews.CLTabMenuButtonView GetCurrentToggle(){
		
		if (this._toggleGroup) {
			foreach(Toggle toggle in this._toggleGroup.GetActiveToggles()){
				CLViews.CLTabMenuButtonView uiTabView = toggle.GetComponent<CLViews.CLTabMenuButtonView>();
				
				return uiTabView;
			}
		}

		return null;
	}
	
}
