/*
 * Note skin scene with four option toggles and a horizontal pager for choosing the skin. Start
 * hides the main menu and shows the back button. Setup then loads the stored toggle states and
 * sets the pager's starting screen from the stored skin type. Each toggle handler plays a button
 * sound and saves the new value. The pager handler maps the page index to a skin type, and each
 * description method shows one localized dialog.
 */
using UnityEngine;
using CLViews;
using UnityEngine.Events;
using uPools;

public class STNotesSkinSceneController : STSceneController<STNotesSkinSceneController> {

	/// <summary>
	/// Pager page order: indices 0, 1 and 2 map to DEFAULT, THINFLARE and SQUARE in
	/// OnPagerSwitched.
	/// </summary>
	private enum SkinIndex
	{
		DEFAULT, FLARE, QUARTS
	}

	[SerializeField]
	private CLToggleView _colorSchemeToggle;

	[SerializeField]
	private CLToggleView _holdGuideToggle;

	[SerializeField]
	private CLToggleView _guideEffectToggle;

	[SerializeField]
	private CLToggleView _scoreEffectToggle;

	[SerializeField]
	private CLHorizontalPagerView _skinPager;


	public override void Awake()
	{
		STNotesSkinSceneController stNotesSkinSceneController = SingletonMonoBehaviour<STNotesSkinSceneController>.Instance;
		// A duplicate instance removes its own component and skips base setup.
		if (this != stNotesSkinSceneController)
		{
			UnityEngine.Object.Destroy (this);
		}
		else
		{
			base.Awake();
		}
	}

	void Start () {
		STRootSceneManager.Instance.SetMainMenuVisible(false);
		STRootSceneManager.Instance.ChangeActiveBackButton(true);
		Setup();
	}

	private void Setup()
	{
		_colorSchemeToggle.SetIsOn (STOptionHelper.IsNotesColorScheme());
		_holdGuideToggle.SetIsOn (STOptionHelper.IsHoldGuideActive());
		_guideEffectToggle.SetIsOn (STOptionHelper.IsGuideEfectActive());
		_scoreEffectToggle.SetIsOn (STOptionHelper.IsScoreEffectActive());
		// The stored skin type is cast straight to a page index, so NoteSkinType values must line
		// up with the pager's page order.
		_skinPager.scrollSnap.StartingScreen = (int)STOptionHelper.GetNoteSkinType();
	}

	public void OnClickColorSchemeToggel(bool isOn)
	{
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		STOptionHelper.SetIsNotesColorScheme (isOn);
	}

	public void OnClickHoldEffectToggel(bool isOn)
	{
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		STOptionHelper.SetIsHoldGuideActive(isOn);
	}

	public void OnClickGuidEffectToggel(bool isOn)
	{
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		STOptionHelper.SetIsGuideEfectActive(isOn);
	}

	public void OnClickScoreEffectToggle(bool isOn)
	{
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		STOptionHelper.SetIsScoreEffectActive(isOn);
	}

	public void OnPagerSwitched(int currentPage)
	{
		// A page index outside 0 to 2 matches no case and saves nothing.
		switch((SkinIndex) currentPage)
		{
			case SkinIndex.DEFAULT :
				STOptionHelper.SetNoteSkinType(DataManager.NoteSkinType.DEFAULT);
				break;
			case SkinIndex.FLARE :
				STOptionHelper.SetNoteSkinType(DataManager.NoteSkinType.THINFLARE);
				break;
			case SkinIndex.QUARTS :
				STOptionHelper.SetNoteSkinType(DataManager.NoteSkinType.SQUARE);
				break;
		}
	}

	public void OpenColorSchemeDescription()
	{
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		var message = "LOCALAZATION_COLOR_SCHEME";
		CLDialogController.Instance.ShowOkDialog(" ", message);
	}

	public void OpenHoldEffectDescription()
	{
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		var message = "LOCALIZATION_DESCRIPTION_HOLD_GUID";
		CLDialogController.Instance.ShowOkDialog(" ", message);
	}

	public void OpenGuidEffectDescription()
	{
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		var message = "LOCALIZATION_GUID_EFFECT";
		CLDialogController.Instance.ShowOkDialog(" ", message);
	}

	public void OpenScoreEffectDescription()
	{	
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		var message = "LOCALIZATION_SCORE_EFFECT";
		CLDialogController.Instance.ShowOkDialog(" ", message);
	}
}
