/*
 * Stops the all-perfect particle, opens the store panel through the base class, and logs an event.
 */
using UnityEngine;

public class StoreButton : OpenPanelButton
{
	public void OnClickStoreButtonCallBack()
	{
		ListSceneParticleManager.s_instance.PlayAllPerfectParticle( false );
		OnClickOpenButtonCallBack();
		DataUtility.GoogleAnalyticsLogEvent( SceneNameConstants.LIST_SCENE, "OnClickButton", "Store" );
	}
}
