/*
 * Schedules local Android notifications through AndroidNotifications, each with a fixed id: 1 for
 * the video reward, 2 for the login reward and 3 for mission completion. Each delay is the
 * milliseconds from STTimeHelper.GetNow to a target time. The video and login schedulers reset now
 * to midnight and add an hour offset read from the reward master or the server config. They return
 * without scheduling when no reward exists or no hour is configured. SetNotification gives every
 * notification the same title and launcher icons.
 */
using  Area730.Notifications;
using System;
using UnityEngine;

public class STNotificationHelper
{
    static string LARGE_ICON = "ic_launcher";
    static string SMALL_ICON = "ic_launcher";

    public STNotificationHelper()
    {
    }

    public static void CancelAll()
    {
        
        AndroidNotifications.cancelAll();
    }

    public static void ClearAll()
    {
        AndroidNotifications.clearAll();
    }

    public static void SetVideoRewardNotification()
    {
        int id = 1;
        string text = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_NOTIFICATION_VIDEO_REWARD");

        STVideoReward videoReward = STModelManager<STRewardMaster>.instance.FindNextVideoReward();
        if (videoReward == null) return;
        DateTime referenceTime = STTimeHelper.GetNow();
        // Subtracting the hour, minute and second fields leaves midnight today plus any
        // milliseconds; for example, 14:35:20.250 becomes 00:00:00.250.
        referenceTime = referenceTime.AddHours(-referenceTime.Hour);
        referenceTime = referenceTime.AddMinutes(-referenceTime.Minute);
        referenceTime = referenceTime.AddSeconds(-referenceTime.Second);
        // videoReward.time is added as hours.
        referenceTime = referenceTime.AddHours(videoReward.time);
        // If that moment has already passed today, tomorrow's is used instead; for example, time
        // 12 checked at 14:00 schedules 12:00 the next day.
        if (STTimeHelper.IsPast(referenceTime))
        {
            referenceTime = referenceTime.AddDays(1);
        }

        Debug.Log("[SetVideoRewardNotification] " + referenceTime);
        SetNotification(id, text, (long)STTimeHelper.GetDeltaMilliSecondsFromNow(referenceTime));
    }

    public static void SetLoginRewardNotification()
    {
        int id = 2;
        string text = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_NOTIFICATION_LOGIN_REWARD");

        int hour = STServerConfigManager.instance.GetInt(STServerConfigConstants.LOGIN_RESET_TIME_INT, -1);
        if (hour < 0) return;

        DateTime referenceTime = STTimeHelper.GetNow();
        referenceTime = referenceTime.AddHours(-referenceTime.Hour);
        referenceTime = referenceTime.AddMinutes(-referenceTime.Minute);
        referenceTime = referenceTime.AddSeconds(-referenceTime.Second);
        // Always targets tomorrow at the reset hour with no past check. With hour 4, a call at
        // 23:00 is five hours away, but a call at 01:00 waits 27 hours and skips today's 04:00.
        referenceTime = referenceTime.AddDays(1);
        referenceTime = referenceTime.AddHours(hour);

        Debug.Log("[SetLoginRewardNotification] " + referenceTime);
        SetNotification(id, text, (long)STTimeHelper.GetDeltaMilliSecondsFromNow(referenceTime));
    }

    public static void SetAutoCompleteMissionNotification()
    {
        STUserDailyMissionManager userDailyMissionManager = STModelManager<STUserDailyMissionManager>.instance;
        if (userDailyMissionManager.userDailyMissionMap.Count <= 0)
        {
            return;
        }
        int id = 3;
        string text = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_NOTIFICATION_AUTO_MISSION_COMP");
        foreach (STUserDailyMission userDailyMission in userDailyMissionManager.userDailyMissionMap.Values)
        {
            if (userDailyMission.status != MissionState.EXECUTING)
            {
                continue;
            }
            // The delay is negative when timeToComplete has already passed, and every executing
            // mission is scheduled under the same id 3.
            TimeSpan deltaTime = userDailyMission.timeToComplete - STTimeHelper.GetNow() ;
            SetNotification(id, text, (long)deltaTime.TotalMilliseconds);
            Debug.Log("[SetAutoCompleteMissionNotification] " + (long)deltaTime.TotalMilliseconds);
        }
    }

    static void SetNotification(int id, string body, long delay)
    {
        string title = "STELLIGHTS";
        var builder = new NotificationBuilder(id, title, body);
        builder.setDelay(delay);
        builder.setLargeIcon(LARGE_ICON);
        builder.setSmallIcon(SMALL_ICON);
        AndroidNotifications.scheduleNotification(builder.build());
    }

    public static void SetDummyNotification()
    {
        // 通知欄のテキストです
        String title = "STELLIGHTS";
    }
}
