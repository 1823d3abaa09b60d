/*
 * Stops the all-perfect particle and starts the stats panel particles, then opens the stats panel
 * and logs a Stats click to analytics.
 */
using UnityEngine;

public class StatsButton : OpenPanelButton
{
    public void OnClickStatsButtonCallBack() {
        ListSceneParticleManager.s_instance.PlayAllPerfectParticle(false);
        ListSceneParticleManager.s_instance.PlayStatsPanelParticles(true,true);
        OnClickOpenButtonCallBack();
        DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickButton", "Stats", 1);
    }
}
