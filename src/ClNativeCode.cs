using UnityEngine;

/// <summary>
/// Calls into the phone's native side. This platform has no push notifications and no store
/// review sheet, so notifications read as not permitted and there is no device token.
/// </summary>
public static class ClNativeCode
{
	/// <summary>
	/// True only on a test (development) build of the native app; this build is a release one.
	/// </summary>
	public static bool IsTest()
	{
		return false;
	}

	public static void AskNotificationPermission()
	{
		Debug.Log("ClNativeCode.AskNotificationPermission: no notifications on this platform");
	}

	public static bool IsNotificationPermitted()
	{
		return false;
	}

	/// <summary>
	/// The push token, or null while there is none.
	/// </summary>
	public static string GetDeviceToken()
	{
		return null;
	}

	public static void AskReview()
	{
		Debug.Log("ClNativeCode.AskReview: no review sheet on this platform");
	}
}
