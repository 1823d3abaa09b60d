/*
 * Options scene controller that keeps a single instance and swaps the title text as tabs are
 * shown. Whenever the scene is enabled, it shows the main menu again and hides the back button.
 * Each On...Shown method only sets the title to one localization key.
 */
using UnityEngine;
using CLViews;

public class STOptionSceneController : STSceneController<STOptionSceneController> {
	
	[SerializeField]
	CLTextView _title;

	[SerializeField]
	CLTabMenuView _tabMenu;

	public override void Awake()
	{
		STOptionSceneController stOptionSceneController = SingletonMonoBehaviour<STOptionSceneController>.Instance;
		// A duplicate instance destroys this component and skips base setup.
		if (this != stOptionSceneController)
		{
			UnityEngine.Object.Destroy (this);
		}
		else
		{
			base.Awake();
		}
	}

	public override string GetSceneName()
	{
		return STSceneNameConstants.STOPTION_SCENE;
	}
	protected override void OnSceneEnable ()
	{
		STRootSceneManager.Instance.SetMainMenuVisible(true);
		STRootSceneManager.Instance.ChangeActiveBackButton (false);
	}

	void Start () {
	}

	public void OnUserSettingShown()
	{
		_title.SetText("LOCALIZATION_USER_SETTING");
	}

	public void OnSoundSettingShown()
	{
		_title.SetText("LOCALIZATION_SOUND_SETTING");
	}

	public void OnGraphicSettingShown()
	{
		_title.SetText("LOCALIZATION_GRAPHIC_SETTING");
	}

	public void OnBackupSettingShown()
	{
		_title.SetText("LOCALIZATION_BACKUP");
	}

	public void OnTutorialSettingShown()
	{
		_title.SetText("LOCALIZATION_HELP");
	}

	public void OnOtherSettingShown()
	{
		_title.SetText ("LOCALIZATION_OPTION_OTHER");
	}
}
