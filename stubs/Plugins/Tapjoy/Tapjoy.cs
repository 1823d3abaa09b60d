// Stand-in for the Tapjoy SDK (the types its bundled scripts in src/TapjoyUnity/ and the game use): it never connects and sends nothing.
using System;
using UnityEngine;

namespace Tapjoy
{
	internal static class PluginsImportOnlyMarker { }
}

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public delegate void OnConnectSuccessHandler();
		public delegate void OnConnectFailureHandler();

		public static event OnConnectSuccessHandler OnConnectSuccess;
		public static event OnConnectFailureHandler OnConnectFailure;

		/// <summary>
		/// The real SDK reports its connection state. This stub never connects, so this is always
		/// false and neither connect event is ever raised.
		/// </summary>
		public static bool IsConnected { get { return false; } }

		public static void SetUserID(string userId) { }
		public static void SetUserLevel(int userLevel) { }
		public static void SetUserCohortVariable(int variableIndex, string value) { }
	}

	public class TapjoyRuntimeCallbacks : MonoBehaviour
	{
		public virtual string GetFyberUserId() { return string.Empty; }
	}
}

namespace TapjoyUnity.Internal
{
	using TapjoyUnity.Internal.UnityCompat;

	public static class ApiBindingAndroid
	{
		public static void Install() { }
	}

	public static class UnityDependency
	{
		public static Func<int> sceneCount;
		public static Func<SceneCompat> GetActiveScene;
		public static Func<int, SceneCompat> GetSceneAt;
		public static Func<object, string> ToJson;

		public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene) { }
		public static void OnSceneLoaded(SceneCompat scene, int mode) { }
		public static void OnSceneUnloaded(SceneCompat scene) { }
	}
}

namespace TapjoyUnity.Internal.UnityCompat
{
	public class SceneCompat
	{
		public readonly object scene;
		public readonly bool isValid;
		public readonly int buildIndex;
		public readonly string name;
		public readonly string path;

		public SceneCompat(object scene, bool isValid, int buildIndex, string name, string path)
		{
			this.scene = scene; this.isValid = isValid; this.buildIndex = buildIndex; this.name = name; this.path = path;
		}
	}
}
