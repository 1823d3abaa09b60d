// Part of the stand-in for the Unity engine: Application (paths are real folders; platform/language/version from env vars).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16,
		WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
	}

	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8, Dutch = 9,
		English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17, Icelandic = 19,
		Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27,
		Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35,
		Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42,
		Hungarian = 18
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;
		public static event Action quitting;
		public static event Action<bool> focusChanged;

		// Polled by the frame loop; set by Quit().
		internal static bool quitRequested;
		// Test/host hook: when set, internetReachability answers this instead of UNITY_INTERNET_REACHABILITY / the default.
		public static NetworkReachability? ReachabilityOverride;

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
			logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
		}
		internal static void RaiseQuitting() => quitting?.Invoke();
		internal static void RaiseFocusChanged(bool focus) => focusChanged?.Invoke(focus);

		static string Env(string name) { string v = Environment.GetEnvironmentVariable(name); return string.IsNullOrEmpty(v) ? null : v; }
		static T EnvEnum<T>(string name, T fallback) where T : struct => Env(name) != null && Enum.TryParse(Env(name), true, out T v) ? v : fallback;
		static string Ensure(string path) { Directory.CreateDirectory(path); return path; }
		static string LocalRoot
		{
			get
			{
				string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				if (string.IsNullOrEmpty(root)) root = Path.GetTempPath();
				return Path.Combine(root, "UnityStandIn", companyName, productName);
			}
		}

		public static string persistentDataPath => Ensure(Env("UNITY_PERSISTENT_DATA_PATH") ?? LocalRoot);
		public static string temporaryCachePath => Ensure(Env("UNITY_TEMPORARY_CACHE_PATH") ?? Path.Combine(Path.GetTempPath(), "UnityStandIn", companyName, productName, "cache"));
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
		/// <summary>
		/// Unity reports the platform the player runs on. This stub reads UNITY_PLATFORM and falls
		/// back to Android, so isMobilePlatform is true by default.
		/// </summary>
		public static RuntimePlatform platform => EnvEnum("UNITY_PLATFORM", RuntimePlatform.Android);
		public static bool isMobilePlatform { get { var p = platform; return p == RuntimePlatform.Android || p == RuntimePlatform.IPhonePlayer; } }
		public static bool isConsolePlatform => false;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool isFocused { get; internal set; } = true;
		public static SystemLanguage systemLanguage => EnvEnum("UNITY_SYSTEM_LANGUAGE", SystemLanguage.English);
		public static NetworkReachability internetReachability => ReachabilityOverride ?? EnvEnum("UNITY_INTERNET_REACHABILITY", NetworkReachability.ReachableViaLocalAreaNetwork);
		public static string version => Env("UNITY_APP_VERSION") ?? "1.0.0";
		public static string identifier => Env("UNITY_BUNDLE_IDENTIFIER") ?? "com.example.game";
		public static string bundleIdentifier => identifier;
		public static string productName => Env("UNITY_PRODUCT_NAME") ?? "Game";
		public static string companyName => Env("UNITY_COMPANY_NAME") ?? "DefaultCompany";
		/// <summary>
		/// This is a fixed string, not the version of a running engine.
		/// </summary>
		public static string unityVersion => "2018.4.0f1";
		public static string cloudProjectId => "";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static int backgroundLoadingPriority { get; set; }

		/// <summary>
		/// Unity hands the URL to the system to open, but this stub only prints it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
		public static void Quit() { quitRequested = true; }
		/// <summary>
		/// Unity ends the player, but here both overloads only set quitRequested, and exitCode is
		/// ignored.
		/// </summary>
		public static void Quit(int exitCode) { quitRequested = true; }
	}
}
