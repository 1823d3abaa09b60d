/*
 * Holds the current daily challenge and the user's challenge results keyed by result id, and
 * derives display data from them. The music, score, name and difficulty getters look up the
 * challenge's commonScoreID in the STMusicMaster instance. GetDate and GetDateTime read the same
 * field. All of these therefore need RegisterDailyChallenge to have run, and would dereference
 * null before that call or after ClearDailyChallengeData. Results are picked out either by
 * calendar month or by matching today's date from STTimeHelper.GetNow.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class STChallengeManager : STModelManager<STChallengeManager>
{
    /// <summary>
    /// Null until RegisterDailyChallenge is called, and null again after ClearDailyChallengeData.
    /// </summary>
    private DailyChallengeModel _dailyChallengeData;
    /// <summary>
    /// The setter replaces the whole dictionary, so code still holding the old one no longer sees
    /// new registrations.
    /// </summary>
    private Dictionary<int, DailyChallengeResultModel> _userDailyChallengeResultData = new Dictionary<int, DailyChallengeResultModel>();
   
    public STChallengeManager()
    {
    }

    public DailyChallengeModel dailyChallengeData
    {
        get { return _dailyChallengeData; }
    }

    public Dictionary<int, DailyChallengeResultModel> userDailyChallengeResultData
    {
        get { return _userDailyChallengeResultData; }
        set { _userDailyChallengeResultData = value; }
    }

    public void ClearDailyChallengeData()
    {
        _dailyChallengeData = null;
    }

    public void RegisterDailyChallenge(DailyChallengeModel dailyChallengeData)
    {
        _dailyChallengeData = dailyChallengeData;
    }

    /// <summary>
    /// Keyed by the result's own id; isOverride is passed through unchanged to the shared Register
    /// helper.
    /// </summary>
    public bool RegisterUserDailyChallengeResultList(DailyChallengeResultModel dailyChallengeResult, bool isOverride)
    {
        return Register(_userDailyChallengeResultData, dailyChallengeResult.id, dailyChallengeResult, isOverride);
    }

    #region get Method
    public string GetDate()
    {
        return GetDate(_dailyChallengeData.dateTime);
    }

    public DateTime GetDateTime()
    {
        return _dailyChallengeData.dateTime;
    }

    public string GetDate(DateTime date)
    {
        // The culture is fixed to en-US, so month names stay English on any device; for example, 5
        // March formats as "05 March".
        return date.ToString("dd MMMM", CultureInfo.CreateSpecificCulture("en-US"));
    }

    public string ToMonth(DateTime dateTime)
    {
        return dateTime.ToString("MMMM", CultureInfo.CreateSpecificCulture("en-US"));
    }

    public STMusic GetMusicData()
    {
        return STModelManager<STMusicMaster>.instance.FindMusicByScoreId(_dailyChallengeData.commonScoreID);
    }

    public STScore GetScoreData()
    {
        return STModelManager<STMusicMaster>.instance.FindScoreById(_dailyChallengeData.commonScoreID);
    }

    public string GetMusicName()
    {
        return STModelManager<STMusicMaster>.instance.GetMusicNameByScoreId(_dailyChallengeData.commonScoreID);
    }

    public string GetDifficulty()
    {
        // When the score id has no matching score, this logs a warning and returns an empty string
        // instead of throwing.
        STScore score = STModelManager<STMusicMaster>.instance.FindScoreById(_dailyChallengeData.commonScoreID);
        if (score == null)
        {
            Debug.LogWarning("score not found!!!");
            return string.Empty;
        }
        return score.GetDifficultyString();
    }

    /// <summary>
    /// Only the month number is compared, not the year, so March results from two different years
    /// both come back for month 3.
    /// </summary>
    public Dictionary<int, DailyChallengeResultModel> GetDailyChallengeResultListByMonth(int month)
    {
            Dictionary<int , DailyChallengeResultModel> returnDailyChallengedList = new Dictionary<int, DailyChallengeResultModel>();
        foreach (KeyValuePair<int,DailyChallengeResultModel> kvp in _userDailyChallengeResultData)
        {
            if (kvp.Value.dateTime.Month == month)
            {
                returnDailyChallengedList.Add(kvp.Value.id, kvp.Value);
            }
        }
        return returnDailyChallengedList;
    }

    /// <summary>
    /// Uses the indexer rather than FindByKey, so an unknown id throws KeyNotFoundException instead
    /// of returning null.
    /// </summary>
    public DailyChallengeResultModel FindDailyChallengeResultById(int id)
    {
        return _userDailyChallengeResultData[id];
    }

    public DailyChallengeResultModel FindTodayDailyChallengeResult()
    {
        foreach (KeyValuePair<int, DailyChallengeResultModel> kvp in _userDailyChallengeResultData)
        {
            DateTime resultDateTime = kvp.Value.dateTime;
            // Compares the full calendar date, so only a result from today matches. The first
            // match in dictionary order is returned.
            if (resultDateTime.Date == STTimeHelper.GetNow().Date)
            {
                return kvp.Value;
            }   
        }
        //ここには通常来ない
        Debug.Log("[WORNNING]cannot find DailyChallengeResult model");
        // Callers receive null when no stored result carries today's date.
        return null;
    }
    #endregion

    public static void ShowConnectionErrorDialog()
    {
        CLDialogController.Instance.ShowOkDialog("Challenge", "LOCALAZATION_CONNECTION_ERROR_ATTENTION");
    }
}
