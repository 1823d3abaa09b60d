/*
 * Runs the pre-play screen for either a chosen song or random mode. Start reads the play mode, the
 * saved boost choice and the song id, then Setup fills the matching sub-view and the character
 * view. Pressing play locks touch and asks the sub-view whether play may start. Guests go straight
 * to StartGame; other players first send a player-activity request, and its success removes the
 * used boost items and then starts the game. The boost dialog writes
 * _currentChoiceMagnificationId, and DetermineBoostMagnificationId turns that into
 * _selectedBoostMagnification and the shown count.
 */
using System;
using System.Collections.Generic;
using CLViews;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class STGameStartSceneController : STSceneController<STGameStartSceneController>
{
	public override void Awake()
	{
		// A copy that is not the registered singleton instance removes this component and skips
		// base setup, so only one controller serves the scene.
		if (this != SingletonMonoBehaviour<STGameStartSceneController>.Instance)
		{
			UnityEngine.Object.Destroy(this);
			return;
		}
		base.Awake();
	}

	public override string GetSceneName()
	{
		return STSceneNameConstants.STGAMESTART_SCENE;
	}

	protected override void OnSceneEnable()
	{
		SingletonMonoBehaviour<STRootSceneManager>.Instance.EnableOnlyHeader();
		SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);
		if (this._playMode == PlayMode.RANDOM)
		{
			return;
		}
		// _selectedMusicId stays -1 until Start reads the intent, so an enable before that plays
		// no preview.
		if (this._selectedMusicId < 0)
		{
			return;
		}
		STMusic music = STModelManager<STMusicMaster>.instance.FindMusicById(this._selectedMusicId);
		if (music == null)
		{
			return;
		}
		// The 30-second preview starts at previewStart seconds converted to milliseconds, e.g.
		// 12.5 becomes 12500.
		STMusicPlayer.Instance.PlayMusicSample(music.filename, 30f, (long)(music.previewStart * 1000f));
	}

	private void Start()
	{
		// The mode is read first because Setup, the play press, StartGame and the character
		// refresh all choose the random or normal branch from it.
		this._playMode = DataManager.GetInstance().playMode;
		this._characterLeftSpace.SetActive(this._playMode != PlayMode.RANDOM);
		STSystemGuideManager.instance.ShowGuideIfNotShown(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_GAME_START);
		SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_GAME_START_SCENE);
		// The saved choice is loaded before Setup so that DetermineBoostMagnificationId checks it
		// against the current item count.
		this._currentChoiceMagnificationId = STOptionHelper.SelectedBoostMagnification;
		this._selectedMusicId = SingletonMonoBehaviour<STSceneLoader>.Instance.intent.GetInt(IntentConstants.INTENT_SELECTED_ID, 1);
		this.Setup();
	}

	private void Setup()
	{
		this._characterContainerView.Setup(STPlayer.instance.playerData.currentCharacterId);
		// Guests get a dimmed, non-clickable boost button and a hidden count, and
		// DetermineBoostMagnificationId is never run for them, so _selectedBoostMagnification
		// stays null.
		if (STPlayer.instance.isGuestUser)
		{
			this._boostButton.interactable = false;
			this._boostImage.color = new Color(1f, 1f, 1f, 0.5f);
			this._characterContainerView.SetGuestMode();
			this._consumeCountView.SetConsumeCount(0);
		}
		else
		{
			this.DetermineBoostMagnificationId();
		}
		if (this._playMode == PlayMode.RANDOM)
		{
			this._randomModeView.Setup();
			// Random mode starts its own background music here, and PlayGamePlaySe stops it again
			// on the play press.
			SingletonMonoBehaviour<STSceneLoader>.instance.soundCountroller.PlayBgmBySceneName(STSceneNameConstants.STGAMESTART_SCENE, ResourceNameConstants.STARTMOVIE);
		}
		else
		{
			this._normalModeView.Setup(this._playMode);
		}
	}

	public void OnClickPlayButtonCallBack()
	{
		this.PlayGamePlaySe();
		if (DataManager.difficulty == Difficulty.NORMAL)
		{
			SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_MUSIC_PLAY_NORMAL);
		}
		else if (DataManager.difficulty == Difficulty.HARD)
		{
			SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_MUSIC_PLAY_HARD);
		}
		if (DataManager.GetInstance().playMode == PlayMode.RATING)
		{
			SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_RATING_MODE);
		}
		// Touch is disabled before the sub-view is asked, so no second tap arrives while the start
		// is decided. It is turned back on when the sub-view refuses, or later by
		// ErrorCheckPlayerActivityRequest.
		this._animator.Play("StartGame", 2);
		SingletonMonoBehaviour<STRootSceneManager>.Instance.eventSystem.SetTouchEnable(false);
		bool canStart = false;
		if (this._playMode == PlayMode.RANDOM)
		{
			canStart = this._randomModeView.OnClickPlayButton();
		}
		else
		{
			canStart = this._normalModeView.OnClickPlayButton();
		}
		if (!canStart)
		{
			SingletonMonoBehaviour<STRootSceneManager>.Instance.eventSystem.SetTouchEnable(true);
			return;
		}
		// The back button stays hidden from here until the game starts or the activity request
		// fails.
		SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(false);
		if (STPlayer.instance.isGuestUser)
		{
			this.StartGame();
		}
		else
		{
			this.SendCheckPlayerActivity();
		}
	}

	public void SendCheckPlayerActivity()
	{
		// -1 is sent as the boost id when no boost is selected.
		int boostMagnificationId = -1;
		if (this._selectedBoostMagnification != null)
		{
			boostMagnificationId = this._selectedBoostMagnification.id;
		}
		STMusic music = STModelManager<STMusicMaster>.instance.FindMusicById(this._selectedMusicId);
		// The difficulty comes from the intent and defaults to 0, the same default that
		// STNormalModeGameStartView uses.
		Difficulty intentData = (Difficulty)SingletonMonoBehaviour<STSceneLoader>.Instance.intent.GetInt(IntentConstants.INTENT_SELECTED_DIFFICULTY, 0);
		STScore scoreData = music.GetScoreData(intentData);
		STPlayerActivityManager.instance.SendCheckPlayerActivityStartRequest(boostMagnificationId, scoreData.id, new UnityAction<JsonData>(this.OnStartSendSuccess), new UnityAction(this.OnStartSendError));
	}

	private void OnStartSendSuccess(JsonData jd)
	{
		// The outcome is found by searching the serialized raw_data text for a status code. On
		// "ST200" the selected boost's consumeCount is subtracted from the local boost item count
		// before the game starts, e.g. 3 owned and a consumeCount of 2 leaves 1. Each of the three
		// error codes restores input before it shows the connection-error dialog.
		JsonData json = STJsonHelper.getJson(jd, "raw_data", null);
		if (json.ToJson().Contains("ST200"))
		{
			if (this._selectedBoostMagnification != null)
			{
				STModelManager<STItemManager>.instance.AddItemCount((int)ItemType.BOOST, -this._selectedBoostMagnification.consumeCount, false);
			}
			this.StartGame();
		}
		else if (json.ToJson().Contains("ST400"))
		{
			this.ErrorCheckPlayerActivityRequest();
			CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
		}
		else if (json.ToJson().Contains("ST401"))
		{
			this.ErrorCheckPlayerActivityRequest();
			CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
		}
		else if (json.ToJson().Contains("ST402"))
		{
			this.ErrorCheckPlayerActivityRequest();
			CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
		}
	}

	private void OnStartSendError()
	{
		this.ErrorCheckPlayerActivityRequest();
	}

	/// <summary>
	/// Undoes the lock from the play press: the back button, touch input and the play button all
	/// come back.
	/// </summary>
	private void ErrorCheckPlayerActivityRequest()
	{
		SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);
		SingletonMonoBehaviour<STRootSceneManager>.Instance.eventSystem.SetTouchEnable(true);
		this._playButtonView.button.enabled = true;
	}

	private void StartGame()
	{
		// Hides the root UI. Random mode hands over to the roulette, and
		// STRandomModeGameStartView.OnFinishRoulette calls GoToGameScene. Normal mode waits 0.5
		// seconds for the FadeOut animation and then calls GoToGameScene by name through Invoke.
		SingletonMonoBehaviour<STRootSceneManager>.instance.SetUIVisible(false, false);
		if (this._playMode == PlayMode.RANDOM)
		{
			this._randomModeView.StartRoulette();
		}
		else
		{
			this._animator.Play("FadeOut", 2);
			base.Invoke("GoToGameScene", 0.5f);
		}
	}

	public void GoToGameScene()
	{
		// Clears IS_CANCEL and stops the preview before the scene changes.
		SingletonMonoBehaviour<STSceneLoader>.Instance.intent.SetBool(IntentConstants.IS_CANCEL, false);
		STMusicPlayer.Instance.StopMusicSample();
		SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveGameScene();
	}

	private void PlayGamePlaySe()
	{
		if (this._playMode == PlayMode.RANDOM)
		{
			STMusicPlayer.Instance.StopBgm();
			STMusicPlayer.Instance.PlaySe(ResourceNameConstants.CHANGESETTINGS);
		}
		else
		{
			STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHPLAYBUTTON);
		}
	}

	public void OnClickBoostSettingButton()
	{
		// Builds the boost dialog from every boost magnification in the master. Each change in the
		// dialog only updates _currentChoiceMagnificationId, and only OK applies it. Cancel has no
		// callback, so a value picked before cancelling stays in the field.
		GameObject gameObject = CLDialogController.Instance.ShowDialog("LOCALIZATION_ITEM_SETTING", this._boostSettingBodyPrefab);
		STBoostSettingDialogView extensionData = CLDialogView.GetExtensionData<STBoostSettingDialogView>(gameObject);
		List<STBoostMagnification> list = new List<STBoostMagnification>(STModelManager<STItemMaster>.instance.boostMagnificationList.Values);
		extensionData.Setup(list, new UnityAction<int>(this.OnChangedValue));
		CLDialogView component = gameObject.GetComponent<CLDialogView>();
		string localizedText = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_CANCEL");
		component.AddButton(localizedText, null, CLDialogButtonType.NORMAL);
		component.AddButton("OK", new UnityAction(this.OnClickBoostDialogOkButton), CLDialogButtonType.NORMAL);
	}

	public void OnChangedValue(int magnificationId)
	{
		this._currentChoiceMagnificationId = magnificationId;
	}

	public void OnClickBoostDialogOkButton()
	{
		this.DetermineBoostMagnificationId();
	}

	/// <summary>
	/// Checks the wanted boost against the number of boost items owned. If it uses more than are
	/// owned, the entry that FindBoostMagnificationByCount returns for the owned count is used
	/// instead, e.g. wanted uses 5 and 2 are owned, so the lookup for 2 is used. A null result
	/// hides the count and saves 0. Otherwise the count is shown and the wanted id is saved, not
	/// the id of a replacement.
	/// </summary>
	private void DetermineBoostMagnificationId()
	{
		STBoostMagnification boostMagnification = STModelManager<STItemMaster>.instance.FindBoostMagnificationById(this._currentChoiceMagnificationId);
		int itemCount = STModelManager<STItemManager>.instance.GetItemCount((int)ItemType.BOOST);
		if (boostMagnification.consumeCount > itemCount)
		{
			this._selectedBoostMagnification = STModelManager<STItemMaster>.instance.FindBoostMagnificationByCount(itemCount);
		}
		else
		{
			this._selectedBoostMagnification = boostMagnification;
		}
		if (this._selectedBoostMagnification == null)
		{
			this._consumeCountView.SetConsumeCount(0);
			STOptionHelper.SelectedBoostMagnification = 0;
		}
		else
		{
			this._consumeCountView.SetConsumeCount(this._selectedBoostMagnification.consumeCount);
			STOptionHelper.SelectedBoostMagnification = this._currentChoiceMagnificationId;
		}
	}

	public void OnClickPlaySettingButton()
	{
		GameObject gameObject = CLDialogController.Instance.ShowDialog("LOCALIZATION_GAME_SETTING", this._playSettingBodyPrefab);
		STPlaySettingDialogView extensionData = CLDialogView.GetExtensionData<STPlaySettingDialogView>(gameObject);
		extensionData.Setup();
		CLDialogView component = gameObject.GetComponent<CLDialogView>();
		string localizedText = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_CANCEL");
		component.AddButton(localizedText, null, CLDialogButtonType.NORMAL);
		component.AddButton("OK", new UnityAction(this.OnPlaySettingOkButton), CLDialogButtonType.NORMAL);
	}

	public void OnPlaySettingOkButton()
	{
	}

	public void OnClickCharacterSelectButton()
	{
		SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveCharactorSelectScene(STPlayer.instance.playerData.currentCharacterId, new UnityAction<STIntent>(this.OnUnloadedCharacterSelectScene));
	}

	private void OnUnloadedCharacterSelectScene(STIntent intent)
	{
		// Runs when the character-select scene is unloaded. Restores the header and back button
		// the way OnSceneEnable does, then refreshes every view that shows the current character,
		// including the home scene's image.
		SingletonMonoBehaviour<STRootSceneManager>.Instance.EnableOnlyHeader();
		SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);
		this._characterContainerView.Setup(STPlayer.instance.playerData.currentCharacterId);
		if (this._playMode == PlayMode.RANDOM)
		{
			this._randomModeView.UpdateCharacterView();
		}
		else
		{
			this._normalModeView.UpdateCharacter();
		}
		SingletonMonoBehaviour<STHomeSceneManager>.instance.UpdateCharacterImage();
	}

	[SerializeField]
	private GameObject _characterLeftSpace;

	[SerializeField]
	private STNormalModeGameStartView _normalModeView;

	[SerializeField]
	private STRandomModeGameStartView _randomModeView;

	[SerializeField]
	private STCharacterContainerView _characterContainerView;

	[SerializeField]
	private GameObject _boostSettingBodyPrefab;

	[SerializeField]
	private GameObject _playSettingBodyPrefab;

	[SerializeField]
	private STConsumeBoostCountView _consumeCountView;

	/// <summary>
	/// Null when no boost will be used. SendCheckPlayerActivity sends its id, and
	/// OnStartSendSuccess deducts its consumeCount.
	/// </summary>
	private STBoostMagnification _selectedBoostMagnification;

	[SerializeField]
	private CLButtonView _playButtonView;

	[SerializeField]
	private Button _boostButton;

	[SerializeField]
	private Image _boostImage;

	[SerializeField]
	private Animator _animator;

	private PlayMode _playMode;

	[SerializeField]
	private Button _characterChangeButton;

	/// <summary>
	/// -1 until Start loads the saved choice; after that it holds the id last picked in the boost
	/// dialog.
	/// </summary>
	private int _currentChoiceMagnificationId = -1;

	/// <summary>
	/// -1 until Start reads the song id from the intent.
	/// </summary>
	private int _selectedMusicId = -1;
}
