// Part of the stand-in for the Unity engine: the player's frame loop, used by the start (host/) and the tests.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float DefaultStep = 1f / 60f;
		/// <summary>Exceptions thrown by messages, coroutines and callbacks (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool Booted { get; private set; }
		public static bool Paused { get; private set; }
		public static bool HasQuit { get; private set; }
		static readonly ConcurrentQueue<Action> mainQueue = new ConcurrentQueue<Action>();
		static float fixedAccum;

		sealed class MainThreadContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) => RunOnMainThread(() => d(state));
			public override SynchronizationContext CreateCopy() => this;
		}

		/// <summary>Starts clean, reads the scene list (default: scenes.txt beside the binaries) and loads its first scene (Awake/OnEnable run here; Start on the first Step).</summary>
		public static void Boot(string scenesFile = null)
		{
			Reset();
			SceneList.Reset(scenesFile);
			// awaits resume on the loop (as under Unity's context); a test runner's own context is left alone
			if (SynchronizationContext.Current == null) SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
			Booted = true;
			if (SceneList.Lines.Count == 0) { Debug.LogError("No scene to load: the scene list is empty or missing"); return; }
			SceneManager.LoadScene(0);
			SceneManager.ProcessPending();
		}

		/// <summary>One frame: main-thread queue, input, scene loads, FixedUpdate, Start, Update, Invoke, coroutines, LateUpdate, end of frame, destroys.</summary>
		public static void Step(float dt = DefaultStep)
		{
			if (HasQuit) return;
			Time.realtime += dt;
			if (Paused) return;
			Time.frames++;
			Time.unscaledDt = dt; Time.unscaledT += dt;
			Time.dt = Math.Min(dt, Time.maximumDeltaTime) * Time.timeScale;
			Time.t += Time.dt;
			Time.smoothDt = Time.smoothDt + (Time.dt - Time.smoothDt) * 0.2f;
			while (mainQueue.TryDequeue(out var a)) { try { a(); } catch (Exception e) { Messages.Report(e); } }
			Input.NextFrame();
			SceneManager.ProcessPending();
			Lifecycle.RunStarts();
			fixedAccum += Time.dt;
			for (int guard = 0; fixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f && guard < 10; guard++)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Time.fixedT += Time.fixedDeltaTime;
				Time.inFixed = true;
				try { Lifecycle.Broadcast("FixedUpdate", true); Coroutines.Run(Coroutines.Phase.Fixed); }
				finally { Time.inFixed = false; }
			}
			if (fixedAccum > Time.fixedDeltaTime) fixedAccum = 0f;
			Lifecycle.RunStarts();
			Lifecycle.Broadcast("Update", true);
			Lifecycle.RunInvokes();
			Coroutines.Run(Coroutines.Phase.Update);
			Lifecycle.Broadcast("LateUpdate", true);
			Coroutines.Run(Coroutines.Phase.EndOfFrame);
			Lifecycle.ProcessDestroys();
			if (Application.quitRequested) Quit();
		}
		public static void RunFrames(int n, float dt = DefaultStep) { for (int i = 0; i < n && !HasQuit; i++) Step(dt); }
		public static void RunFor(float seconds, float dt = DefaultStep) { for (float t = 0f; t < seconds - 1e-6f && !HasQuit; t += dt) Step(dt); }
		/// <summary>Steps until cond() holds (checked before each frame) or maxSeconds of frames ran; returns whether cond held.</summary>
		public static bool RunUntil(Func<bool> cond, float maxSeconds = 10f, float dt = DefaultStep)
		{
			for (float t = 0f; ; t += dt)
			{
				if (cond()) return true;
				if (t >= maxSeconds || HasQuit) return false;
				Step(dt);
			}
		}

		/// <summary>App to background (true) or back (false): OnApplicationFocus/OnApplicationPause to every active behaviour; no frames run while paused.</summary>
		public static void Pause(bool paused)
		{
			if (Paused == paused) return;
			if (paused) { Lifecycle.Broadcast("OnApplicationFocus", false, false); Lifecycle.Broadcast("OnApplicationPause", false, true); Paused = true; }
			else { Paused = false; Lifecycle.Broadcast("OnApplicationPause", false, false); Lifecycle.Broadcast("OnApplicationFocus", false, true); }
		}
		/// <summary>OnApplicationQuit to every active behaviour, then every object is destroyed; further Steps do nothing.</summary>
		public static void Quit()
		{
			if (HasQuit) return;
			Lifecycle.Broadcast("OnApplicationQuit", false);
			HasQuit = true;
			SceneManager.ResetAll();
		}
		/// <summary>Destroys every object and scene, clears time, input, queues, caches and Exceptions.</summary>
		public static void Reset()
		{
			SceneManager.ResetAll();
			foreach (var b in Lifecycle.behaviours.ToArray()) if (!b.destroyed && b.go != null && !b.go.destroyed) Lifecycle.DestroyNow(b.go);
			Lifecycle.ResetAll();
			Coroutines.ResetAll();
			Resources.ResetAll();
			Input.ResetAll();
			Time.Reset();
			while (mainQueue.TryDequeue(out _)) { }
			lock (Exceptions) Exceptions.Clear();
			fixedAccum = 0f; Paused = false; HasQuit = false; Booted = false;
			Application.quitRequested = false;
		}

		// ---- input ----
		public static void SetTouch(float x, float y) => Input.InjectTouch(x, y);
		public static void ReleaseTouch() => Input.InjectRelease();
		public static void SetKey(KeyCode key, bool down) => Input.InjectKey(key, down);
		public static void PressKey(KeyCode key) { Input.InjectKey(key, true); Input.InjectKey(key, false); }

		/// <summary>Thread-safe: runs the action on the loop's thread at the start of the next frame.</summary>
		public static void RunOnMainThread(Action action) { if (action != null) mainQueue.Enqueue(action); }

		// ---- looking at the screen ----
		/// <summary>Active root objects of the loaded scenes (then DontDestroyOnLoad), in order; walk transform children for the rest.</summary>
		public static List<GameObject> AllRootObjects() => SceneManager.AllLoaded().SelectMany(s => s.roots.ToArray()).Where(g => !g.destroyed && g.activeInHierarchy).ToList();
		/// <summary>An active object by hierarchy path from a root ("Root/Child/Leaf"), else by path suffix or name as GameObject.Find does.
		/// A part "Name#2" is the second active object of that name among its siblings (of the matches, for a suffix); "Name[OK]" the
		/// one of that name showing the text OK (itself or an object under it).</summary>
		public static GameObject FindActive(string pathOrName)
		{
			if (string.IsNullOrEmpty(pathOrName)) return null;
			var parts = pathOrName.Trim('/').Split('/');
			var roots = Pick(AllRootObjects().Select(g => g.transform), parts[0]);
			foreach (var r in roots)
			{
				var t = parts.Length == 1 ? r : FindActiveChild(r, parts, 1);
				if (t != null) return t.gameObject;
			}
			// as GameObject.Find: the path matched against the end of the hierarchy path
			var ends = Lifecycle.AllLoadedObjects(false).Select(g => g.transform).Where(t =>
			{
				var x = t;
				for (int i = parts.Length - 1; i >= 0; i--, x = x.parentT)
					if (x == null || Pick(new[] { x }, i == parts.Length - 1 ? Plain(parts[i]) : parts[i]).Count == 0) return false;
				return true;
			});
			return Pick(ends, parts[parts.Length - 1]).FirstOrDefault()?.gameObject;
		}
		static string Plain(string part) { int h = part.LastIndexOf('#'); return h > 0 && int.TryParse(part.Substring(h + 1), out _) ? part.Substring(0, h) : part; }
		// the candidates that a path part names, in order
		static List<Transform> Pick(IEnumerable<Transform> candidates, string part)
		{
			string name = part, label = null; int index = 0;
			int h = part.LastIndexOf('#');
			if (h > 0 && int.TryParse(part.Substring(h + 1), out index)) name = part.Substring(0, h);
			int b = name.IndexOf('[');
			if (b > 0 && name.EndsWith("]")) { label = name.Substring(b + 1, name.Length - b - 2); name = name.Substring(0, b); }
			var l = candidates.Where(t => !t.destroyed && t.name == name && t.gameObject.activeInHierarchy && (label == null || Shows(t, label))).ToList();
			return index <= 0 ? l : index <= l.Count ? new List<Transform> { l[index - 1] } : new List<Transform>();
		}
		static bool Shows(Transform t, string label) => t.AllDescendants(false).Any(d => d.gameObject.components.Any(c =>
			!(c is Transform) && c.GetType().GetProperty("text", typeof(string)) is System.Reflection.PropertyInfo p && p.GetIndexParameters().Length == 0 && (p.GetValue(c) as string)?.Trim() == label));
		static Transform FindActiveChild(Transform t, string[] parts, int i)
		{
			foreach (var c in Pick(t.children.ToArray(), parts[i]))
			{
				var r = i == parts.Length - 1 ? c : FindActiveChild(c, parts, i + 1);
				if (r != null) return r;
			}
			return null;
		}
		/// <summary>A finger tap on the active object at the path (see FindActive): uGUI pointer events, then the messages NGUI's camera
		/// sends, then the mouse messages Unity sends for a touch to an object with an enabled collider. Returns whether the object was there.</summary>
		public static bool Tap(string path)
		{
			var go = FindActive(path);
			if (go == null) return false;
			EventSystems.EventSystem.Tap(go);
			var colliders = go.GetComponents<Collider>();
			bool colliderOn = colliders.Any(c => c.enabled);
			if (colliders.Length == 0 || colliderOn)   // NGUI's camera reaches no object whose colliders are all off
			{
				go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
			if (colliderOn)
			{
				go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
				go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
			}
			return true;
		}

		/// <summary>Types into the input field at the path (uGUI InputField or NGUI UIInput) and ends the edit, or sets a slider there
		/// to a number (its value changed event is raised by the setter). Returns whether there was one.</summary>
		public static bool Type(string path, string text)
		{
			var go = FindActive(path);
			if (go == null) return false;
			foreach (var c in go.GetComponents<Component>())
			{
				var t = c.GetType();
				var prop = t.GetProperty("text") ?? t.GetProperty("value");
				if (prop != null && prop.PropertyType == typeof(float) && prop.CanWrite && float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float number))
				{
					prop.SetValue(c, number);
					return true;
				}
				if (prop == null || prop.PropertyType != typeof(string) || !prop.CanWrite || c is UI.Text) continue;
				prop.SetValue(c, text);
				var endEdit = t.GetProperty("onEndEdit")?.GetValue(c) ?? t.GetField("onEndEdit")?.GetValue(c);
				endEdit?.GetType().GetMethod("Invoke", new[] { typeof(string) })?.Invoke(endEdit, new object[] { text });
				// NGUI: the input's onSubmit delegates (EventDelegate.Execute)
				if (t.GetField("onSubmit")?.GetValue(c) is System.Collections.IList submit && submit.GetType().IsGenericType)
					submit.GetType().GetGenericArguments()[0].GetMethod("Execute", new[] { submit.GetType() })?.Invoke(null, new object[] { submit });
				return true;
			}
			return false;
		}

		/// <summary>"Root/Child/Leaf" path of an object.</summary>
		public static string PathOf(GameObject g)
		{
			var names = new List<string>();
			for (var t = g.transform; t != null; t = t.parent) names.Insert(0, t.name);
			return string.Join("/", names);
		}
	}
}
