/*
 * Handles taps on the daily challenge button. A static flag ignores repeated taps until the flow
 * ends. If a challenge was already played today, the calendar opens at once; otherwise the server
 * is asked for today's challenge. A valid reply dated today is stored and the challenge
 * explanation panel opens. A missing model, score or music, or a request error, shows a connection
 * alert whose callback closes the footer panel. The flag is cleared on success, in that alert's
 * callback, or from outside through s_isOpenedButton.
 */
using UnityEngine;

using System;
using BestHTTP;
using LitJson;

using CLTime;

public class ChallengeButton : OpenPanelButton
{
    private static bool _isOpenedButton = false;
    public static bool s_isOpenedButton { set { _isOpenedButton = value; } }

    public void OnClickChallengeButtonCallBack()
    {
        if (_isOpenedButton)
        {
            return;
        }

        _isOpenedButton = true;

        // With no saved challenge, the played flag is cleared so the server is asked. If the flag
        // is already false, neither branch runs, and the request is still sent below.
        if (string.IsNullOrEmpty(DataManager.DaillyChallengeModelJson) && DataManager.IsPlayDailyChallenge)
        {
            DataManager.IsPlayDailyChallenge = false;
        }
        else if (!string.IsNullOrEmpty(DataManager.DaillyChallengeModelJson))
        {
            DateTime today = TimeManager.GetCurrent();
            DailyChallengeModel data = DailyChallengeModel.Deserialize(DataManager.DaillyChallengeModelJson);
            Debug.Log("today : " + today);
            Debug.Log("data : " + data.dateTime);
            // A saved challenge from a different month or day clears the played flag, so the click
            // falls through to the server request.
            if (data.dateTime.Month != today.Month || data.dateTime.Day != today.Day)
            {
                DataManager.IsPlayDailyChallenge = false;
            }
        }

        if( DataManager.IsPlayDailyChallenge ) {
            OpenChallengeCalenderPanel();
        }
        else
        {
            SendChallengeDailyInfomationRequest();
        }
    }

    /// <summary>
    /// チャレンジ説明画面を開いた時の処理。
    /// </summary>
    private void OpenChallengeDayPanel()
    {
        ListSceneParticleManager.s_instance.PlayAllPerfectParticle(false);
        OnClickOpenButtonCallBack();

        DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.LIST_SCENE, "OnClickButton", "Challenge", 1);
    }

    private void OpenChallengeCalenderPanel()
    {
        ListSceneManager.s_instance.OnClickChallengeCalendarButton();
    }
    #region Request

    /// <summary>
    /// [DailyMission]Requestを送信。
    /// </summary>
    private void SendChallengeDailyInfomationRequest()
    {
        CLHttpRequest request = DailyMissionConnector.GetDailyMissionInformationRequest(ChallengeRequestSuccess, ChallengeRequestError);
        request.send();
    }

    /// <summary>
    /// [DailyMission]Success時の処理。
    /// </summary>
    /// <param name="jd">Jd.</param>
    private void ChallengeRequestSuccess(JsonData jd)
    {
        DailyChallengeModel dailyChallengeModel = DailyChallengeModel.Deserialize(jd.ToJson());
        if (dailyChallengeModel == null)
        {
            ConnectionError();
            return;
        }

        Score score = Score.GetScoreWithId(dailyChallengeModel.commonScoreID);

        if (score == null)
        {
            ConnectionError();
            return;
        }

        Music music = Music.GetDataWithId(score.music);

        if (music == null)
        {
            ConnectionError();
            return;
        }

        DateTime today = TimeManager.GetCurrent();

        // Here year, month and day must all match. A reply for another date shows an alert whose
        // callback resends the request, and the button lock stays set meanwhile.
        if (!IsSameToday(today, dailyChallengeModel.dateTime))
        {
            AlertController.CreateSelectionAlert("LOCALAZATION_CONNECTION_ERROR_ATTENTION", SendChallengeDailyInfomationRequest);
        }
        else
        {
            DataManager.GetInstance().dailyChallengeModel = dailyChallengeModel;

            OpenChallengeDayPanel();

            _isOpenedButton = false;
        }

    }

    /// <summary>
    /// [DailyMission]Error時の処理。
    /// </summary>
    /// <param name="request">Request.</param>
    /// <param name="response">Response.</param>
    private void ChallengeRequestError(HTTPRequest request, HTTPResponse response)
    {
        ConnectionError();
    }

    private void ConnectionError()
    {
        // Closing this alert asks the scene manager to close the footer panel, then unlocks the
        // button.
        AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR_ATTENTION"), () =>
        {
            ListSceneManager.s_instance.OnClickFooterColseButtonCallBack();
            _isOpenedButton = false;
        }, true);
    }

    #endregion

    private bool IsSameToday(DateTime datetime1, DateTime dateTime2)
    {
        return (datetime1.Year == dateTime2.Year && datetime1.Month == dateTime2.Month && datetime1.Day == dateTime2.Day );
    }
}
