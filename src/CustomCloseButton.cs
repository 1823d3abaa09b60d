/*
 * Close button for the customize panel; its callback only forwards to the inherited close handler.
 */
using UnityEngine;

public class CustomCloseButton : ClosePanelButton
{
    public void OnClickClapCloseButtonCallBack()
    {
        OnClickCloseButtonCallBack();
    }
}
