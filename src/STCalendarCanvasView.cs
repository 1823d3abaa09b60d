/*
 * Controls the challenge calendar canvas. Start moves the month containers into a horizontal pager
 * and opens it on page 1. Setup fills pager pages 0 and 1 with the previous and current months,
 * then shows today's daily challenge result. UpdateMissionContent refreshes the date, music info
 * and score line for one result. The calendar scene controller also calls it whenever a day is
 * tapped.
 */
using System;
using System.Collections.Generic;
using System.EnumExtend;
using CLViews;
using LitJson;
using UnityEngine;

public class STCalendarCanvasView : CLUIComponentView
{
	[SerializeField]
	CLHorizontalPagerView _calentarPager;
	[SerializeField]
	CLContainerView _content;
	[SerializeField]
	CLContainerView _missionContentContainer;
	[SerializeField]
	CLImageView _topBar;
	[SerializeField]
	CLTimeLabelView _dateText;
	[SerializeField]
	CLTextView _weekText;
	[SerializeField]
	CLTextView _yourScoreText;
	[SerializeField]
	CLTextView _scoreText;
	[SerializeField]
	STMusicWithScoreInfoView _musicInfoView;
	[SerializeField]
	List<GameObject> _monthCalenderContainers;

	private void Start()
	{

		foreach (GameObject calendar in _monthCalenderContainers)
		{
			_calentarPager.AddChild(calendar);
		}
		// Setup fills child 0 with the previous month and child 1 with the current month, so
		// starting at page 1 opens on the current month.
		_calentarPager.SetStartingPage(1);
	}
	
	
	
	public void Setup() {

		int currentMonthNum;
		DateTime now = STTimeHelper.GetNow();
		currentMonthNum = now.Month;

		Stack<int> monthStack = new Stack<int>();
		// Two months are pushed, current first, wrapping January back to December. For example,
		// March pushes 3 then 2, and January pushes 1 then 12.
		for (int i = 0; i < 2; i++) {
			monthStack.Push(currentMonthNum);
			currentMonthNum = (currentMonthNum == 1) ? 12 : currentMonthNum - 1;
		}

		int storedSum = 0;
		// A Stack enumerates the last pushed value first, so March yields 2 then 3: the previous
		// month lands on child 0 and the current month on child 1.
		foreach (int month in monthStack) {
			GameObject monthObj = _calentarPager.GetChild(storedSum).gameObject;
			monthObj.GetComponent<STMonthCalendarContainerView>().Setup(month);
			storedSum++;
		}
		// Today's result may be null; UpdateMissionContent then hides the music info and score.
		UpdateMissionContent(STModelManager<STChallengeManager>.instance.FindTodayDailyChallengeResult());
		Debug.Log ("getcurrentPage == " + _calentarPager.scrollSnap.CurrentPage);

	}



	public void UpdateMissionContent(DailyChallengeResultModel data) {
		// A null data uses the -1 placeholders for the score id and score.
		Int32 scoreId = (data != null) ? data.commonScoreID : (-1);
		Int32 score = (data != null) ? data.userScore : (-1);

		if (data != null) {
			// The date label is kept unchanged when no result is given.
			_dateText.SetTime(data.dateTime);
		}
		// A negative id comes from null data or from the placeholder model built for future days,
		// where every id is -1. In that case the music name and difficulty are hidden instead of
		// looked up.
		if (scoreId < 0)
		{
			_musicInfoView.SetMusicNameActive(false);
			_musicInfoView.SetDifficultyImageActive(false);
			
		}
		else
		{
			_musicInfoView.SetMusicNameActive(true);
			_musicInfoView.SetDifficultyImageActive(true);
			_musicInfoView.Setup(STModelManager<STMusicMaster>.instance.FindMusicByScoreId(scoreId), STModelManager<STMusicMaster>.instance.FindScoreById(scoreId), true);
		}	

		// Null data passes ranking 0, but its score of -1 hides the score text anyway.
		SetupScoreText((data != null) ? data.userRanking : 0, score);
	}


	private void SetupScoreText(int ranking, int score) {
		// Only exactly -1 hides the line; a real score of 0 is still shown.
		if (score == (-1)) {
			_scoreText.gameObject.SetActive(false);
			
		} else {
			

			_scoreText.gameObject.SetActive(true);

			ToScoreAndRanking(ranking, score);



		}

	}

	private void ToScoreAndRanking(int ranking, int score) {	
		// Ranking 0 shows the score with the localized aggregate label. Rankings 1, 2 and 3 get
		// "st", "nd" and "rd", and every other value gets "th". Scores are zero-padded to seven
		// digits: ranking 2 with score 98765 gives "2nd 0098765".
		switch (ranking) {
						case 0:
			string aggregateString = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_CHALLENGE_RANKING_AGGREGATE");
			_scoreText.SetText(score.ToString("D7") + " (" + aggregateString + ")");
				break;
						case 1:
				_scoreText.SetText(ranking + "st " + score.ToString("D7"));
				break;
						case 2:
			_scoreText.SetText(ranking + "nd " + score.ToString("D7"));
				break;
						case 3:
			_scoreText.SetText(ranking + "rd " + score.ToString("D7"));
				break;
						default:
			_scoreText.SetText(ranking + "th " + score.ToString("D7"));
				break;
				}

	}

	public void OnClickQuestionButton() {
		CLDialogController.Instance.ShowOkDialog("Calender", "LOCALIZATION_CHALLENGE_CALENDAR_HELP");
	}

}
