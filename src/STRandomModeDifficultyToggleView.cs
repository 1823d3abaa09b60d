/*
 * Labels one random-mode difficulty toggle with its recommended level and reward multiplier from
 * server config. _difficulty chooses the keys: 0 easy, 1 normal, 2 hard. Any other value leaves
 * the labels unset.
 */
using CLViews;
using UnityEngine;

public class STRandomModeDifficultyToggleView : MonoBehaviour
{
	private void Start()
	{
		int difficulty = this._difficulty;
		if (difficulty == 0)
		{
			// A missing level defaults to 1, and a missing multiplier defaults to -1.
			int easyLevel = STServerConfigManager.instance.GetInt(STServerConfigConstants.RANDOM_EASY_RECOMMEND_LEVEL, 1);
			float easyMagnification = STServerConfigManager.instance.GetFloat(STServerConfigConstants.RANDOM_EASY_REWARD_MAGNIFICATION, -1f);
			this.SetValue(easyLevel, easyMagnification);
		}
		else if (difficulty == 1)
		{
			int normalLevel = STServerConfigManager.instance.GetInt(STServerConfigConstants.RANDOM_NORMAL_RECOMMEND_LEVEL, 1);
			float normalMagnification = STServerConfigManager.instance.GetFloat(STServerConfigConstants.RANDOM_NORMAL_REWARD_MAGNIFICATION, -1f);
			this.SetValue(normalLevel, normalMagnification);
		}
		else if (difficulty == 2)
		{
			int hardLevel = STServerConfigManager.instance.GetInt(STServerConfigConstants.RANDOM_HARD_RECOMMEND_LEVEL, 1);
			float hardMagnification = STServerConfigManager.instance.GetFloat(STServerConfigConstants.RANDOM_HARD_REWARD_MAGNIFICATION, -1f);
			this.SetValue(hardLevel, hardMagnification);
		}
	}

	private void SetValue(int level, float magnification)
	{
		Debug.Log("test magnification = " + magnification);
		this._recommendLevelText.SetText("LOCALIZATION_RECOMMEND_LEVEL", new object[]
		{
			level
		});
		// Any multiplier below 1, including the -1 default, hides the multiplier image and leaves
		// its text unset. Otherwise "#.#" formats it, e.g. 1.5 shows "1.5" and 2 shows "2".
		if (magnification < 1f)
		{
			this._rewardMagnificationImage.gameObject.SetActive(false);
			return;
		}
		this._rewardMagnificationText.SetText("LOCALIZATION_REWARD_MAGNIFICATION", new object[]
		{
			magnification.ToString("#.#")
		});
	}

	/// <summary>
	/// Set in the inspector to 0, 1 or 2.
	/// </summary>
	[SerializeField]
	private int _difficulty;

	[SerializeField]
	private CLTextView _recommendLevelText;

	[SerializeField]
	private CLTextView _rewardMagnificationText;

	[SerializeField]
	private CLImageView _rewardMagnificationImage;
}
