/*
 * Asks for confirmation with a localized prompt; on yes, it shows a localized completion alert
 * right away.
 */
using UnityEngine;

public class StoreRestoreButton : MonoBehaviour {

	public void OnClickRestoreButotnCallBack(){
		MusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBUTTON);

		var text = Localization.Get ("LOCALAZATION_PURCASE");
		AlertController.CreateSelectionAlert (text, () => {
			YesFunc();
		});
	}

	public void YesFunc(){
		CompleteFunc();
	}


	private void CompleteFunc(){
		var text = Localization.Get ("LOCALAZATION_PURCASE_COMPLETED");
		AlertController.CreateConsentAlert (text);
	}
}
