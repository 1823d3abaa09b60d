// Part of the stand-in for the Unity engine: Time, driven by EngineHost's frame loop (simulated clock), and QualitySettings.
namespace UnityEngine
{
	public static partial class Time
	{
		internal static float t, unscaledT, dt, unscaledDt, sinceLevelLoadBase, realtime, fixedT, smoothDt = 1f / 60;
		internal static int frames;
		internal static bool inFixed;
		public static float time => inFixed ? fixedT : t;
		public static float unscaledTime => unscaledT;
		public static float deltaTime => inFixed ? fixedDeltaTime : dt;
		public static float unscaledDeltaTime => unscaledDt;
		public static float smoothDeltaTime => smoothDt;
		/// <summary>
		/// Any value is stored here, unlike Unity, which logs an error and rejects a timeScale
		/// below zero or above its upper limit.
		/// </summary>
		public static float timeScale { get; set; } = 1f;
		public static int frameCount => frames;
		public static int renderedFrameCount => frames;
		public static float realtimeSinceStartup => realtime;
		public static double realtimeSinceStartupAsDouble => realtime;
		public static double timeAsDouble => time;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedUnscaledDeltaTime => fixedDeltaTime;
		public static float fixedTime => fixedT;
		public static float fixedUnscaledTime => fixedT;
		public static float maximumDeltaTime { get; set; } = 1f / 3;
		public static float maximumParticleDeltaTime { get; set; } = 0.03f;
		public static float timeSinceLevelLoad => t - sinceLevelLoadBase;
		public static int captureFramerate { get; set; }
		public static float captureDeltaTime { get; set; }
		public static bool inFixedTimeStep => inFixed;
		internal static void Reset() { t = unscaledT = dt = unscaledDt = sinceLevelLoadBase = realtime = fixedT = 0f; frames = 0; timeScale = 1f; fixedDeltaTime = 0.02f; inFixed = false; }
	}
}

namespace UnityEngine
{
	// frame pacing setting the game writes; nothing is drawn
	public static partial class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
