/*
 * Controls the shop scene. It keeps a single controller instance and picks the header and
 * back-button layout from how the scene was entered. On Start it shows the shop guide if needed
 * and sets up the four tab menus. The current tab lives in _currentTab: the toggle handlers update
 * it and refresh the localized title, and ChangeOrbShopTab returns to the orb tab by turning its
 * toggle on.
 */
using UnityEngine;

public class STShopSceneController : STSceneController<STShopSceneController> {
	[SerializeField] private CLViews.CLTextView _titleLabel;
	[SerializeField] private UnityEngine.UI.Toggle _orbToggleButton;

	[SerializeField] private STOrbShopTabMenuView _orbShopTabMenu;
	[SerializeField] private STBoostShopTabMenuView _boostShopTabMenu;
	[SerializeField] private STRuneShopTabMenuView _runeShopTabMenu;
	[SerializeField] private STCharacterExpShopTabMenuView _characterExpShopTabMenu;

	private bool _fromFooter;

	private STShopSceneConstants.ShopTab _currentTab = STShopSceneConstants.DEFAULT_TAB;

	public override void Awake () {
		// A duplicate controller removes only this component and skips base.Awake, leaving the
		// singleton's instance in charge.
		if(this != SingletonMonoBehaviour<STShopSceneController>.Instance) {
			Destroy(this);
			return;
		}
		base.Awake();
	}

	public override string GetSceneName() {
		return STSceneNameConstants.STSHOP_SCENE;
	}

	protected override void OnSceneEnable() {
		
		// _fromFooter is read in Start from the loader intent's stackClear flag. True shows the
		// main menu without a back button; false shows only the header with a back button.
		if (_fromFooter) {
			STRootSceneManager.Instance.ChangeActiveBackButton(false);
			STRootSceneManager.Instance.SetMainMenuVisible(true);
		} else {
			STRootSceneManager.Instance.ChangeActiveBackButton(true);
			STRootSceneManager.Instance.EnableOnlyHeader();
		}

	}

	// Use this for initialization
	private void Start () {
		_fromFooter = SingletonMonoBehaviour<STSceneLoader>.instance.intent.stackClear;
		STSystemGuideManager.instance.ShowGuideIfNotShown(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_SHOP);
		Setup();
	}

	private void Setup() {
		ChangeTitleLabel();

		_orbShopTabMenu.Setup();
		_boostShopTabMenu.Setup();
		_runeShopTabMenu.Setup();
		_characterExpShopTabMenu.Setup();
	}

	private void ChangeTitleLabel() {
		string title = string.Empty;
		// A tab value with no case leaves the title empty.
		switch (_currentTab) {
		case STShopSceneConstants.ShopTab.ORB_SHOP:
			title = Localization.Get(STLocalizationConstants.LOCALIZATION_ORB);
			break;
		case STShopSceneConstants.ShopTab.RUNE_SHOP:
			title = Localization.Get(STLocalizationConstants.LOCALIZATION_RUNE);
			break;
		case STShopSceneConstants.ShopTab.BOOST_SHOP:
			title = Localization.Get(STLocalizationConstants.LOCALIZATION_BOOST);
			break;
		case STShopSceneConstants.ShopTab.CHARACTER_EXP_SHOP:
			title = Localization.Get(STLocalizationConstants.LOCALIZATION_CHARACTER_EXP);
			break;
		}

		_titleLabel.SetText(title);
	}

	//Event handlers.
	public void OnTapOrbButton(bool value) {
		// A toggle also reports false when it is switched off, so only the true call changes the
		// tab.
		if (value) {
			_currentTab = STShopSceneConstants.ShopTab.ORB_SHOP;
			ChangeTitleLabel();
		}
	}
	
	public void OnTapRuneButton(bool value) {
		if (value) {
			_currentTab = STShopSceneConstants.ShopTab.RUNE_SHOP;
			ChangeTitleLabel();
		}
	}

	public void OnTapBoostButton(bool value) {
		if (value) {
			_currentTab = STShopSceneConstants.ShopTab.BOOST_SHOP;
			ChangeTitleLabel();
		}
	}

	public void OnTapCharacterExpButton(bool value) {
		if (value) {
			_currentTab = STShopSceneConstants.ShopTab.CHARACTER_EXP_SHOP;
			ChangeTitleLabel();
		}
	}

	public void ChangeOrbShopTab() {
		if (_orbToggleButton == null) {
			return;
		}
		// Setting isOn raises the toggle's value-changed event, so handlers bound to the orb
		// toggle run.
		_orbToggleButton.isOn = true;
	}
}
