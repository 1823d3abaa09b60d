/*
 * Daily mission tab page. Setup turns the user's daily missions into row instances under the
 * parent container, or shows the empty message when there are none. It also keeps the
 * remaining-execution label and the shuffle button's state and text in step with the user daily
 * mission manager and the server config. UpdateUserDailyMission rebuilds the rows from a fresh
 * map, and DisabledStartButton forwards to each row.
 */
using UnityEngine;
using CLViews;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class STDailyMissionTabMenuView : STBaseMissionTabMenuView
{
    [SerializeField]
    private CLTextView _canSelectMissionCountLabel;

    [SerializeField]
    private Button _shuffleButton;

    [SerializeField]
    private CLTextView _shuffleButtonText;

    private void Start ()
    {
    }

    public void Setup (Dictionary <int, STUserDailyMission> modelMap)
    {
        // The count label is refreshed before the empty check, so it is current even when there
        // are no missions.
        UpdateCanExecuteCountLabel ();

        // For a null or empty map, this shows the empty message, locks shuffle and returns without
        // activating the parent container.
        if (modelMap == null || modelMap.Count <= 0)
        {
            _emptyMessageLabel.gameObject.SetActive (true);
            _shuffleButton.interactable = false;
            return;
        }

        _parent.SetActive (true);

        List <STUserDailyMission> models = new List<STUserDailyMission> (modelMap.Values);

        UpdateShuffleButton ();
        SetupMissionItems (models);
        _emptyMessageLabel.gameObject.SetActive (false);
    }

    private void SetupMissionItems (List <STUserDailyMission> userDailyMissionList)
    {
        foreach (STUserDailyMission model in userDailyMissionList)
        {
            GameObject instance                      = Instantiate (_missionItemPrefab);
            instance.transform.SetParent (_parent.transform, false);
            // Names each row by mission id, so mission 42 becomes DailyMissionItem_42.
            instance.name                            = STMissionContents.DAILY_MISSION_INSTANCE_NAME + model.missionId;
            STDailyMissionItemView missionItemPrefab = instance.GetComponent <STDailyMissionItemView> ();

            if (model.status == MissionState.COMPLETED)
            {
                // Completed missions are moved to the top, and each later completed one lands
                // above the earlier ones.
                instance.transform.SetSiblingIndex (0);
            }

            missionItemPrefab.Setup (model);
            missionItemPrefab.SetSceneController (_sceneController);
        }
    }

    public void UpdateCanExecuteCountLabel ()
    {
        // Shows the remaining count over a fixed ten, for example 3 / 10.
        _canSelectMissionCountLabel.SetText (STModelManager<STUserDailyMissionManager>.instance.canExecuteCount + " / 10");
    }

    public void UpdateUserDailyMission (Dictionary <int, STUserDailyMission> modelMap)
    {
        // Old rows are destroyed before rebuilding. Because Destroy completes at the end of the
        // frame, they stay under the parent alongside the new rows until then.
        if (_parent.transform.childCount > 0)
        {
            foreach (Transform child in _parent.transform)
            {
                Destroy (child.gameObject);
            }
        }

        Setup (modelMap);
    }

    public void DisabledStartButton ()
    {
        foreach (Transform child in _parent.transform)
        {
            child.GetComponent <STDailyMissionItemView> ().DisabledStartButton ();
        }
    }

    public void UpdateShuffleButton ()
    {
        DisabledShuffleButton ();
        SetupShuffleButtonText ();
    }

    private void DisabledShuffleButton ()
    {
        // Shuffle is enabled only if some mission in the manager's map, not the map given to
        // Setup, is in SELECT status.
        bool isCanAllDisable = true;

        foreach (STUserDailyMission model in STModelManager <STUserDailyMissionManager>.instance.userDailyMissionMap.Values)
        {
            if (model.status == MissionState.SELECT)
            {
                isCanAllDisable = false;
            }
        }

        _shuffleButton.interactable = !isCanAllDisable;
    }

    private void SetupShuffleButtonText ()
    {
        if (_shuffleButtonText == null)
        {
            return;
        }

        // A missing setting falls back to -1, and any negative value leaves the button text
        // unchanged.
        int freeShuffleCount = STServerConfigManager.instance.GetInt (STServerConfigConstants.DAILY_MISSION_FREE_SHUFFLE_COUNT, -1);

        if (freeShuffleCount < 0)
        {
            return;
        }

        string text = string.Empty;

        // While fewer shuffles have been used than the free allowance (for example 1 of 2), the
        // free-shuffle text shows. From 2 used on, the normal title shows.
        if (STModelManager <STUserDailyMissionManager>.instance.dailyMissionShuffleCount < freeShuffleCount)
        {
            text = "LOCALIZATION_DAILY_MISSION_FREE_SHUFFLE";
        }
        else
        {
            text = "LOCALIZATION_DAILY_MISSION_SHUFFLE_TITLE";
        }

        _shuffleButtonText.SetText (text);
    }
}
