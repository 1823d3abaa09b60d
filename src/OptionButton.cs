/*
 * Stops the all-perfect particle before opening the option panel, then logs an Option click to
 * analytics.
 */
using UnityEngine;

public class OptionButton : OpenPanelButton
{
	public void OnClickOptionButtonCallBack(){
		ListSceneParticleManager.s_instance.PlayAllPerfectParticle (false);
		OnClickOpenButtonCallBack ();
		DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickButton", "Option", 1);
	}
}
