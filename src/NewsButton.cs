/*
 * Opens the configured news panel through the base class, then logs a News click to analytics.
 */
using UnityEngine;

public class NewsButton : OpenPanelButton {

    public void OnclickNewsButtonCallBack () {
        OnClickOpenButtonCallBack ();
        DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickButton", "News", 1);
    }
}
