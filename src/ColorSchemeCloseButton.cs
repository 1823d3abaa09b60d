/*
 * Close button for the color-scheme panel; its callback only forwards to the inherited
 * OnClickCloseButtonCallBack.
 */
using UnityEngine;

public class ColorSchemeCloseButton :ClosePanelButton
{
	public void OnClickClapCloseButtonCallBack ()
	{
		OnClickCloseButtonCallBack ();
	}
}
