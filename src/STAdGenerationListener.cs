/*
 * Drives one ad placement. ShowAd puts up the network progress overlay, initializes the SDK with
 * this GameObject and the Android placement id, and loads unless an ad is already ready. The VAMP
 * handlers then react to load, failure, completion, close and expiry by raising the matching
 * inspector UnityEvents. A received ad is shown at once, and the overlay is hidden on failure or
 * completion.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class STAdGenerationListener : MonoBehaviour {
	[SerializeField] private UnityEvent _onLoadSuccess;
	[SerializeField] private UnityEvent _onLoadFailed;
	[SerializeField] private UnityEvent _onCompleted;
	[SerializeField] private UnityEvent _onClosed;
	[SerializeField] private UnityEvent _onExpired;

	public void ShowAd() {
		SingletonMonoBehaviour<STRootSceneManager>.Instance.ShowNetworkConnectingProgress();
		VAMPUnitySDK.initVAMP(gameObject, STAnalyticsConstants.AD_GENERATION_PLACEMENT_ID_ANDROID);

		if (!VAMPUnitySDK.isReady()) {
			VAMPUnitySDK.load();
		}
	}

	private IEnumerator testLoad() {
		yield return new WaitForSeconds(2.0f);
		VAMPDidReceive("[Ad load complete on editor]");
	}

	private void Show() {
		// Show only runs while the SDK reports that an ad is ready.
		if (VAMPUnitySDK.isReady()) {
			VAMPUnitySDK.show();
		}
	}

	//ロード完了
	private void VAMPDidReceive(string msg) {
		Debug.Log ("[STAdGenerationListener::VAMPDidReceive]");
		_onLoadSuccess.Invoke();
		Show();
	}

	//ロード失敗
	private void VAMPDidFail(string msg) {
		Debug.Log ("[STAdGenerationListener::VAMPDidFail]");
		SingletonMonoBehaviour<STRootSceneManager>.Instance.HideNetworkConnectingProgress();
		_onLoadFailed.Invoke();
	}


	//広告視聴完了
	private void VAMPDidComplete(string msg) {
		Debug.Log ("[STAdGenerationListener::VAMPDidComplete]");
		SingletonMonoBehaviour<STRootSceneManager>.Instance.HideNetworkConnectingProgress();
		_onCompleted.Invoke();
	}

	//広告が閉じた
	private void VAMPDidClose(string msg) {
		Debug.Log ("[STAdGenerationListener::VAMPDidClose]");
		_onClosed.Invoke();
	}

	//広告の有効期限が切れた(ロード完了期限切れ/視聴不完了終了)
	private void VAMPDidExpired(string msg) {
		Debug.Log ("[STAdGenerationListener::VAMPDidExpired]");
		// An expired ad is reloaded through ShowAd, which also puts the progress overlay back up,
		// before listeners are told.
		ShowAd();
		_onExpired.Invoke();
	}

}
