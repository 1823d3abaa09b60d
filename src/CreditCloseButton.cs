/*
 * Close button for the credit panel. It first calls PlayStatsPanelParticles(true, true) on the
 * list-scene particle manager, then closes through the inherited callback.
 */
using UnityEngine;

public class CreditCloseButton : ClosePanelButton {
    public void OnClickCreditCloseButtonCallBack()
    {
        ListSceneParticleManager.s_instance.PlayStatsPanelParticles(true, true);
        OnClickCloseButtonCallBack();
    }
}
