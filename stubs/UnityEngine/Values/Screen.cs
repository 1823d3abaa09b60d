// Part of the stand-in for the Unity engine: Screen (a landscape phone, 1920x1080 unless SetResolution changes it) and SystemInfo.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
	public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		public override string ToString() => string.Format("{0} x {1} @ {2}Hz", width, height, refreshRate);
	}

	public static class Screen
	{
		static int w = 1920, h = 1080, refresh = 60;
		public static int width => w;
		public static int height => h;
		/// <summary>
		/// Fixed at 440 here, while Unity reports the display's real DPI.
		/// </summary>
		public static float dpi => 440f;
		public static bool fullScreen { get; set; } = true;
		public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static Resolution currentResolution => new Resolution { width = w, height = h, refreshRate = refresh };
		public static Resolution[] resolutions => new[] { currentResolution };
		public static Rect safeArea => new Rect(0f, 0f, w, h);
		public static void SetResolution(int width, int height, bool fullscreen) => SetResolution(width, height, fullscreen, 0);
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			if (width > 0) w = width;
			if (height > 0) h = height;
			if (preferredRefreshRate > 0) refresh = preferredRefreshRate;
			fullScreen = fullscreen;
		}
	}

	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

	public static class SystemInfo
	{
		public const string unsupportedIdentifier = "n/a";
		/// <summary>
		/// Most values here are fixed, while Unity reads them from the device. processorCount comes
		/// from the host machine, and operatingSystem follows only Application.platform.
		/// </summary>
		public static string deviceModel => "StandIn Phone";
		public static string deviceName => "StandIn Phone";
		public static DeviceType deviceType => DeviceType.Handheld;
		public static string operatingSystem => Application.platform == RuntimePlatform.IPhonePlayer ? "iOS 12.0" : "Android OS 9 / API-28";
		public static int systemMemorySize => 4096;
		public static int processorCount => Environment.ProcessorCount;
		public static string processorType => "ARM64";
		public static string graphicsDeviceName => "StandIn GPU";
		public static string graphicsDeviceVendor => "StandIn";
		public static string graphicsDeviceVersion => "OpenGL ES 3.0";
		public static int graphicsMemorySize => 1024;
		public static bool supportsVibration => true;
		// Stable for one persistentDataPath (one install).
		public static string deviceUniqueIdentifier
		{
			get
			{
				// Derived here from a SHA-1 hash of persistentDataPath, so it changes whenever
				// that path changes, while Unity takes it from the device.
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Application.persistentDataPath));
				return Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
			}
		}
	}
}
