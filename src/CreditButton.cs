/*
 * Stops the stats-panel particles, opens the panel through the base class, and logs an analytics
 * event.
 */
using UnityEngine;

public class CreditButton : OpenPanelButton
{
　　public void OnClickCreditButtonCallBack()
	{
	  ListSceneParticleManager.s_instance.PlayStatsPanelParticles(false, false);
		OnClickOpenButtonCallBack();
	　　DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickButton", "Credit");
	}
}
