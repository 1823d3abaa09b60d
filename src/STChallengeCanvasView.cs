/*
 * Fills the daily challenge canvas: Setup reads the date, music and score data from the challenge
 * manager into the date label and music info view. The help button opens a dialog explaining the
 * daily challenge.
 */
using CLViews;
using UnityEngine;


public class STChallengeCanvasView : CLUIComponentView
{
	[SerializeField] CLTimeLabelView _dateText;
	[SerializeField] STMusicWithScoreInfoView _musicInfoView;
	
	/// <summary>
	/// Relies on the challenge manager already holding today's challenge data.
	/// </summary>
	public void Setup() {
		STChallengeManager challengeManager = STModelManager<STChallengeManager>.instance;
		DailyChallengeModel dailyChallengeData = STModelManager<STChallengeManager>.instance.dailyChallengeData;

		_dateText.SetTime(challengeManager.GetDateTime());

		_musicInfoView.Setup(challengeManager.GetMusicData(), challengeManager.GetScoreData(), true);
	}
	public void OnEnable() {
		
	}

	/* [Event Handler]ヘルプボタンが押下された際に実行される処理 */
	public void OnClickChallengeQuestionButton() {
		ShowHelpDialog();

	}

	/* [Function]ヘルプダイアログを表示する */
	public void ShowHelpDialog() {
		CLDialogController.Instance.ShowOkDialog("Challenge", "LOCALIZATION_CHALLENGE_DAILY_HELP");
	}
}
