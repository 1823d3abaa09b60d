/*
 * Closes the panel through the base class and then notifies ListSceneManager of the footer close.
 */
using UnityEngine;

public class NewsCloseButton : ClosePanelButton
{
    public void OnClickNewsCloseButtonCallBack(){
        OnClickCloseButtonCallBack();

        ListSceneManager.s_instance.OnClickFooterColseButtonCallBack ();
    }
}
