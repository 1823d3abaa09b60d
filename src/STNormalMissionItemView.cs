/*
 * Shows a single normal-mission row. Setup takes a view model built by the tab menu and fills the
 * mission name, step label, progress gauge and reward list; the receive button is shown only when
 * the current step is complete. The gauge target comes from the mission's condition through the
 * master data, and the row destroys its own GameObject when no matching super condition exists.
 * Receiving forwards the group id and step to the scene controller.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using BestHTTP;
using CLDialogSystem;
using CLViews;

public class STNormalMissionItemView : STBaseMissionItemView
{
	STNormalMissionItemViewModel _viewModel;

	[SerializeField]
	CLTextView _stepLabel;

	/// <summary>
	/// A read-only snapshot of one group's current step. The values are fixed at construction and a
	/// new model is built for each Setup.
	/// </summary>
	public class STNormalMissionItemViewModel
	{
		STUserNormalMissionGroup _userNormalMissionGroup;
		public STUserNormalMissionGroup userNormalMissionGroup
		{
			get { return _userNormalMissionGroup; }
		}

		STNormalMission _normalMission;
		public STNormalMission normalMission
		{
			get { return _normalMission; }
		}

		int _clearCount;
		public int clearCount
		{
			get { return _clearCount; }
		}

		bool _isComplete;
		public bool isComplete
		{
			get { return _isComplete; }
		}

		public STNormalMissionItemViewModel(
			STUserNormalMissionGroup userNormalMissionGroup,
			STNormalMission normalMission,
			int clearCount,
			bool isComplete)
		{
			_userNormalMissionGroup = userNormalMissionGroup;
			_normalMission = normalMission;
			_clearCount = clearCount;
			_isComplete = isComplete;
		}
	}

	public void Setup(STNormalMissionItemViewModel model)
	{
		_viewModel = model;

		SetupMissionNameLabel(_viewModel.normalMission.title);

		SetupStepLabel();

		SetupProgressGauge();

		SetupRewardItemList(_viewModel.normalMission.itemCountIdList);

		if (_viewModel.isComplete)
		{
			_rewardRecieveButton.gameObject.SetActive(true);
			// Turns the button's just-once behaviour off again each time. The tab menu calls Setup
			// on this same row after a step has been received.
			_rewardRecieveButton.GetComponent<CLSimpleButtonView>().SetJustOnce(false);
		}
		else
		{
			_rewardRecieveButton.gameObject.SetActive(false);
		}
	}

	private void SetupStepLabel()
	{
		if (null == _stepLabel)
		{
			return;
		}
		else
		{
			// The step shown is one past the completed progress, so a group with 2 steps completed
			// shows step 3.
			_stepLabel.SetText("LOCALIZATION_STEP", _viewModel.userNormalMissionGroup.completeProgressCount + 1);
		}
	}

	void SetupProgressGauge()
	{
		// conditionMasterは、conditionIdが設定されているのでそこから
		STMissionCondition missionCondition = STModelManager<STMissionMaster>.instance.FindMissionConditionById(_viewModel.normalMission.conditionId);
		// conditionIdを使ってsuperMissionConditionを探す
		STSuperMissionCondition superMissionCondition = STModelManager<STMissionMaster>.instance.FindMissionCondition((MissionConditionType)missionCondition.conditionType, missionCondition.conditionId);

		// When no super condition exists, the condition type and id are logged and the whole row
		// is removed.
		if (null == superMissionCondition)
		{
			Debug.LogError("ERROR MESSAGE1 : Not found SuperMissionCondition.");
			Debug.LogError("ERROR MESSAGE2 : MissionConditionType " + (MissionConditionType)missionCondition.conditionType
				+ " / conditionID " + missionCondition.conditionId);
			Destroy();
			return;
		}
		SetupProgressGauge(superMissionCondition.clearCount, _viewModel.clearCount);
	}

	// 受け取りボタンオーバーライド
	public override void OnClickRewardRecieveButton()
	{
		// The base handler runs before the request is forwarded with this row's group id and step.
		base.OnClickRewardRecieveButton();
		_sceneController.OnClickNormalMissionReceivedButton(_viewModel.userNormalMissionGroup.groupId, _viewModel.normalMission.step);
	}

	void Destroy()
	{
		GameObject.Destroy(this.gameObject);
	}
}
