using System;
using System.Collections.Generic;
using CLViews;
using UnityEngine;

/// <summary>
/// Builds one month page of the calendar. Each stored result for the month becomes a day button set
/// up with its ranking and id. Every remaining day of the month becomes a date-only button. The
/// title shows the month's name. The year always comes from the current date.
/// </summary>
public class STMonthCalendarContainerView : CLUIComponentView
{
	[SerializeField]
	CLGridLayoutView _grid;
	[SerializeField]
	CLTextView _monthTitle;
	[SerializeField]
	GameObject _dayButtonPrefab;

	public CLGridLayoutView grid {
		get {
			return _grid;
		}
		set {
			_grid = value;
		}
	}

	public CLTextView monthTitle {
		get {
			return _monthTitle;
		}
		set {
			_monthTitle = value;
		}
	}

	public void Setup(int month) {
		int currntYear;
		DateTime now = STTimeHelper.GetNow();
		currntYear = now.Year;
		Debug.Log("currntYear =" + currntYear);
		Debug.Log ("month = " + month);
		// The day count uses the current year; for example, February 2024 gives 29 days.
		int dayCountOfMonth = DateTime.DaysInMonth(currntYear, month);

		Dictionary<int, DailyChallengeResultModel> saveDailyChallengeResults = STModelManager<STChallengeManager>.instance.GetDailyChallengeResultListByMonth(month);

		List<int> resultDays = new List<int>();
		// Result buttons are added first, in dictionary order, and the missing days follow in
		// ascending order, so the grid is not in one date sequence.
		foreach (KeyValuePair<int, DailyChallengeResultModel> pair in saveDailyChallengeResults) {
			GameObject dayButton = Instantiate(_dayButtonPrefab);
			dayButton.GetComponent<STDayButtonView>().Setup(pair.Value.userRanking, pair.Value.id);
			_grid.AddChild(dayButton);
			resultDays.Add(pair.Value.dateTime.Day);
		}

		for (int i = 1; i <= dayCountOfMonth; i++) {
			// Results are matched by day of month only, so each day gets a single button.
			if (resultDays.Contains(i)) {
				continue;
			}
			GameObject dayButton = Instantiate(_dayButtonPrefab);
			// Placeholder dates are the days of the month that have no result.
			DateTime day = new DateTime(currntYear, month, i);
			dayButton.GetComponent<STDayButtonView>().SetupRemainderDay(day);
			_grid.AddChild(dayButton);
		}

		this.setMonthText(month);
	}

	private void setMonthText(int month) {
		DateTime date = new DateTime(STTimeHelper.GetNow().Year, month, 1);
		// "MMMM" gives the full month name in the current culture, such as "March".
		_monthTitle.text.text = date.ToString("MMMM");
	}
}
