/*
 * Help panel that, at start, hides the guide objects for rating, random and challenge modes that
 * are still locked. Each guide button handler opens one system guide script, and the tutorial
 * button moves to the tutorial scene instead.
 */
using UnityEngine;

public class STTutorialSettingView : MonoBehaviour{

	[SerializeField]
	GameObject _ratingModeGuide;

	[SerializeField]
	GameObject _randomModeGuide;

	[SerializeField]
	GameObject _challengeModeGuide;

	// Use this for initialization
	void Start () {
		// This only hides objects. An unlocked mode leaves its object in whatever active state the
		// scene set.
		if(!DataManager.IsRatingModeUnlocked)_ratingModeGuide.SetActive(false);
		if(!DataManager.IsRandomModeUnlocked)_randomModeGuide.SetActive(false);
		if(!DataManager.IsChallengeModeUnlocked)_challengeModeGuide.SetActive(false);
	}
	
	public void OnTutorialButtonClicked()
	{
		STRootSceneManager.Instance.MoveTutorialScene();
	}

	public void OnHomeGuideButtonClicked()
	{
		// Every guide handler passes null as the second argument and true as the third, and
		// differs only in the script path constant.
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_HOME, null, true);
	}

	public void OnListGuideButtonClicked()
	{
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_LIST, null, true);
	}

	public void OnMailGuideButtonClicked()
	{
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_MAIL, null, true);
	}

	public void OnMissionGuideButtonClicked()
	{
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_MISSION, null, true);
	}

	public void OnPlayRewardGuideButtonClicked()
	{
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_PLAY_REWARD, null, true);
	}

	public void OnVideoRewardGuideButtonClicked()
	{
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_VIDEO_REWARD, null, true);
	}

	public void OnCharacterGuideButtonClicked()
	{
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_CHARACTER_MAIN, null, true);
	}

	public void OnShopGuideButtonClicked()
	{
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_SHOP, null, true);
	}

	public void OnGameStartSceneGuideButtonClicked()
	{
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_GAME_START, null, true);
	}

	public void OnRatingModeGuideButtonClicked()
	{
		// This handler and the next two belong to the guide objects hidden in Start when their
		// mode is locked.
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_RATING_MODE, null, true);
	}

	public void OnRandomModeGuideButtonClicked()
	{
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_RANDOM_MODE, null, true);
	}

	public void OnChallengeGuideButtonClicked()
	{
		STSystemGuideManager.instance.ShowGuide(STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_CHALLENGE_MODE, null, true);
	}
}
