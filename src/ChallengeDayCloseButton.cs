/*
 * Closes the daily challenge panel and then always runs the footer close as well.
 */
using UnityEngine;

public class ChallengeDayCloseButton : ClosePanelButton
{
    public void OnClickChallengeDayCloseButtonCallBack()
    {
        OnClickCloseButtonCallBack();
        ListSceneManager.s_instance.OnClickFooterColseButtonCallBack();
    }
}
