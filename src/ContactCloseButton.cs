/*
 * Close button for the contact panel; its callback only forwards to the inherited close handler.
 */
using UnityEngine;

public class ContactCloseButton : ClosePanelButton {
	public void OnClickNewsCloseButtonCallBack ()
	{
		OnClickCloseButtonCallBack ();
	}
}
