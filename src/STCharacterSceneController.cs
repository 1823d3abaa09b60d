/*
 * Runs the character screen: it shows the current user character and exp item count, opens the exp
 * dialog and sends the power-up request. UseExpItem records the count and locks input. On success,
 * the local level, exp, item and rune counts are updated and the exp animation scene opens, and
 * its return callback unlocks input; a failure unlocks input at once. Callbacks from the select
 * and skin scenes refresh the view when the player comes back.
 */
using CLViews;
using System;
using LitJson;
using UnityEngine;

public class STCharacterSceneController : STSceneController<STCharacterSceneController>
{
    [SerializeField]
    private STUserCharacterDetailView _characterDetailView;
    [SerializeField]
    private GameObject _selectItemCountPrefab;
    [SerializeField]
    private CanvasGroup _canvasGroup;

    [SerializeField]
    private CLTextView _expItemCountLabel;
    [SerializeField]
    private CLButtonView _powerUpButton;

    private STUserCharacter _currentUseCharacter;
    private int _useItemCount;

    public override void Awake()
    {
        // Only the registered singleton survives; a duplicate component destroys itself and skips
        // base initialization.
        if (this != SingletonMonoBehaviour<STCharacterSceneController>.Instance)
        {
            Destroy(this);
            return;
        }
        base.Awake();
    }

    public override string GetSceneName()
    {
        return STSceneNameConstants.STCHARACER_SCENE;
    }

