/*
 * Opens the configured panel through the base class, then logs a ClapSelection click to analytics.
 */
using UnityEngine;

public class ClapSelectionButton : OpenPanelButton {

    public void OnclickClackButtonCallBack () {
        OnClickOpenButtonCallBack ();
        DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickButton", "ClapSelection", 1);
    }
}
