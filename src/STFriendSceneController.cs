/*
 * Scene-level singleton for the friend screen that owns the shared title, count label and
 * applicant badge, which the friend views update through its methods. On start it shows the friend
 * system guide if it hasn't been shown, blanks the count and copies the badge count from the root
 * scene manager.
 */
using CLViews;
using UnityEngine;
using UnityEngine.SceneManagement;

public class STFriendSceneController : STSceneController<STFriendSceneController> {

	[SerializeField]
	CLTextView _title;

	[SerializeField]
	GameObject _friendListView;

	[SerializeField]
	CLTextView _countLabel;

	[SerializeField]
	CLBadgeView _applyFromBadge;

	public override void Awake () {

		// A second instance removes only this component and returns before base.Awake runs.
		if (this != SingletonMonoBehaviour<STFriendSceneController>.Instance) {
			Destroy(this);
			return;
		}
		base.Awake();
	}

	public override string GetSceneName(){
		return STSceneNameConstants.STFRIEND_SCENE;

	}

	protected override void OnSceneEnable()
	{
		SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(true);
		SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(false);
	}

	void Start () {

		STSystemGuideManager.instance.ShowGuideIfNotShown(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_FRIEND);
		this.ChangeCountText(string.Empty);

		this.SetApplyFromBadgeCount(SingletonMonoBehaviour<STRootSceneManager>.instance.GetFriendBadgeCount());
	}

	public void ChangeTitleText (string text) {
		_title.SetText(text);
	}

	public void ChangeCountText (string text) {
		_countLabel.SetText(text);
	}

	public void SetApplyFromBadgeCount (int count) {
		_applyFromBadge.SetCount(count);
	}
	public void DecrementApplyFromBadgeCount () {
		// The count is clamped at zero, then written back to the root scene manager so its stored
		// count matches the badge.
		int num = _applyFromBadge.GetCount() - 1;
		if (num < 0) {
			num = 0;
		}
		_applyFromBadge.SetCount(num);
		SingletonMonoBehaviour<STRootSceneManager>.instance.SetFriendBadgeCount(num);
	}

}
