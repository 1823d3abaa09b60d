/*
 * Base for per-scene singleton controllers. While alive, it listens to the loader's active-scene
 * changes and calls OnSceneEnable when its scene becomes active and OnSceneDisable when it stops
 * being active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class STSceneController<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour {
	public virtual void Awake() {
		SingletonMonoBehaviour<STSceneLoader>.Instance.AddOnActiveSceneChangedListener(OnActiveSceneChanged);
	}

	public virtual void OnDestroy() {
		SingletonMonoBehaviour<STSceneLoader>.Instance.RemoveOnActiveSceneChangedListener(OnActiveSceneChanged);
	}
	
	private void OnActiveSceneChanged(Scene before, Scene after) {
		if (after.name == GetSceneName()) {
			OnSceneEnable();
		} else if (before.name == GetSceneName()) {
			OnSceneDisable();
		}
	}

	public virtual string GetSceneName() {
		// Subclasses return their scene's name here so that the change events can match it.
		return string.Empty;
	}

	protected virtual void OnSceneEnable() {
	}
	protected virtual void OnSceneDisable() {
	}
}
