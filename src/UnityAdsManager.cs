using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class UnityAdsManager : MonoBehaviour
{
    private const string ANDROID_GAMEID = "YOUR_UNITY_ADS_GAME_ID";
    private static readonly string zoneId;

    private static readonly int ADS_PLAY_COUNT = 3;

    public static int playCount
    {
        get
        {
            return _playCount;
        }
        set
        {
            _playCount = (int)Mathf.Repeat(value, ADS_PLAY_COUNT);
        }
    }
    private static int _playCount;

    public static bool isAdsPlay//判定を行った後にplayCountを足す
    {
        get
        {
            return ADS_PLAY_COUNT - 1 == playCount++;
        }
    }

	//Ads実施済みかどうのフラグ
	public static bool playedAds;
    /// <summary>
    /// Delegate that returns if a video ad was completed successfully.
    /// </summary>
    public delegate void FinishedEvent();
	private static FinishedEvent OnFinishedResult;

    /// <summary>
    /// Delegate that alerts if a video ad was skipped early by the user.
    /// </summary>
    public delegate void SkippedEvent();
	private static SkippedEvent OnSkippedResult;

    /// <summary>
    /// Occurs if a video ad failed to load.
    /// </summary>
    public delegate void FailedEvent();
	private static FailedEvent OnFailedResult;

    private static FinishedEvent sa;
    private static SkippedEvent sc;
    private static FailedEvent se;

    private void Awake()
    {
        Advertisement.Initialize(ANDROID_GAMEID, false);
    }

	/// <summary>
	/// Shows a video ad and calls the optional delegate methods depending on what happened after the video ad.
	/// </summary>
	/// <param name="finished">Finished event.</param>
	/// <param name="skipped">Skipped Event.</param>
	/// <param name="failed">Failed Event.</param>
	public static void ShowRewardedAd (FinishedEvent finished, SkippedEvent skipped, FailedEvent failed)
	{

		if (IsPayedAdsHide ()) {
			return;
		}
       //広告の読み込みが成功している場合広告を表示
		if (Advertisement.IsReady(zoneId))
        {
			var options = new ShowOptions{ resultCallback = HandleShowResult };

			OnFinishedResult += () => {
				playedAds = true;
			};
			OnSkippedResult += () => {
				playedAds = true;
			};
			OnFailedResult += () => {
				playedAds = true;
			};
			OnFinishedResult += finished;
			OnSkippedResult += skipped;
			OnFailedResult += failed;

            Advertisement.Show(zoneId, options);
        }
		//準備ができていない場合は失敗として通知
        else
        {
			OnFailedResult = failed;
			OnFailedResult ();
			OnFailedResult = null;
        }
    }

    private static void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Failed:
			OnFailedResult();
                break;
		case ShowResult.Finished:
			OnFinishedResult();
                break;
		case ShowResult.Skipped:
			OnSkippedResult();
                break;
		}
		OnFinishedResult = null;
		OnSkippedResult = null;
		OnFailedResult = null;
	}


	//広告が非表示対象になっているかどうか
	public static bool IsPayedAdsHide()
	{
		return DataManager.GetInstance ().UserData.isPayedAdsHide;

	}
}
