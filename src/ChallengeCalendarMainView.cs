/*
 * Builds the challenge calendar on start, then fills the ranking view with today's result. It uses
 * the list model's entry for the current time if there is one, otherwise one built from the daily
 * challenge model. Finally it shares the ranking view with every day cell through a static field.
 */
using UnityEngine;

public class ChallengeCalendarMainView : MonoBehaviour
{
    [SerializeField]
    private ChallengeCalendarScrollView _challengeCalendarScrollView;

    [SerializeField]
    private ChallengeRankingView _challengeRankingView;

    void Start()
    {
        {
            var data = DataManager.GetInstance().dailyChallengeResultListModel;
            // Nothing can be drawn without the list model, so Start stops with an exception.
            if (data == null)
            {
                throw new System.NullReferenceException("DailyChallengeResultListModelがnullです");
            }
            SetUpCalendarView(data);

            var currentDataTime = CLTime.TimeManager.GetCurrent();
            var result = data.GetDayRankingModel(currentDataTime);

            // Fallback for when today has no entry yet; if both are missing, the ranking view is
            // left as it is.
            if (result == null && DataManager.GetInstance().dailyChallengeModel != null)
            {
                result = new DailyChallengeResultModel(DataManager.GetInstance().dailyChallengeModel);
            }

            if (result != null)
            {
                SetUpRankingView(result);
            }
        }

        ChallengeCalendarDayButton.s_challengeRankingView = _challengeRankingView;
    }


    private void SetUpCalendarView(DailyChallengeResultListModel data)
    {
        _challengeCalendarScrollView.SetUp(data);
    }

    private void SetUpRankingView(DailyChallengeResultModel data)
    {
        _challengeRankingView.SetUp(data);
    }
}
