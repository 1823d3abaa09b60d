// Stand-in for the Unity Social API (Social, UnityEngine.SocialPlatforms): a sign-in stand-in; nobody is signed in, so Authenticate calls back false and reports fail.
using System;

namespace UnityEngine.SocialPlatforms
{
	public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		UserState state { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void Authenticate(Action<bool, string> callback);
		bool authenticated { get; }
		bool underage { get; }
	}

	internal sealed class NobodySignedIn : ILocalUser
	{
		public string userName { get { return ""; } }
		public string id { get { return "0"; } }
		public bool isFriend { get { return false; } }
		public UserState state { get { return UserState.Offline; } }
		public bool authenticated { get { return false; } }
		public bool underage { get { return false; } }
		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
		public void Authenticate(Action<bool, string> callback) { if (callback != null) callback(false, "Not signed in"); }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		static readonly ILocalUser user = new NobodySignedIn();
		public static ILocalUser localUser { get { return user; } }
		/// <summary>
		/// Posts nothing and calls back false. In Unity the active social platform submits the
		/// score.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
		/// <summary>
		/// Shows nothing.
		/// </summary>
		public static void ShowLeaderboardUI() { }
	}
}
