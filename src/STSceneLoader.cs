/*
 * Manages additive scene loading with a static stack of intents. LoadScene clears or pops the
 * stack when the intent asks for it, pushes the new intent, loads the scene additively, makes it
 * active once it has loaded, and blocks touch input for a short interval. Removing a scene runs
 * the intent's unload callback, may play a fade-out, and then unloads the scene asynchronously;
 * when the unload cannot start, Update retries it. A counter keeps the loading object visible
 * while scene changes are pending. Scene events change the BGM according to the intents' flags and
 * forward active-scene changes to registered listeners.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class STSceneLoader : SingletonMonoBehaviour<STSceneLoader>
{
	// Inspector fields
	[SerializeField]
	private GameObject _sceneLoadingObject;

	private STIntent _currentIntent;
	/// <summary>
	/// Counts the scene changes still pending. StartSceneChanging raises it, and
	/// FinishSceneChanging lowers it and clamps it at zero.
	/// </summary>
	private int _sceneLoadingObjectCounter = 0;
	[SerializeField]
	private STSoundController _soundCountroller;

	private UnityEvent<Scene, Scene> _onActiveSceneChanged = new OnActiveSceneChangedEvent();

	/// <summary>
	/// Seconds that touch input stays disabled after each LoadScene.
	/// </summary>
	private static float MIN_LOAD_INTERVAL = 0.5f;

	// シーン履歴（スタック）
	private static Stack<STIntent> _intentList = new Stack<STIntent>();

	/// <summary>
	/// Holds the names of scenes whose unload could not be started. Update retries them every frame
	/// until UnloadSceneAsync returns an operation.
	/// </summary>
	private static List<string> _removeSceneNameList = new List<string>();


	public Stack<STIntent> intentList
	{
		get { return _intentList; }
	}

	public GameObject sceneLoadingObject
	{
		get { return _sceneLoadingObject; }
	}

	public STIntent intent
	{
		get { return _currentIntent; }
	}

	public STSoundController soundCountroller
	{
		get { return _soundCountroller; }
	}


	// Unity event functions

	void Awake()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
		SceneManager.sceneUnloaded += OnSceneUnLoaded;
		SceneManager.activeSceneChanged += OnActiveSceneChanged;
	}

	private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode)
	{
		// Only scenes with an intent on the stack are handled. LoadScene pushes the intent before
		// it starts loading, so the intent is found here.
		STIntent intent = FindIntentByName(scene.name);
		if (intent == null)
		{
			return;
		}

		// シーン変更時に、必要であればBGMを変更する
		if (intent.isChangeBGM)
		{
			ChangeBgm(scene.name);
		}
	}

	private void OnActiveSceneChanged

		(UnityEngine.SceneManagement.Scene before, UnityEngine.SceneManagement.Scene after)
	{
		_onActiveSceneChanged.Invoke(before, after);
	}

	/**
	 * function AddOnActiveSceneChangedListener
	 * アクティブシーンが変わったら呼びたい処理を登録する
	 * @param UnityAction<Scene, Scene> listner - 登録する処理
	 */
	public void AddOnActiveSceneChangedListener

	(UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene> listener)
	{
		_onActiveSceneChanged.AddListener(listener);
	}

	/**
	 * function RemoveOnActiveSceneChangedListener
	 * アクティブシーンが変わったら呼びたい処理を削除する
	 * @param UnityAction<Scene, Scene> listner - 削除する処理
	 */
	public void RemoveOnActiveSceneChangedListener

	(UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene> listener)
	{
		_onActiveSceneChanged.RemoveListener(listener);
	}

	private void OnSceneUnLoaded(UnityEngine.SceneManagement.Scene scene)
	{
		// After an unload, the intent now on top of the stack decides whether its scene's BGM is
		// restored, not the scene that was unloaded.
		if (_intentList.Count == 0)
		{
			return;
		}

		// ひとつ前のシーンのBGMがかかっていなければ戻す
		if (_intentList.Peek().isChangeBGM)
		{
			ChangeBgm(_intentList.Peek().sceneName);
		}
	}

	/**
	 * function LoadScenes
	 * intentListをからシーンをロードする
	 * @param List<STIntent> intents
	 * @return void
	 */
	public void LoadScenes(List<STIntent> intents)
	{
		foreach (STIntent intent in intents)
		{
			LoadScene(intent);
		}
	}

	public void LoadScene(STIntent intent)
	{
		_currentIntent = intent;

		// シーン遷移前処理
		if (intent.stackClear)
		{
			// With stackClear set, every stacked scene is unloaded and canBack is not checked.
			RemoveAllScenes();
		}
		else if (!intent.canBack)
		{
			// When canBack is false, the current top is popped and unloaded, so the new scene
			// replaces it instead of stacking on top of it.
			RemoveCurrentScene();
		}

		_intentList.Push(intent);
		string sceneName = intent.sceneName;
		SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);

		StartCoroutine(SetActiveScene(sceneName));

		//ここで連続タップの操作不能にするしたい
		STRootSceneManager.Instance.eventSystem.SetTouchEnable(false);
		StartCoroutine(UnlockLoadSceneInterval());
	}

	/**
	 * function UnlockLoadSceneInterval
	 * シーン読み込みのインターバルが終わったらEventSystemを動作可にする
	 */
	private IEnumerator UnlockLoadSceneInterval()
	{
		yield return new WaitForSeconds(MIN_LOAD_INTERVAL);

		STRootSceneManager.Instance.eventSystem.SetTouchEnable(true);
	}

	private IEnumerator SetActiveScene(string sceneName)
	{
		Scene scene = SceneManager.GetSceneByName(sceneName);
		while (!scene.isLoaded)
		{
			yield return null;
		}
		SceneManager.SetActiveScene(scene);
	}

	public void RemoveCurrentScene()
	{
		if (_intentList.Count <= 0)
		{
			return;
		}

		STIntent intent = _intentList.Pop();
		RemoveScene(intent);
	}

	public string GetCurrentSceneName()
	{
		if (_intentList.Count == 0)
		{
			return string.Empty;
		}

		STIntent intent = _intentList.Peek();
		return intent.sceneName;
	}

	public void BackScene()
	{
		RemoveCurrentScene();
		// 現在のシーンが変わったかを確認するメソッドはないので
		// 表示中のシーンをActiveにする
		if (_intentList.Count == 0)
		{
			return;
		}
		Scene scene = SceneManager.GetSceneByName(_intentList.Peek().sceneName);
		SceneManager.SetActiveScene(scene);
	}

	public void RemoveAllScenes(string excludeSceneName = "")
	{
		STIntent intentExcluded = null;
		// Pops every intent and sets aside the one whose name matches excludeSceneName instead of
		// unloading it. Example: for a stack of Home, Shop and Mail (top) with Home excluded, Mail
		// and then Shop are unloaded, and Home is pushed back and made active.
		while (_intentList.Count > 0)
		{
			STIntent currentIntent = _intentList.Pop();
			if (currentIntent.sceneName == excludeSceneName)
			{
				intentExcluded = currentIntent;
			}
			else
			{
				RemoveScene(currentIntent);
			}
		}

		_intentList.Clear();

		// 除外したシーンは最後にアクティブにする
		if (intentExcluded != null)
		{
			_intentList.Push(intentExcluded);
			Scene scene = SceneManager.GetSceneByName(excludeSceneName);
			SceneManager.SetActiveScene(scene);
		}
	}

	/**
	 * function IsLoaded
	 * 指定したシーンがロード済みか取得する
	 * @parame string sceneName - シーン名
	 * @return bool
	 */
	public bool IsLoaded(string sceneName)
	{
		foreach (STIntent intent in _intentList)
		{
			if (intent.sceneName == sceneName)
			{
				return true;
			}
		}
		return false;
	}


	private void RemoveScene(STIntent intent)
	{
		if (intent.onUnloaded != null)
		{
			intent.onUnloaded.Invoke(intent);
		}

		// Each removal raises the counter once. RemoveSceneAsync lowers it again when progress
		// reaches 0.9, or Update lowers it once a retried unload starts.
		StartSceneChanging();

		// Unity's bool conversion is false for a missing or destroyed view, so in that case the
		// unload starts at once without the fade-out.
		if (intent.loadedSceneCanvasView)
		{
			intent.loadedSceneCanvasView.PlayFadeOutRemoveAnimation(() =>
				{
					StartCoroutine(RemoveSceneAsync(intent.sceneName));
				});
		}
		else
		{
			StartCoroutine(RemoveSceneAsync(intent.sceneName));
		}
	}

	public void OnStartFadeIn()
	{
		StartSceneChanging();
	}

	public void OnFinishFadeIn()
	{
		FinishSceneChanging();
	}

	public void OnFinishFadeOut()
	{
	}

	private IEnumerator RemoveSceneAsync(string sceneName)
	{
		AsyncOperation async = SceneManager.UnloadSceneAsync(sceneName);
		if (async == null)
		{
			Debug.Log("[SceneLoader::RemoveSceneAsync] failed to unload scene : " + sceneName);
			_removeSceneNameList.Add(sceneName);
		}
		else
		{
			yield return new WaitWhile(() => async.progress < 0.9f);
			FinishSceneChanging();
		}
	}

	void Update()
	{
		if (_removeSceneNameList.Count == 0)
		{
			return;
		}

		for (int i = 0; i < _removeSceneNameList.Count; i++)
		{
			AsyncOperation async = SceneManager.UnloadSceneAsync(_removeSceneNameList[i]);
			if (async == null)
			{
				continue;
			}

			Debug.Log("[SceneLoader::Update] unload scene success : " + _removeSceneNameList[i]);
			_removeSceneNameList.RemoveAt(i);
			FinishSceneChanging();
		}
	}

	public void ChangeBgm(string sceneName)
	{
		if (_soundCountroller != null)
		{
			_soundCountroller.PlayBgmBySceneName(sceneName);
		}
	}

	private void StartSceneChanging()
	{
		_sceneLoadingObject.SetActive(true);
		_sceneLoadingObjectCounter++;
	}

	private void FinishSceneChanging()
	{
		_sceneLoadingObjectCounter--;
		// Example: two pending unloads bring the counter to 2. The first finish leaves it at 1 and
		// the object stays visible; the second reaches 0 and hides the object. Clamping at zero
		// keeps extra finish calls from driving the counter negative.
		if (_sceneLoadingObjectCounter <= 0)
		{
			_sceneLoadingObjectCounter = 0;
			_sceneLoadingObject.SetActive(false);
		}
	}

	public STIntent SetSceneCanvasViewToIntent(string sceneName, STSceneCanvasView view)
	{
		foreach (STIntent intent in _intentList)
		{
			// Stack enumeration runs from the top down, so the view is attached to the newest
			// intent with this name that has no view yet. Returns null when every matching intent
			// already has a view.
			if (intent.sceneName == sceneName && intent.loadedSceneCanvasView == null)
			{
				intent.loadedSceneCanvasView = view;
				return intent;
			}
		}

		return null;
	}

	private STIntent FindIntentByName(string sceneName)
	{
		foreach (STIntent intent in _intentList)
		{
			if (intent.sceneName == sceneName)
			{
				return intent;
			}
		}

		return null;
	}
}
