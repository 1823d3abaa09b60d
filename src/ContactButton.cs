/*
 * Opens the configured panel through the base class, then logs a Contact click to analytics.
 */
using UnityEngine;

public class ContactButton : OpenPanelButton
{
    public void OnClickContactButtonCallBack(){
        OnClickOpenButtonCallBack();
        DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickButton", "Contact", 1);
    }
}
