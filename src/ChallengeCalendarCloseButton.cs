/*
 * Closes the calendar panel, then also runs the footer close when the panel manager reports one
 * panel or none left after that close.
 */
using UnityEngine;

public class ChallengeCalendarCloseButton : ClosePanelButton
{
    public void OnClickChallengeCalendarCloseButtonCallBack()
    {
        base.OnClickCloseButtonCallBack();

        if (ListSceneManager.s_instance.panelManager.getCount() <= 1)
        {
            ListSceneManager.s_instance.OnClickFooterColseButtonCallBack();
        }
    }
}
