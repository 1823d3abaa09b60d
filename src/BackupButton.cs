/*
 * Opens the configured panel through the base class, then logs a Backup click to analytics.
 */
using UnityEngine;

public class BackupButton : OpenPanelButton
{
    public void OnClickContactButtonCallBack(){
        OnClickOpenButtonCallBack();
        DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickButton", "Backup", 1);
    }
}
