/*
 * Opens the challenge calendar once. A static flag blocks repeat clicks; it is set before the
 * analytics event and the scene manager call, and it can be cleared only through the set-only
 * property.
 */
using UnityEngine;

public class ChallengeCalendarButton : OpenPanelButton
{
    private static bool _isOpenedButton = false;

    public static bool s_isOpenedButton
    {
        set { _isOpenedButton = value; }
    }

    public void OnClickChallengeCalendarButtonCallBack()
    {
        if (_isOpenedButton)
        {
            return;
        }
        s_isOpenedButton = true;
        DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickButton",
            "ChallengeCalendar", 1);
        ListSceneManager.s_instance.OnClickChallengeCalendarButton();
    }
}
