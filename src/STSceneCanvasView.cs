/*
 * Ties a scene's canvas to STSceneLoader's fade sequence. On Awake it registers itself under its
 * scene's name, takes a sorting order from the loader and reports a fade-in start. Animation
 * events then report the fade-in end or, after PlayFadeOutRemoveAnimation, the fade-out end
 * followed by the stored callback.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(CanvasGroup))]
[RequireComponent(typeof(Animator))]
public class STSceneCanvasView : MonoBehaviour {

	private UnityAction _onFadeOutFinish;

	private bool _onFadeInAnimation = false;

	private void Awake() {
		STSceneLoader loader = SingletonMonoBehaviour<STSceneLoader>.Instance;
		loader.SetSceneCanvasViewToIntent(GetSceneName(), this);
		// Sorting order equals the loader's intent count at this moment; three entries give order
		// 3.
		base.gameObject.GetComponent<Canvas>().sortingOrder = loader.intentList.Count;
		SingletonMonoBehaviour<STSceneLoader>.Instance.OnStartFadeIn();
		_onFadeInAnimation = true;
	}

	private void OnDestroy() {
		// If destroyed during the fade-in, it still reports the end so the loader gets the
		// matching finish call.
		if (_onFadeInAnimation) {
			SingletonMonoBehaviour<STSceneLoader>.Instance.OnFinishFadeIn();
		}
	}

	public void PlayFadeOutRemoveAnimation(UnityAction onFinish) {
		GetComponent<Animator>().Play(ResourceNameConstants.RESOURCES_FADE_OUT_REMOVE_ANIMATION);
		_onFadeOutFinish = onFinish;
	}

	public void OnFadeInFinish() {
		_onFadeInAnimation = false;
		SingletonMonoBehaviour<STSceneLoader>.Instance.OnFinishFadeIn();


	}

	public void OnFadeOutRemoveFinish() {
		SingletonMonoBehaviour<STSceneLoader>.Instance.OnFinishFadeOut();
		if (_onFadeOutFinish != null) {
			_onFadeOutFinish();
		}
	}

	public string GetSceneName() {
		GameObject root = this.gameObject.transform.root.gameObject;
		for(int i = 0; i < SceneManager.sceneCount; i++) {
			Scene scene = SceneManager.GetSceneAt(i);
			foreach(GameObject go in scene.GetRootGameObjects()) {
				if (go == root) {
					return scene.name;
				}
			}
		}
		return null;
	}
}
