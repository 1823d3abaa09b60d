/*
 * Closes the panel through the base class and then notifies ListSceneManager of the footer close.
 */
using UnityEngine;

public class OptionCloseButton : ClosePanelButton
{
    public void OnClickOptionCloseButtonCallBack(){
        OnClickCloseButtonCallBack();

        ListSceneManager.s_instance.OnClickFooterColseButtonCallBack ();
    }
}
