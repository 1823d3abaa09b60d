/*
 * Closes the stats panel through the base class, then stops its particles, restarts the background
 * particles and notifies the list scene manager.
 */
using UnityEngine;

public class StatsCloseButton : ClosePanelButton
{
	public void OnClickStatsCloseButtonCallBack()
	{
		OnClickCloseButtonCallBack();
	  ListSceneParticleManager.s_instance.PlayStatsPanelParticles(false, false);
	  ListSceneParticleManager.s_instance.PlayBackGroundParticle(true);
		ListSceneManager.s_instance.OnClickFooterColseButtonCallBack();
	}
}
