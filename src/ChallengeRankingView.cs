/*
 * Fills the ranking panel for one day's result: date, song, difficulty and a line with rank and
 * score. A value of -1 hides the matching label (the score ID for song and difficulty, the score
 * for the score line), while score ID 0 is logged and leaves the text empty.
 */
using UnityEngine;
using System;
using System.Globalization;

public class ChallengeRankingView : MonoBehaviour
{
    [SerializeField]
    private UILabel _dateLabel;

    [SerializeField]
    private UILabel _musicNameLabel;

    [SerializeField]
    private UILabel _difficultyLabel;

    [SerializeField]
    private UILabel _scoreLabel;

    public void SetUp(DailyChallengeResultModel data)
    {
        SetUpDateLabel(data.dateTime);
        SetUpMusicNameLabel(data.commonScoreID);
        SetUpDifficultyLabel(data.commonScoreID);
        // The ranking is used only when the score is not -1.
        SetUpScoreLabel(data.userRanking, data.userScore);
    }

    private void SetUpDateLabel(System.DateTime dateTime)
    {
        _dateLabel.text = ToDate(dateTime);
    }

    private void SetUpMusicNameLabel(int commonScoreID)
    {
        if (commonScoreID == -1)
        {
            _musicNameLabel.gameObject.SetActive(false);
            return;
        }

        _musicNameLabel.gameObject.SetActive(true);
        // Reactivated every time, because an earlier SetUp with -1 may have hidden it.
        _musicNameLabel.text = ToMusicName(commonScoreID);
    }

    private void SetUpDifficultyLabel(int commonScoreID)
    {
        if (commonScoreID == -1)
        {
            _difficultyLabel.gameObject.SetActive(false);
            return;
        }

        _difficultyLabel.gameObject.SetActive(true);
        _difficultyLabel.text = ToDifficulty(commonScoreID);
    }

    private void SetUpScoreLabel(int ranking, int score)
    {
        if (score == -1)
        {
            _scoreLabel.gameObject.SetActive(false);
            return;
        }

        _scoreLabel.gameObject.SetActive(true);
        _scoreLabel.text = ToScoreAndRanking(ranking, score);
    }

    private string ToDate(System.DateTime dateTime)
    {
        // Puts "Day" with no space before a two-digit day and the English month; for example, day
        // 5 of March gives "Day05 March".
        return "Day" + dateTime.ToString("dd MMMM", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
    }

    private string ToMusicName(int common_score_id)
    {
        // common_score_idに0が渡されるのは正しくない。
        // エラーがここで検知できれば、サーバーから受け取ったログのどこかに0が入ってたり、DailyChallengeResultListModelの値を誰かがいじって値がおかしくなっていたなら、ここで検知できる。
        if (common_score_id == 0)
        {
            Debug.Log("common_score_idが" + common_score_id + "のため存在しません");
            return string.Empty;
        }

        // Resolves the score, then its music entry, to get the song name.
        return Music.GetDataWithId(Score.GetScoreWithId(common_score_id).music).name;
    }

    private string ToDifficulty(int common_score_id)
    {
        if (common_score_id == 0)
        {
            Debug.Log("common_score_idが" + common_score_id + "のため存在しません");
            return string.Empty;
        }

        return Score.GetDifficulty(Score.GetScoreWithId(common_score_id).difficulty);
    }

    private string ToScoreAndRanking(int ranking, int score)
    {
        // Uses the English ordinal suffix for 1, 2 and 3 and "th" for all others, and pads the
        // score to seven digits; for example, rank 2 with score 12345 gives "2nd 0012345".
        switch (ranking)
        {
            case 0:
                // Rank 0 shows the localized aggregate text instead of a position.
                return Localization.Get("LOCALIZATION_CHALLENGE_RANKING_AGGREGATE")  + " " + score.ToString("D7");
            case 1:
                return ranking + "st " + score.ToString("D7");
            case 2:
                return ranking + "nd " + score.ToString("D7");
            case 3:
                return ranking + "rd " + score.ToString("D7");
            default:
                return ranking + "th " + score.ToString("D7");
        }
    }
}
