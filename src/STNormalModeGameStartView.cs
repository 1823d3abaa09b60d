/*
 * Prepares the normal-mode start panel from the song id and difficulty stored in the intent. It
 * fills the song view, the predicted-score gauge, the player's score for that chart and the
 * current character's power.
 */
using UnityEngine;

public class STNormalModeGameStartView : STBaseGameStartView
{
	public void Setup(PlayMode playMode)
	{
		base.gameObject.SetActive(true);
		// Uses the same intent defaults as the controller: song id 1 and difficulty 0.
		int selectedMusicId = SingletonMonoBehaviour<STSceneLoader>.Instance.intent.GetInt(IntentConstants.INTENT_SELECTED_ID, 1);
		this._selectedMusicData = STModelManager<STMusicMaster>.instance.FindMusicById(selectedMusicId);
		this._selectedDifficulty = (Difficulty)SingletonMonoBehaviour<STSceneLoader>.Instance.intent.GetInt(IntentConstants.INTENT_SELECTED_DIFFICULTY, 0);
		STScore scoreData = this._selectedMusicData.GetScoreData(this._selectedDifficulty);
		if (this._selectedMusicData != null && scoreData != null)
		{
			this._musicContaiverView.Setup(this._selectedMusicData, scoreData, true);
			this._predictScoreGaugeView.Setup(scoreData.level, scoreData.difficulty);
		}
		this._userScoreContainerView.Setup(scoreData.id, "0000000");
		this._powerView.Setup(STModelManager<STCharacterManager>.instance.GetCurrentUserCharacter());
	}

	/// <summary>
	/// Called after a character change. It refreshes only the parts that depend on the character
	/// and leaves the song and score views as they are.
	/// </summary>
	public void UpdateCharacter()
	{
		STUserCharacter currentUserCharacter = STModelManager<STCharacterManager>.instance.GetCurrentUserCharacter();
		this._predictScoreGaugeView.OnChangeCharacter();
		this._powerView.Setup(currentUserCharacter);
	}

	[SerializeField]
	private STMusicWithScoreInfoView _musicContaiverView;

	[SerializeField]
	private STUserScoreContainerView _userScoreContainerView;

	[SerializeField]
	private STPredictionScoreGaugeView _predictScoreGaugeView;

	[SerializeField]
	private STUserCharacterPowerView _powerView;
}