    protected override void OnSceneEnable()
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(true);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(false);
    }

    private void Start()
    {
        Setup();
    }

    public void Setup()
    {
        STSystemGuideManager.instance.ShowGuideIfNotShown(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_CHARACTER_MAIN);
        // Setup also runs after returning from character select, and it reads the current
        // character from player data each time.
        int currentCharacterId = STPlayer.instance.playerData.currentCharacterId;
        _currentUseCharacter = STModelManager<STCharacterManager>.instance.FindUserCharacter(currentCharacterId);
        _characterDetailView.Setup(_currentUseCharacter);

        int expItemCount = STModelManager<STItemManager>.instance.GetItemCount((int)ItemType.CHARACTER_EXP_ITEM);
        _expItemCountLabel.SetText(expItemCount.ToString());
        // The power-up button is disabled here when the player holds no exp items.
        if(expItemCount == 0) {
            _powerUpButton.SetEnable(false);
        }
    }

    #region button event
    public void OnClickCharacterChangeButton()
    {
        SingletonMonoBehaviour<STRootSceneManager>.instance.MoveCharactorSelectScene(_currentUseCharacter.characterId, OnUnloadedCharacterSelectScene);
    }

	private void OnUnloadedCharacterSelectScene(STIntent intent)
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(true);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(false);

        int resultCharcterId = STPlayer.instance.playerData.currentCharacterId;
		// When the stored character's id equals the id now in player data, nothing is rebuilt, so
		// an unchanged selection skips the refresh.
		if (_currentUseCharacter.id == resultCharcterId) {
			return;
		}
		_currentUseCharacter = STModelManager<STCharacterManager>.instance.FindUserCharacter(resultCharcterId);
		Setup();
    }

	public void OnClickCharacterSkinChangeButton()
	{
		SingletonMonoBehaviour<STRootSceneManager>.instance.MoveCharacterSkinScene (OnUnloadedCharacterSkinScene);
	}

	private void OnUnloadedCharacterSkinScene(STIntent intent)
	{
		// Re-reads the current user character so that a skin changed in the skin scene shows on
		// return.
		_characterDetailView.Setup(STModelManager<STCharacterManager>.instance.GetCurrentUserCharacter());
	}

	public void ShowUserExpItemPanel()
	{
        GameObject dialog = CLDialogController.Instance.ShowDialog("LOCALIZATION_EXP", _selectItemCountPrefab);
        STCharacterExpDialogBodyView expView = CLDialogView.GetExtensionData<STCharacterExpDialogBodyView>(dialog);
        CLDialogView dialogView = dialog.GetComponent<CLDialogView>();
        // Outside taps are turned off, so the dialog is dismissed through its buttons.
        dialogView.SetCloseByOutsideTapEnable(false);
        dialogView.AddButton("LOCALIZATION_CANCEL", null);
        // The lambda reads expView.count when tapped, so it sends whatever count the selector
        // shows at that moment.
        dialogView.AddButton("LOCALIZATION_POWER_UP", () => this.UseExpItem(expView.count), CLDialogButtonType.POSITIVE);
		// Index 1 is the power-up button, added second, which the body view enables or disables as
		// the rune check changes.
		expView.Setup(_currentUseCharacter, dialogView.GetDialogButtonByIndex(1));
	}

	public void OnTapCloseButton()
	{
        CLDialogController.Instance.CloseCurrentDialog(false);
	}

	public void UseExpItem(int count) {
        SingletonMonoBehaviour<STAnalyticsController>.Instance.SendFirstTimeExperience(STAnalyticsConstants.FIRST_TIME_EXPERIENCE_CHARACTER_POWER_UP);
        // The count is stored because the success handler needs it to update the local level and
        // inventory after the reply.
        _useItemCount = count;
        Debug.Log("UseExpItem count = " + count);
		var request = HttpRequestCreator.UseCharacterExpItem (count, _currentUseCharacter.characterId, OnUseExpItemSuccess, OnUseExpItemError);
        request.send();
        // Input stays locked until a response arrives; on success it unlocks only after the
        // animation scene returns.
        SetUIInteractable(false);
    }

	private void OnUseExpItemSuccess(JsonData jd)
	{
        string status = STJsonHelper.getString(jd, "use_character_exp_item_status", String.Empty);
        if (status != null)
        {
            switch (status)
            {
                case "IT200":
                    int beforeLevel = _currentUseCharacter.level;
                    int beforePower = _currentUseCharacter.GetTotalPower();
                    STCharacter character = STModelManager<STCharacterMaster>.instance.FindCharacterById(_currentUseCharacter.characterId);
                    int level;
                    int exp;
                    int itemExp = STModelManager<STItemMaster>.instance.GetCharacterExpItemIncrement(STCharacterExpItem.CharacterExpItemType.NORMAL);
                    // Applies the same exp math as the dialog preview, locally, from the
                    // pre-request level and exp plus count times the item increment.
                    character.CalcExpAndLevel(_currentUseCharacter.level, _currentUseCharacter.exp, _useItemCount * itemExp, out level, out exp);
                    _currentUseCharacter.level = level;
                    _currentUseCharacter.exp = exp;

                    // Deducts the used exp items and their rune cost, e.g. 3 items at cost 50
                    // remove 150 runes.
                    STModelManager<STItemManager>.instance.AddItemCount((int)ItemType.CHARACTER_EXP_ITEM, -_useItemCount);
                    STCharacterExpItem runeItem = STModelManager<STItemMaster>.instance.FindCharacterExpItem(STCharacterExpItem.CharacterExpItemType.NORMAL);
                    STModelManager<STItemManager>.instance.AddItemCount((int)ItemType.RUNE, -(_useItemCount * runeItem.cost));

                    // The before-level and power were taken before the update so the animation
                    // scene can show the change. Returning here keeps input locked.
                    this.MoveToAnimationScene(beforeLevel, beforePower);
                    return;
                case "IT401":
                    CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
                    break;
                default:
                    CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
                    break;
            }
        }
        else
        {
            CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
        }
        // Every non-IT200 path ends here after the error dialog and unlocks input.
        SetUIInteractable(true);
    }

	private void OnUseExpItemError(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
	{
        // A transport error only unlocks input.
        SetUIInteractable(true);
    }

    private void MoveToAnimationScene(int beforeLevel, int beforePower)
    {
        SingletonMonoBehaviour<STRootSceneManager>.instance.MoveCharacterExpAnimationScene(beforeLevel, beforePower, OnBackFromAnimationScene);
    }

    private void OnBackFromAnimationScene(STIntent intent)
    {
        // Input unlocks here after a successful power-up.
        SetUIInteractable(true);
    }
	
    private void SetUIInteractable(bool interactable)
    {
        _canvasGroup.interactable = interactable;
        // Locks or unlocks this scene's canvas group and the root scene's front canvas together.
        SingletonMonoBehaviour<STRootSceneManager>.instance.SetFrontCanvasInteractable(interactable);
    }

    public void SetCharacterSceneUIVisible(bool visible)
    {
        _canvasGroup.gameObject.SetActive(visible);
    }
    #endregion
}
