// Stand-in for the Facebook SDK for Unity: Init completes, but nobody signs in, so a login reports cancelled and a share is cancelled; nothing is sent.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult { AccessToken AccessToken { get; } }

	public interface IShareResult : IResult { string PostId { get; } }

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }
	}

	internal class CancelledResult : ILoginResult, IShareResult
	{
		public string Error { get { return null; } }
		public bool Cancelled { get { return true; } }
		public AccessToken AccessToken { get { return null; } }
		public string PostId { get { return null; } }
	}

	public static class FB
	{
		/// <summary>
		/// This is always empty here. The SDK returns the app id it was configured with.
		/// </summary>
		public static string AppId { get { return string.Empty; } }
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return false; } }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp() { }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			// The callback runs at once with a cancelled result, whereas the SDK first shows a
			// login dialog.
			if (callback != null) callback(new CancelledResult());
		}

		public static void LogOut() { }

		public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "",
			Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
		{
			if (callback != null) callback(new CancelledResult());
		}
	}
}
