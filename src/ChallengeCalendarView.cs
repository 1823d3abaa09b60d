/*
 * Draws one month: a title with the English month name and a grid with one day cell per day of the
 * month. Cells start as plain day numbers; today's challenge and every list result for this month
 * then overwrite their cell, and the rank decides the sprite set. Cells are found by grid child
 * index, so the grid must hold only these day cells, in day order.
 */
using UnityEngine;
using System.Globalization;

public class ChallengeCalendarView : MonoBehaviour
{
    [SerializeField]
    private UILabel _monthLabel;

    [SerializeField]
    private GameObject _dayOfCalendarPrefab;

    [SerializeField]
    private UIGrid _grid;

    [SerializeField]
    private Sprite _backSpriteBlue;

    [SerializeField]
    private Sprite _rankingSprite1st;

    [SerializeField]
    private Sprite _rankingSprite2nd;

    [SerializeField]
    private Sprite _rankingSprite3rd;

    [SerializeField]
    private Sprite _rankingFlare1st;

    [SerializeField]
    private Sprite _rankingFlare2nd;

    [SerializeField]
    private Sprite _rankingFlare3rd;

    [SerializeField]
    private Sprite _rankingFlareWithin100;

    public void SetUp(DailyChallengeResultListModel data, System.DateTime date)
    {
        SetUpLabel(date);
        SetUpCalendar(data, date);
    }

    private void SetUpLabel(System.DateTime date)
    {
        _monthLabel.text = ToMonth(date);
    }

    private void SetUpCalendar(DailyChallengeResultListModel data, System.DateTime date)
    {
        // Cells must exist before any result is placed, because SetUpShowedDate indexes them by
        // day.
        CreateCalenderDayButtons(date);
        if (DataManager.GetInstance().dailyChallengeModel != null)
        {
            // The day of today's challenge is placed only in the calendar of its own month.
            var todayModel = new DailyChallengeResultModel(DataManager.GetInstance().dailyChallengeModel);
            if (todayModel.dateTime.Year == date.Year && todayModel.dateTime.Month == date.Month)
            {
                SetUpShowedDate(todayModel);
            }
        }
        // Runs after today's entry, so a list result for the same day replaces the model built
        // from dailyChallengeModel.
        SetUpDayCalendarButton(data, date.Month);
        // Lays out the cells once all of them are created and styled.
        _grid.Reposition();
    }

    private void CreateCalenderDayButtons(System.DateTime date)
    {
        // 作成したい月の日数だけプレハブを生成
        var daysInMonth = System.DateTime.DaysInMonth(date.Year, date.Month);
        for (int i = 0; i < daysInMonth; i++)
        {
            var obj = NGUITools.AddChild(_grid.gameObject, _dayOfCalendarPrefab);
            var calendayDayButton = obj.GetComponent<ChallengeCalendarDayButton>();

            // 未プレイ状態にしておく
            calendayDayButton.SetUpNotShowedSprite(i + 1);

            // 日付をあらかじめ与えておく
            calendayDayButton.dailyChallengeResultModel.dateTime = new System.DateTime(date.Year, date.Month, i + 1);
        }
    }

    private void SetUpDayCalendarButton(DailyChallengeResultListModel data, int month)
    {
        for (int i = 0; i < data.calendarList.Length; i++)
        {
            var result = data.calendarList[i];
            // Results are filtered by month number only; the year is not compared.
            if (result.dateTime.Month != month)
            {
                continue;
            }

            SetUpShowedDate(result);
        }
    }

    private void SetUpShowedDate(DailyChallengeResultModel data)
    {

        // Day 15 maps to child index 14, the fifteenth cell made by CreateCalenderDayButtons.
        var childIndex = data.dateTime.Day - 1;
        var dailyChallengeCalendarDayButton = _grid.GetChild(childIndex).GetComponent<ChallengeCalendarDayButton>();
        dailyChallengeCalendarDayButton.dailyChallengeResultModel = data;
        // Shows the not-played back sprite first; a negative ranking matches no branch below and
        // keeps this state.
        dailyChallengeCalendarDayButton.SetUpShowedSprite();

        // Ranks 1 to 3 get their own flare and medal, ranks 4 to 100 the shared flare with a
        // numbered label, and ranks above 100 and rank 0 the blue back, where 0 shows the
        // aggregate text instead of a rank.
        var ranking = data.userRanking;
        if (ranking == 1)
        {
            dailyChallengeCalendarDayButton.SetUpWithin3rd(_rankingFlare1st, _rankingSprite1st);
        }
        else if (ranking == 2)
        {
            dailyChallengeCalendarDayButton.SetUpWithin3rd(_rankingFlare2nd, _rankingSprite2nd);
        }
        else if (ranking == 3)
        {
            dailyChallengeCalendarDayButton.SetUpWithin3rd(_rankingFlare3rd, _rankingSprite3rd);
        }
        else if (ranking > 0 && ranking <= 100)
        {
            dailyChallengeCalendarDayButton.SetUpWithin100th(_rankingFlareWithin100);
        }
        else if (ranking > 100)
        {
            dailyChallengeCalendarDayButton.SetUpOutSide100th(_backSpriteBlue);
        }
        else if (ranking == 0)
        {
            dailyChallengeCalendarDayButton.SetUpOutSide100th(_backSpriteBlue);
        }

        // Ranks of 0 or below never animate.
        if (ranking > 0)
        {
            // The full calendar date is compared, so only today's result animates.
            if (data.dateTime.Date == CLTime.TimeManager.GetCurrent().Date)
            {
                dailyChallengeCalendarDayButton.PlayRankAnimation();
            }
        }
    }

    string ToMonth(System.DateTime dateTime)
    {
        // Gives the full month name in English whatever the device culture; for example, month 3
        // gives "March".
        return dateTime.ToString("MMMM", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
    }

}
