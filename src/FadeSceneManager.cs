/*
 * Keeps one persistent object that fades a black panel over the screen, loads the next scene
 * asynchronously behind it with a progress bar, and then fades the panel away again. LoadScene
 * claims the static isFading flag and records the previous and target scene names. When the fade
 * to opaque finishes, it starts GoScene, which shows the bar under "UI Root", loads the scene,
 * activates it and starts the reverse tween. Only that tween's finish handler clears isFading, so
 * LoadScene calls made before then are ignored with a log message.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>シーン切り替え時にフェードアウトさせるクラス</summary>
public class FadeSceneManager : MonoBehaviour{
	
	///<summary>シーンフェード用のチャイルドオブジェクトのプレハブ</summary>
	GameObject fadePanel;
	TweenAlpha _fadePanelTweenAlpha;
	BoxCollider _fadePanelBoxCollider;
	///<summary>フェードの最大値</summary>
	Color fadeAlpha = new Color (0, 0, 0, 0);
	///<summary>フェード開始時に設定→終了時にリセットすることにより多重ロードを防ぐ</summary>
	public static bool isFading = false;

	private string _beforeLoadSceneName;
	private string _loadSceneName;

	/// <summary>
	/// Handle to the running GoScene, kept so the end-of-transition handler can stop it.
	/// </summary>
	private Coroutine _goSceneCoroutine;
	
	GameObject progressBarPrefab;

	public string beforeLoadSceneName{
		get{
			return _beforeLoadSceneName;
		}
		private set{
			_beforeLoadSceneName = value;
		}
	}
	public string loadSceneName{
		get{
			return _loadSceneName;
		}
		private set{
			_loadSceneName = value;
		}
	}


	
	//インスタンス用の変数に自身のクラスを代入する
	public static FadeSceneManager s_instance = null;
	
	
	//Awake→Start→Update→OnDestroy
	void Awake ()
	{
		//もしシーン遷移用のインスタンスが何も保持していなければ代入しフェード用のパネルを作成
		if (s_instance == null) {
			// Finds whichever FadeSceneManager is loaded, which may be a different object from
			// this one; the check below destroys this object if it is not the one found.
			s_instance = (FadeSceneManager) FindObjectOfType(typeof(FadeSceneManager));
			if (s_instance == null) {
				Debug.LogError (typeof(FadeSceneManager) + "is nothing");
			}
			progressBarPrefab = Resources.Load("Prefabs/Utility/LoadingSliderBar") as GameObject;
			
			setFadePanel ();
		}
		
		//すでに保持していれば自分のゲームオブジェクトを削除する
		if (this != s_instance) {
			Destroy (this.gameObject);
			return;
		}
		
		//シーン遷移後もゲームオブジェクトを消さないようにする
		DontDestroyOnLoad (this.gameObject);
		
		//初めのシーンを代入しておく
		loadSceneName = SceneManager.GetActiveScene ().name;
	}


	void setFadePanel(){

		var fadePanelPrefab = Resources.Load ("Prefabs/Utility/FadePanel") as GameObject;
		fadePanel = (GameObject)Instantiate (fadePanelPrefab);
		_fadePanelTweenAlpha = fadePanel.GetComponent<TweenAlpha>();
		_fadePanelBoxCollider = fadePanel.GetComponent<BoxCollider>();
		// The collider stays off until a transition starts and is turned off again when the
		// fade-in ends.
		_fadePanelBoxCollider.enabled = false;
		// Parenting under this object lets DontDestroyOnLoad carry the panel into later scenes.
		fadePanel.transform.parent = this.gameObject.transform;
		
	}

	/// <summary>シーン遷移を行う</summary>
	/// <param name="_sceneName">_scene name.</param>
	/// <param name="_interval">_interval.</param>
	public void LoadScene (string _sceneName, float _interval)
	{
		// Same transition with no delay before the fade starts.
		this.LoadScene (_sceneName, _interval, 0);
	}

	public void LoadScene (string _sceneName, float _interval, float waitTime)
	{
		//フェード中だったらシーン遷移出来ない様にする
		if (!isFading) {
			isFading = true;
			
			//シーンを遷移するので遷移前のシーン名を保持する
			beforeLoadSceneName = loadSceneName;
			
			//シーン名を保持しておく
			loadSceneName = _sceneName;

			FadeOutBlackPanel (_sceneName, _interval, waitTime);
		} else {
			Debug.Log ("フェード中のためシーン遷移出来ません");
		}
	}

	/// <summary>フェードアウトを別関数に切り分けておく</summary>
	private void FadeOutBlackPanel (string sceneName, float interval, float waitTime)
	{
		_fadePanelBoxCollider.enabled = true;

		// A scaled tween would never advance while the game is paused, so it switches to real
		// time; OnFinishedFadeoutBlackPanel switches it back.
		if(Time.timeScale == 0.0f){
			_fadePanelTweenAlpha.ignoreTimeScale = true;
		}


		_fadePanelTweenAlpha.from = 0;
		_fadePanelTweenAlpha.to = 1;
		_fadePanelTweenAlpha.duration = interval;
		_fadePanelTweenAlpha.delay = waitTime;
		// The true argument registers the callback for a single firing, so handlers from earlier
		// transitions do not pile up on the shared tween.
		EventDelegate.Add(_fadePanelTweenAlpha.onFinished, () => {
			_goSceneCoroutine = StartCoroutine( GoScene (sceneName));
		}, true);
		

		// The reset comes after from and to are set, so the tween restarts at alpha 0 instead of
		// continuing from its last position.
		_fadePanelTweenAlpha.ResetToBeginning ();
		_fadePanelTweenAlpha.enabled = true;
	}

	/// <summary>指定した時間待った後にシーンを更新する</summary>
	/// <returns>The scene.</returns>
	/// <param name="sceneName">Scene name.</param>
	private IEnumerator GoScene (string sceneName) {
		
		//Loadingパネルが消されるので、それを回避する
		//黒背景が消えた事を確認してから、資源を読み込み、シーン遷移する
		_fadePanelTweenAlpha.GetComponent<SpriteRenderer> ().enabled = false;

		var sliderBar = NGUITools.AddChild(GameObject.Find("UI Root"), progressBarPrefab).GetComponent<LoadingSliderBar>();
		
		AsyncOperation _async = SceneManager.LoadSceneAsync (sceneName);

		// While activation is held back, Unity stops load progress at 0.9, which is why the loop
		// below ends there and not at 1.
		_async.allowSceneActivation = false;
		
		
		while (_async.progress < 0.9f)
		{
			// 0 ～ 90 %のロード中に呼ばれる処理
			// sliderValue に 0 ～ 1 の値を入れるとスライダーバーが 0 ～ 90 ％に図ってくれます
			sliderBar.progress = _async.progress;
			
			yield return null;
		}
		//0.9f以降はアクティベイトを行わないと処理が進まない
		_async.allowSceneActivation = true;
		// Waits until the new scene is active before the panel is revealed.
		yield return _async;
		
		_fadePanelTweenAlpha.GetComponent<SpriteRenderer> ().enabled = true;
		FadeOutBlackPanel();
	}

	private void FadeOutBlackPanel () {

		// Duration is not set here, so the fade-in reuses the interval passed to LoadScene, and
		// delay is cleared so it starts at once.
		_fadePanelTweenAlpha.ResetToBeginning ();
		_fadePanelTweenAlpha.from = 1;
		_fadePanelTweenAlpha.to = 0;
		_fadePanelTweenAlpha.delay = 0;
		_fadePanelTweenAlpha.enabled = true;
		EventDelegate.Add(_fadePanelTweenAlpha.onFinished, () => {
			OnFinishedFadeoutBlackPanel();
		}, true);

	}


	/// <summary>シーン遷移を終了させる</summary>
	private void OnFinishedFadeoutBlackPanel () {
		_fadePanelBoxCollider.enabled = false;
		// The next LoadScene can proceed only after this flag is cleared at the end of the
		// fade-in.
		isFading = false;

		if(_fadePanelTweenAlpha.ignoreTimeScale){
			_fadePanelTweenAlpha.ignoreTimeScale = false;
		}

		if(_goSceneCoroutine != null){
			StopCoroutine(_goSceneCoroutine);
		}
	}

}
