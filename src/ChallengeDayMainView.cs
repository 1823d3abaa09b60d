/*
 * Shows today's challenge date, song name and difficulty, all taken from DataManager's daily
 * challenge model, and shows the help alert while the first-open flag is set. The two static
 * fields hold the difficulty and list type that ChallengePlayButton saves before it overwrites
 * DataManager's values.
 */
using UnityEngine;
using System;
using System.Globalization;

public class ChallengeDayMainView : MonoBehaviour
{
    public static DataManager.ListType beforeListType;
    /// <summary>
    /// Stays "N" until ChallengePlayButton saves a value.
    /// </summary>
    public static string beforeDifficultyType = "N";

    [SerializeField]
    private UILabel _dateLabel;

    [SerializeField]
    private UILabel _musicNameLabel;

    [SerializeField]
    private UILabel _difficultyLabel;

    void Start()
    {
        var data = DataManager.GetInstance().dailyChallengeModel;
        // Start cannot fill any label without the model, so it throws.
        if (data == null)
        {
            throw new System.NullReferenceException("DailyChallengeModelがnullです");
        }
        SetUp(data);

        if (DataManager.IsFirstOpenDaillyChallengeFlag)
        {
            CreateHelpAlert();
        }
    }

    private void SetUp(DailyChallengeModel data)
    {
        _dateLabel.text = ToDate(data.dateTime);
        _musicNameLabel.text = this.ToMusicName(data.commonScoreID);
        _difficultyLabel.text = this.ToDifficulty(data.commonScoreID);
    }

    private void CreateHelpAlert()
    {
        AlertController.CreateConsentAlert(
            Localization.Get("LOCALIZATION_CHALLENGE_DAILY_HELP"), () =>
            {
                // The flag is cleared only when the alert's callback runs, so until then the help
                // appears on every start.
                DataManager.IsFirstOpenDaillyChallengeFlag = false;
            }, true);
    }

    private string ToDate(System.DateTime dateTime)
    {
        return dateTime.ToString("dd MMMM", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
    }

    private string ToMusicName(int common_score_id)
    {
        // The score ID resolves to a score, whose music ID resolves to the song name.
        return Music.GetDataWithId(Score.GetScoreWithId(common_score_id).music).name;
    }

    private string ToDifficulty(int common_score_id)
    {
        return Score.GetDifficulty(Score.GetScoreWithId(common_score_id).difficulty);
    }
}
