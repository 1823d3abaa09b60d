/*
 * Closes the panel through the base handler, then notifies the list scene manager.
 */
using UnityEngine;

public class StoreCloseButton : ClosePanelButton {

	public void OnClickOptionCloseButtonCallBack() {
		OnClickCloseButtonCallBack();
		ListSceneManager.s_instance.OnClickFooterColseButtonCallBack();
	}
}
