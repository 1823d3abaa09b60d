/*
 * Supplies the game's notion of now: local time shifted back by TimeManager.lagSeconds. It formats
 * remaining and elapsed spans against that time for limit and last-login labels. IsPast and the
 * span methods all use the adjusted time. GetClientUnixTime instead uses raw UTC seconds since
 * TimeManager.UNIX_EPOCH, with no lag applied.
 */
using UnityEngine;
using CLTime;
using System;

public class STTimeHelper
{
    public STTimeHelper()
    {
    }

    public static string GetNowByString()
    {
        return GetNow().ToString();
    }

    public static DateTime GetNow()
    {
        double clientLagSeconds = TimeManager.lagSeconds;
        // A positive lag moves now earlier; for example, a lag of 30 at 12:00:30 gives 12:00:00.
        return DateTime.Now.AddSeconds(-clientLagSeconds);
    }

    //クライアントの時間計測(UTC0到達差過)
    public static double GetClientUnixTime()
    {
        return (DateTime.UtcNow - TimeManager.UNIX_EPOCH).TotalSeconds;
    }

    public static bool IsPast(DateTime dateTime)
    {
        DateTime now = GetNow();
        return dateTime.Subtract(now).TotalSeconds < 0;
    }


    // 制限時間表示用
    public static string GetLimitDateTimeString(DateTime limitTime)
    {
        DateTime now = GetNow();
        TimeSpan span = limitTime.Subtract(now);
        if (span.TotalSeconds < 0) {
            // 制限時間超過？
            return "--";
        }

        // Only the largest nonzero unit is shown, truncated: 1 day 23 hours shows the day text
        // with 1. Anything under a minute still shows 1 minute.
        if (span.Days > 0)
        {
            return string.Format(CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_DATETIME_D"), span.Days);
        }
        if (span.Hours > 0)
        {
            return string.Format(CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_DATETIME_H"), span.Hours);
        }
        if (span.Minutes > 0)
        {
            return string.Format(CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_DATETIME_M"), span.Minutes);
        }
        return string.Format(CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_DATETIME_M"),1);
    }

    public static string GetLastLoginString(DateTime dateTime)
    {
        DateTime now = GetNow();
        TimeSpan time = now - dateTime;
        // Each unit is a truncated whole number, so 90 minutes ago gives 1 hour. A dateTime in the
        // future falls through to a negative seconds count.
        if ((int)time.TotalDays >= 1)
        {
            return string.Format(CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_DAYS_AGO"), (int)time.TotalDays);
        }
        if ((int)time.TotalHours >= 1)
        {
            return string.Format(CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_HOURS_AGO"), (int)time.TotalHours); 
        }
        if ((int)time.TotalMinutes >= 1)
        {
            return string.Format(CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_MINITES_AGO"), (int)time.TotalMinutes);
        }
        return string.Format(CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_SECONDS_AGO"), (int)time.TotalSeconds);
    }

    /// <summary>
    /// Negative when targetTime is already past; the notification delays are taken from this value.
    /// </summary>
    public static double GetDeltaMilliSecondsFromNow(DateTime targetTime)
    {
        DateTime now = GetNow();
        TimeSpan delta = targetTime - now;
        return delta.TotalMilliseconds;
    }
}
