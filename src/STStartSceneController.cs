using System.Collections;
using BestHTTP;

using LitJson;

using CLDefine;
using CLAPI;

using UnityEngine;
using UnityEngine.UI;
using CLViews;

public class STStartSceneController : STSceneController<STStartSceneController> {
	[SerializeField] private CriManaMovieControllerForUI _openingMovie;
	[SerializeField] private GameObject _dataRestoreButton;
	[SerializeField] private CLTextView _usernameLabel;
	[SerializeField] private CLTextView _clientVersionLabel;
	[SerializeField] private GameObject _hostNameLabel;
	[SerializeField] private CLButtonView _tapToStartButton;
	[SerializeField] private GameObject _criLogoSprite;
	[SerializeField] private GameObject _skipButton;
	[SerializeField] private Animator _animator;

	private bool _isLoop;

	public override void Awake () {
		if(this != SingletonMonoBehaviour<STStartSceneController>.Instance) {
			Destroy(this);
			return;
		}
		base.Awake();

		//開始シーンのみ先にスクリーン方向を横画面化.
		DataUtility.SetOrientation(true, true);
		Application.targetFrameRate = 60;

		SetupLaunuage();
		RequestIOSNotificationPermission();
	}

	// Use this for initialization
	private void Start () {
		STRootSceneManager.Instance.SetMainMenuVisible(false);
		STRootSceneManager.Instance.ChangeActiveBackButton(false);
		_usernameLabel.SetText("User ID : " + STUserHelper.GetUserName());
		_clientVersionLabel.SetText("Ver " + NetworkConstants.ANDROID_CLIENT_VERSION);
	}

	private void RequestIOSNotificationPermission () {
	#if UNITY_IOS
		UnityEngine.iOS.NotificationServices.RegisterForNotifications(
			UnityEngine.iOS.NotificationType.Alert |
			UnityEngine.iOS.NotificationType.Badge |
			UnityEngine.iOS.NotificationType.Sound);
	#endif
	}

	private void SetupLaunuage() {
		SystemLanguage deviceLanguage = Application.systemLanguage;
		switch (deviceLanguage) {
		case SystemLanguage.Japanese:
			Localization.language = Constants.LANGUAGE_JAPANESE;
			CLLanguageManager.Instance.SetLanguage(Constants.LANGUAGE_JAPANESE);
			break;
		case SystemLanguage.Korean:
			Localization.language = Constants.LANGUAGE_KOREAN;
			CLLanguageManager.Instance.SetLanguage(Constants.LANGUAGE_KOREAN);
			break;
		case SystemLanguage.ChineseSimplified:
			Localization.language = Constants.LANGUAGE_CHINESE_SI;
			CLLanguageManager.Instance.SetLanguage(Constants.LANGUAGE_CHINESE_SI);
			break;
		case SystemLanguage.ChineseTraditional:
			Localization.language = Constants.LANGUAGE_CHINESE_TR;
			CLLanguageManager.Instance.SetLanguage(Constants.LANGUAGE_CHINESE_TR);
			break;
		case SystemLanguage.Chinese:
			if (ComManager.GetSystemLanguage() == SystemLanguage.ChineseSimplified) {
				Localization.language = Constants.LANGUAGE_CHINESE_SI;
				CLLanguageManager.Instance.SetLanguage(Constants.LANGUAGE_CHINESE_SI);
			} else {
				Localization.language = Constants.LANGUAGE_CHINESE_TR;
				CLLanguageManager.Instance.SetLanguage(Constants.LANGUAGE_CHINESE_TR);
			};
			break;
		default:
			Localization.language = Constants.LANGUAGE_ENGLISH;
			CLLanguageManager.Instance.SetLanguage(Constants.LANGUAGE_ENGLISH);
			break;
		}
	}

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Private Methods
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	private void Update() {
		if (_openingMovie == null) {
			return;
		}
		if (_openingMovie.player == null) {
			return;
		}
		if (_openingMovie.player.frameInfo == null) {
			return;
		}
		if (_isLoop) {
			return;
		}
		if (_openingMovie.player.frameInfo.frameNoPerFile > 770) {
			_isLoop = true;
			ShowUI();
		}
	}

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Public Methods
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	public void OnClickSkipButton() {
		_isLoop = true;
		_skipButton.SetActive(false);
		ShowUI();
	}

	public void OnFadeInCanvasAnimationCallBack() {
		_openingMovie.Stop();
		_openingMovie.gameObject.SetActive(false);
	}

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Private Methods
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	private void ShowUI() {
		_animator.Play(ResourceNameConstants.RESOURCES_FADE_IN_STARTSCENE_TITLE, 1, 0f);
		STMusicPlayer.Instance.StopSe ();
		SingletonMonoBehaviour<STSceneLoader>.instance.soundCountroller.PlayBgmBySceneName(STSceneNameConstants.STSTART_SCENE, ResourceNameConstants.STARTMOVIE);
	}
		
	public void OnTapStartButton() {
		SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_TAP_TO_START);

		Debug.Log("[LOAD BENCHMARK TEST] START " + System.DateTime.Now.ToString("hh:mm:ss.ff"));

		_animator.Play("StartButtonEffectShow", 2, 0f);
		LoadListScene();
	}
		
	public void LoadListScene() {
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHTAPTOSTART);
		_tapToStartButton.SetEnable(false);

		_dataRestoreButton.GetComponent<CLButtonView>().SetEnable(false); 
		StartCoroutine(StartDelay());
	}

	private IEnumerator StartDelay() {
		yield return new UnityEngine.WaitForSeconds(1.5f);
		STRootSceneManager.Instance.MoveNetWorkConnectionScene();
	}

	public void OnClickBackupButton() {
		STRootSceneManager.Instance.MoveBackupScene();
	}
}
