/*
 * Lazily created singleton that loads guide assets by resource path and shows them as a sprite
 * pager dialog. A guide is marked as seen through the dialog's callback.
 */
using UnityEngine;

public class STSystemGuideManager {
	private static STSystemGuideManager _instance;
	public static STSystemGuideManager instance {
		get {
			if (_instance == null) {
				_instance = new STSystemGuideManager();
			}
			return _instance;
		}
	}
	
	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Public Methods
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */

	public void ShowGuideIfNotShown(string guideScriptPath) {
		// Guest users never get the automatic guide.
		if (STPlayer.instance.isGuestUser) {
			return;
		}
		STSystemGuide guide = Resources.Load<STSystemGuide>(guideScriptPath);
		// Guides already seen are skipped here; ShowGuide with a path shows a guide regardless.
		if (!guide.isShown) {
			ShowGuide(guide);
		}
	}

	public bool IsShownGuide(string guideScriptPath) {
		STSystemGuide guide = Resources.Load<STSystemGuide>(guideScriptPath);
		return guide.isShown;
	}

	public void ShowGuide(string guideScriptPath, UnityEngine.Events.UnityAction onReachLastPage = null, bool alwaysClosable = false) {
		STSystemGuide guide = Resources.Load<STSystemGuide>(guideScriptPath);
		ShowGuide(guide, onReachLastPage, alwaysClosable);
	}

	public void ShowGuide(STSystemGuide guide, UnityEngine.Events.UnityAction onReachLastPage = null, bool alwaysClosable = false) {
		STDialogHelper.ShowSpritePagerDialog(guide.title, guide.sprites, guide.messages, alwaysClosable,
			() => {
				// The guide is marked seen before the caller's optional callback runs.
				guide.SaveToShown();
				if (onReachLastPage != null) {
					onReachLastPage.Invoke();
				}
			}
			);
	}
}
