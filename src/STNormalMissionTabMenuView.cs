/*
 * Builds and maintains the normal-mission list. Setup shows the empty message for a null or empty
 * map; otherwise it creates one row for each group that still has a current mission. Each row is
 * named with a prefix plus its group id, and later updates and removals locate rows by that name.
 * Completed rows are moved to the top of the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CLViews;

public class STNormalMissionTabMenuView : STBaseMissionTabMenuView
{
	void Start ()
	{
	}

	public void Setup(Dictionary<int, STUserNormalMissionGroup> modelMap)
	{
		if (null == modelMap ||
			0 >= modelMap.Count)
		{
			_emptyMessageLabel.gameObject.SetActive(true);
		}
		else
		{
			_parent.SetActive(true);
			SetupMissionItems(modelMap.Values.ToList());
			_emptyMessageLabel.gameObject.SetActive(false);
		}
	}

	void SetupMissionItems(List<STUserNormalMissionGroup> normalMissionGroupList)
	{
		foreach (STUserNormalMissionGroup userNormalMissionGroup in normalMissionGroupList)
		{
			// 最後の項目まで受け取っていたら取得しない
			STNormalMission normalMission = userNormalMissionGroup.GetCurrentUserNormalMission();
			// A group with no current mission, meaning every step has been received, gets no row.
			if (null == normalMission)
			{
				continue;
			}

			bool isComplete = userNormalMissionGroup.IsCompletedCurrentNormalMission();

			STNormalMissionItemView.STNormalMissionItemViewModel viewModel = new STNormalMissionItemView.STNormalMissionItemViewModel(
				userNormalMissionGroup,
				normalMission,
				userNormalMissionGroup.clearCount,
				isComplete);

			GameObject instantiatedObj = Instantiate(_missionItemPrefab) as GameObject;
			instantiatedObj.transform.SetParent(_parent.transform, false);
			instantiatedObj.name = STMissionContents.NORMAL_MISSION_INSTANCE_NAME + userNormalMissionGroup.groupId.ToString();

			if (isComplete)
			{
				// Completed rows move to the front. When several rows are complete, the one
				// processed last ends up first.
				instantiatedObj.transform.SetSiblingIndex(0);
			}

			STNormalMissionItemView itemView = instantiatedObj.GetComponent<STNormalMissionItemView>();
			itemView.Setup(viewModel);
			itemView.SetSceneController(_sceneController);
		}
	}

	// 次進行度へ進んだ時に更新
	public void UpdateUserNormalMission(STUserNormalMissionGroup normalMissionGroup)
	{
		STNormalMission userNormalMission = normalMissionGroup.GetCurrentUserNormalMission();
		if (userNormalMission == null)
		{
			return;
		}

		// The row is found by name across the whole scene. If the group has no row, nothing is
		// updated.
		GameObject obj = GameObject.Find(STMissionContents.NORMAL_MISSION_INSTANCE_NAME + normalMissionGroup.groupId.ToString());

		if (null == obj)
		{
			return;
		}

		bool isCompleted = normalMissionGroup.IsCompletedCurrentNormalMission();
		Debug.Log("check isCompleted " + isCompleted);

		STNormalMissionItemView.STNormalMissionItemViewModel viewModel = new STNormalMissionItemView.STNormalMissionItemViewModel(
			normalMissionGroup,
			userNormalMission,
			normalMissionGroup.clearCount,
			isCompleted);

		STNormalMissionItemView itemView = obj.GetComponent<STNormalMissionItemView>();
		itemView.Setup(viewModel);
	}

	// Receivedを行った時に消去
	public void DestroyUserNormalMissionItem(int groupId)
	{
		// Every child whose name matches is destroyed. Unity removes destroyed objects at the end
		// of the frame, so they remain children during this loop.
		if (0 < _parent.transform.childCount)
		{
			foreach (Transform obj in _parent.transform)
			{
				if (obj.gameObject.name == STMissionContents.NORMAL_MISSION_INSTANCE_NAME + groupId.ToString())
				{
					GameObject.Destroy(obj.gameObject);
				}
			}
		}
	}
}
