// Part of the stand-in for the Unity engine: Input, Touch (fed by EngineHost.SetTouch/ReleaseTouch/SetKey).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Turns the touches and keys fed in between frames into one finger and per-frame key sets, and
	/// gives fixed values for several device queries that Unity reads from the device.
	/// </summary>
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }
	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
		public float pressure { get; set; }
		public float maximumPossiblePressure { get; set; }
		public TouchType type { get; set; }
		public float radius { get; set; }
	}

	public static partial class Input
	{
		// injected state (EngineHost), turned into this frame's touches/keys by NextFrame()
		static bool fingerDown, fingerPressed, wasDown, isDown;
		static Vector2 fingerPos, lastPos;
		static Touch[] current = new Touch[0];
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), prev = new HashSet<KeyCode>();

		internal static void InjectTouch(float x, float y) { fingerDown = true; fingerPressed = true; fingerPos = new Vector2(x, y); }
		internal static void InjectRelease() { fingerDown = false; }
		internal static void InjectKey(KeyCode k, bool down) { if (down) { held.Add(k); pressed.Add(k); } else held.Remove(k); }

		internal static void NextFrame()
		{
			wasDown = isDown;
			isDown = fingerDown || fingerPressed;
			fingerPressed = false;
			var list = new List<Touch>();
			if (isDown || wasDown)
			{
				TouchPhase ph = !wasDown ? TouchPhase.Began : !isDown ? TouchPhase.Ended : fingerPos != lastPos ? TouchPhase.Moved : TouchPhase.Stationary;
				list.Add(new Touch { fingerId = 0, position = fingerPos, rawPosition = fingerPos, deltaPosition = wasDown ? fingerPos - lastPos : Vector2.zero, deltaTime = Time.unscaledDeltaTime, tapCount = 1, phase = ph, pressure = 1f, maximumPossiblePressure = 1f });
			}
			current = list.ToArray();
			lastPos = fingerPos;
			var t = prev; prev = now; now = t; now.Clear();
			now.UnionWith(held); now.UnionWith(pressed); pressed.Clear();
		}
		internal static void ResetAll() { fingerDown = fingerPressed = wasDown = isDown = false; current = new Touch[0]; held.Clear(); pressed.Clear(); now.Clear(); prev.Clear(); }

		public static bool multiTouchEnabled { get; set; } = true;
		public static bool touchSupported => true;
		public static bool mousePresent => false;
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static bool backButtonLeavesApp { get; set; }
		public static int touchCount => current.Length;
		public static Touch[] touches => (Touch[])current.Clone();
		public static Touch GetTouch(int index) => current[index];
		public static Vector3 mousePosition => new Vector3(fingerPos.x, fingerPos.y, 0f);
		public static Vector2 mouseScrollDelta => Vector2.zero;
		public static bool GetMouseButton(int button) => button == 0 && isDown;
		public static bool GetMouseButtonDown(int button) => button == 0 && isDown && !wasDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && !isDown && wasDown;
		public static bool GetKey(KeyCode key) => now.Contains(key);
		public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !prev.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && prev.Contains(key);
		/// <summary>
		/// An unknown name gives false here, unlike Unity, which throws.
		/// </summary>
		public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKey(k);
		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
		public static bool GetKeyUp(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyUp(k);
		/// <summary>
		/// Buttons and axes always give false or zero here, while Unity reads them from its input
		/// settings and throws for an axis that is not set up.
		/// </summary>
		public static bool GetButton(string name) => false;
		public static bool GetButtonDown(string name) => false;
		public static bool GetButtonUp(string name) => false;
		public static float GetAxis(string name) => 0f;
		public static float GetAxisRaw(string name) => 0f;
		public static bool anyKey => now.Count > 0 || isDown;
		public static bool anyKeyDown => now.Any(k => !prev.Contains(k)) || GetMouseButtonDown(0);
		public static string inputString => "";
		public static Vector3 acceleration => new Vector3(0f, 0f, -1f);
		public static DeviceOrientation deviceOrientation { get; internal set; } = DeviceOrientation.Portrait;
	}
}
