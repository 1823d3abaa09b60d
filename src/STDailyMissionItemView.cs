/*
 * Daily-mission row that extends the base mission row with start, complete-by-rune and receive
 * buttons. Setup looks the mission up in the mission master and fills the shared labels, gauge and
 * rewards. UpdateButtons then shows one set of controls chosen by the user mission's status, and
 * cancelled or received missions destroy the row. Clicks go to the scene controller set by the tab
 * menu, and ChangeStatus writes a new state through the user daily mission manager before
 * redrawing. Rune completion costs are looked up by mission level.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;
using System;

public class STDailyMissionItemView : STBaseMissionItemView
{
    [SerializeField]
    private CLTextView _requiredTimeLabel;

    [SerializeField]
    private GameObject _missionStartButton;

    [SerializeField]
    private GameObject _missionCompleteButton;

    [SerializeField]
    private CLTextView _requiredRuneCount;

    [SerializeField]
    private GameObject _useRuneToCompBodyPrefab;

    [SerializeField]
    private GameObject _dialogButtonPrefab;

    [SerializeField]
    private CLTextView _timeToCompText;

    private STUserDailyMission _userDailyMission;

    public STUserDailyMission userDailyMission
    {
        get
        {
            return _userDailyMission;
        }

        set
        {
            _userDailyMission = value;
        }
    }

    private void Start ()
    {
    }

    /// <summary>
    /// If the mission id is not in the master, the method returns after storing the model and
    /// leaves the row unfilled.
    /// </summary>
    public void Setup (STUserDailyMission model)
    {
        _userDailyMission = model;

        STDailyMission dailyMission = STModelManager<STMissionMaster>.instance.FindDailyMissionById (_userDailyMission.missionId);

        if (dailyMission == null)
        {
            return;
        }

        DisabledStartButton ();

        SetupMissionNameLabel (dailyMission.title);
        SetupMissionLevel (dailyMission.level);
        SetupRewardItemList (dailyMission.itemCountIdList);
        // Calls the private parameterless overload, which finds the clear count for the mission's
        // condition and passes it as the denominator.
        SetupProgressGauge ();

        UpdateButtons ();
    }

    private void SetupTimeToCompText (DateTime timeToComp)
    {
        // Swaps the duration label for the completion-time text. SetupRequiredTimeText does the
        // reverse, so only one of the two shows.
        _requiredTimeLabel.gameObject.SetActive (false);

        _timeToCompText.gameObject.SetActive (true);
        _timeToCompText.SetText ("LOCALIZATION_TIME_TO_COMPLETE", STTimeHelper.GetLimitDateTimeString (timeToComp));
    }

    private void SetupRequiredTimeText ()
    {
        STDailyMission dailyMission = STModelManager<STMissionMaster>.instance.FindDailyMissionById (_userDailyMission.missionId);

        // Costs are keyed by mission level. When none exists, the label becomes visible but keeps
        // whatever text it already had.
        STDailyMissionEnforceCompleteCost cost = STModelManager<STMissionMaster>.instance.FindMissionEnforceCompleteCostByMissionLevel (dailyMission.level);

        _requiredTimeLabel.gameObject.SetActive (true);

        _timeToCompText.gameObject.SetActive (false);

        if (cost != null)
        {
            _requiredTimeLabel.SetText ("LOCALIZATION_MISSION_REQUIRED_TIME", cost.time.ToString ());
        }
    }

    private void SetupProgressGauge ()
    {
        STDailyMission dailyMission = STModelManager<STMissionMaster>.instance.FindDailyMissionById (_userDailyMission.missionId);

        // Two-step lookup: the mission's condition id gives a condition record, and that record's
        // type and id select the concrete condition holding clearCount. For example, clearCount 5
        // with countForClear 3 shows 3/5 and a 0.6 gauge.
        STMissionCondition condition = STModelManager<STMissionMaster>.instance.FindMissionConditionById (dailyMission.conditionId);
        STSuperMissionCondition sc = STModelManager<STMissionMaster>.instance.FindMissionCondition ((MissionConditionType)condition.conditionType, condition.conditionId);

        SetupProgressGauge (sc.clearCount, _userDailyMission.countForClear);
    }

    private void UpdateButtons ()
    {
        // Every status starts from all three buttons hidden, so each case only turns on its own
        // controls.
        HideAllButton ();

        switch (_userDailyMission.status)
        {
        // Not yet started: show the start button and the time the mission takes.
        case MissionState.SELECT:
        case MissionState.NOTHING:
            _missionStartButton.SetActive (true);
            SetupRequiredTimeText ();
            break;

        case MissionState.EXECUTING: // 実行中
            _missionCompleteButton.SetActive (true);
            SetupTimeToCompText (_userDailyMission.timeToComplete);
            SetupRequiredRuneCountLabel ();
            break;

        // Finished either normally or by rune: hide both time labels and offer only the receive
        // button.
        case MissionState.COMPLETED:
        case MissionState.ENFORCED_COMPLETED:
            _timeToCompText.gameObject.SetActive (false);
            _requiredTimeLabel.gameObject.SetActive (false);
            _rewardRecieveButton.SetActive (true);
            break;

        // A cancelled or received mission has no row, so the view destroys itself.
        case MissionState.CANCEL:
        case MissionState.RECIEVED:
            Destroy (gameObject);
            break;
        }
    }

    private void HideAllButton ()
    {
        _rewardRecieveButton.SetActive (false);
        _missionCompleteButton.SetActive (false);
        _missionStartButton.SetActive (false);
    }

    private void SetupRequiredRuneCountLabel ()
    {
        STDailyMissionEnforceCompleteCost cost = GetEnforceCompleteCost ();

        if (cost != null)
        {
            _requiredRuneCount.SetText (cost.cost.ToString ());
        }
    }

    public void ChangeStatus (MissionState type)
    {
        // Asking for the current status does nothing. Of the other targets, only EXECUTING and
        // COMPLETED change anything.
        if (_userDailyMission.status == type)
        {
            return;
        }

        switch (type)
        {
        case MissionState.EXECUTING:
            ChangeExecuting ();
            break;

        case MissionState.COMPLETED:
            ChangeCompleted ();
            break;

        case MissionState.SELECT:
            break;

        case MissionState.CANCEL:
            break;

        case MissionState.RECIEVED:
            break;

        case MissionState.NOTHING:
            break;
        }
    }

    private void ChangeExecuting ()
    {
        // The new state is written through the manager first. The redraw that follows reads
        // _userDailyMission.status.
        STModelManager<STUserDailyMissionManager>.instance.ChangeState (_userDailyMission.missionId, MissionState.EXECUTING);
        HideAllButton ();
        UpdateButtons ();
        SetupRequiredRuneCountLabel ();
    }

    private void ChangeCompleted ()
    {
        STModelManager<STUserDailyMissionManager>.instance.ChangeState (_userDailyMission.missionId, MissionState.COMPLETED);
        UpdateButtons ();
    }

    public void OnClickStartButton ()
    {
        // The remaining execute count is checked before the scene controller is contacted. At zero
        // or below, an error dialog is shown instead.
        if (STModelManager<STUserDailyMissionManager>.instance.canExecuteCount <= 0)
        {
            CLDialogController.Instance.ShowOkDialog ("LOCALIZATION_DAILY_MISSION", "LOCALIZATION_DAILY_MISSION_OVER_LIMIT_ERROR");
            return;
        }

        _sceneController.OnClickStartDailyMissionButton (_userDailyMission.missionId);
    }

    public void OnClickCompleteByRuneButton ()
    {
        // The dialog is shown before the rune item and the cost are resolved. Buttons are attached
        // to it afterwards through its CLDialogView.
        GameObject dialog = CLDialogController.Instance.ShowDialog ("LOCALIZATION_CONFIRMATION", _useRuneToCompBodyPrefab);

        STUseRuneToCompDialogView body = CLDialogView.GetExtensionData <STUseRuneToCompDialogView> (dialog);
        STItem item = STModelManager<STItemMaster>.instance.FindItemById ((int)ItemType.RUNE);

        if (item == null)
        {
            return;
        }

        body.Setup (item);

        CLDialogView dialogView    = dialog.GetComponent <CLDialogView> ();
        GameObject dialogButton    = Instantiate (_dialogButtonPrefab);
        STDailyMissionEnforceCompleteCost cost = GetEnforceCompleteCost ();

        // The rune button text is the cost followed by a localized suffix. When this level has no
        // cost, the button is still added but is never set up.
        if (cost != null)
        {
            string localizedString = CLLanguageManager.Instance.GetLocalizedText ("LOCALIZATION_RUNE_USE_CONFIRMATION_1");
            dialogButton.GetComponent <STDialogButton> ().Setup (item, cost.cost.ToString () + localizedString);
        }

        {
            string name                = CLLanguageManager.Instance.GetLocalizedText ("LOCALIZATION_CANCEL");
            // Cancel gets no callback. The rune button's callback hands the whole user mission to
            // the scene controller.
            dialogView.AddButton (name, null, CLDialogButtonType.NORMAL);
            dialogView.AddButton (dialogButton, () =>
            {
                _sceneController.OnClickCompleteByRuneButton (_userDailyMission);
            });
        }
    }

    public override void OnClickRewardRecieveButton ()
    {
        base.OnClickRewardRecieveButton ();
        // The base hook runs first, then this mission's id goes to the scene controller.
        _sceneController.OnClickDailyMissionReceivedButton (_userDailyMission.missionId);
    }

    public void OnSuccessRequestCompleteEachDayMissionByRune ()
    {
        // Only redraws the buttons from the status already held in _userDailyMission.
        UpdateButtons ();
    }

    /// <summary>
    /// Returns null when the mission or its level's cost is missing, and callers check for that
    /// null.
    /// </summary>
    private STDailyMissionEnforceCompleteCost GetEnforceCompleteCost ()
    {
        STDailyMissionEnforceCompleteCost cost = null;
        STMissionMaster master = STModelManager<STMissionMaster>.instance;

        STDailyMission dailyMission = master.FindDailyMissionById (_userDailyMission.missionId);

        if (dailyMission != null)
        {
            cost = master.FindMissionEnforceCompleteCostByMissionLevel (dailyMission.level);
        }

        return cost;
    }

    public void DisabledStartButton ()
    {
        // Acts only on a mission in EXECUTING status when no executions remain. The button is made
        // non-interactable and is never re-enabled in this class.
        if (_userDailyMission.status != MissionState.EXECUTING)
        {
            return;
        }

        if (STModelManager<STUserDailyMissionManager>.instance.canExecuteCount > 0)
        {
            return;
        }

        _missionStartButton.GetComponent <Button> ().interactable = false;
    }
}
