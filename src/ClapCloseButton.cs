/*
 * Closes the clap settings panel through the base close handler.
 */
using UnityEngine;

public class ClapCloseButton : ClosePanelButton
{
    public void OnClickClapCloseButtonCallBack()
    {
        base.OnClickCloseButtonCallBack();
    }
}
