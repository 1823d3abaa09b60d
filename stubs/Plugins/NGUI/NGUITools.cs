// Stand-in for the NGUI asset: EventDelegate, NGUITools, NGUIMath, RealTime and Localization.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>A callback, or a method named on a target behaviour (called by reflection, as a scene's wiring does).</summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Component mOwner;
	[SerializeField] string mTypeName;
	Callback mCachedCallback;
	public bool oneShot;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCachedCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	/// <summary>What a scene line names: "Method" or "Type.Method", found when first run on owner's object or above it
	/// (a behaviour of that type, or having that method), else on any object of that type.</summary>
	public static EventDelegate Named(Component owner, string call)
	{
		if (string.IsNullOrEmpty(call)) return null;
		int dot = call.LastIndexOf('.');
		return new EventDelegate { mOwner = owner, mTypeName = dot > 0 ? call.Substring(0, dot) : null, mMethodName = call.Substring(dot + 1) };
	}

	static bool HasMethod(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == name && m.GetParameters().Length == 0) return true;
		return false;
	}

	void Resolve()
	{
		if (mTarget != null || mOwner == null) return;
		bool Fits(MonoBehaviour mb) => mTypeName != null ? mb.GetType().Name == mTypeName || mb.GetType().FullName == mTypeName : HasMethod(mb.GetType(), mMethodName);
		for (Transform t = mOwner.transform; t != null && mTarget == null; t = t.parent)
			foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>()) if (Fits(mb)) { mTarget = mb; break; }
		if (mTarget == null && mTypeName != null)
			foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) if (Fits(mb)) { mTarget = mb; break; }
	}

	public MonoBehaviour target => mTarget;
	public string methodName => mMethodName;
	public bool isValid => mCachedCallback != null || ((mTarget != null || mOwner != null) && !string.IsNullOrEmpty(mMethodName));

	public bool Execute()
	{
		if (mCachedCallback != null) { mCachedCallback(); return true; }
		Resolve();
		if (mTarget == null && mOwner != null) Debug.LogError("EventDelegate: no behaviour found for " + mTypeName + "." + mMethodName + " (from " + mOwner.name + ")");
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(flags | BindingFlags.DeclaredOnly))
			{
				if (m.Name != mMethodName || m.GetParameters().Length != 0) continue;
				try { m.Invoke(mTarget, null); }
				catch (TargetInvocationException e) when (e.InnerException != null) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				return true;
			}
		}
		Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
		return false;
	}

	public override bool Equals(object obj)
	{
		if (obj is Callback cb) return mCachedCallback != null && mCachedCallback.Equals(cb);
		if (obj is EventDelegate d)
			return d.mCachedCallback != null ? d.mCachedCallback.Equals(mCachedCallback)
				: mCachedCallback == null && d.mTarget == mTarget && d.mMethodName == mMethodName && d.mOwner == mOwner && d.mTypeName == mTypeName;
		return false;
	}
	public override int GetHashCode() => mCachedCallback != null ? mCachedCallback.GetHashCode() : (mMethodName ?? "").GetHashCode();

	/// <summary>Runs the delegates the list holds now, in turn; a one-shot one leaves the list as it runs. One removed by an
	/// earlier callback is skipped; one added by a callback waits for the next time.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del == null) continue;
			int at = list.FindIndex(d => ReferenceEquals(d, del));
			if (at < 0) continue;
			if (del.oneShot) list.RemoveAt(at);
			del.Execute();
		}
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
		EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) { if (ev != null) Add(list, ev, ev.oneShot); }

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list) if (d != null && d.Equals(ev)) return;
		ev.oneShot = oneShot;
		list.Add(ev);
	}
}

public static class NGUITools
{
	/// <summary>Instantiates prefab under parent, with the parent's layer and a local identity placement.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab);
		if (go == null) return null;
		if (parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.TryGetComponent(out T comp)) return comp;
		return null;
	}

	/// <summary>The camera on the layer (NGUI's UI camera sits on its layer), else the main camera, else any.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		Camera[] cams = UnityEngine.Object.FindObjectsOfType<Camera>();
		foreach (Camera c in cams) if (c.gameObject.layer == layer) return c;
		if (Camera.main != null) return Camera.main;
		return cams.Length > 0 ? cams[0] : null;
	}
}

public static class NGUIMath
{
	public static float Lerp(float from, float to, float factor) => from * (1f - factor) + to * factor;

	/// <summary>val wrapped into 0..max-1 (0 when max is not positive).</summary>
	public static int RepeatIndex(int val, int max)
	{
		if (max < 1) return 0;
		int r = val % max;
		return r < 0 ? r + max : r;
	}
}

/// <summary>Time that ignores the time scale.</summary>
public static class RealTime
{
	public static float time => Time.unscaledTime;
	public static float deltaTime => Time.unscaledDeltaTime;
}

/// <summary>As NGUI reads it: the Resources text asset "Localization", a CSV whose first row is KEY and the
/// language names; a language the file lacks reads its first. Get answers the key itself where it has no text.</summary>
public static class Localization
{
	static List<string[]> rows;
	public static string language { get; set; } = "English";

	public static string Get(string key) => Get(key, false);
	public static string Get(string key, bool warnIfMissing)
	{
		if (rows == null)
		{
			rows = new List<string[]>();
			TextAsset asset = Resources.Load<TextAsset>("Localization");
			if (asset != null) foreach (string line in asset.text.Split('\n')) if (line.Trim().Length > 0) rows.Add(SplitCsv(line.TrimEnd('\r')));
		}
		if (rows.Count == 0 || key == null) return key;
		int column = Math.Max(1, Array.IndexOf(rows[0], language));
		foreach (string[] row in rows)
			if (row[0] == key && row != rows[0]) return column < row.Length ? row[column] : key;
		if (warnIfMissing) Debug.LogWarning("Localization key not found: '" + key + "'");
		return key;
	}

	static string[] SplitCsv(string line)
	{
		var cells = new List<string>();
		var cell = new System.Text.StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
			else if (c == '"') quoted = !quoted;
			else if (c == ',' && !quoted) { cells.Add(cell.ToString()); cell.Clear(); }
			else cell.Append(c);
		}
		cells.Add(cell.ToString());
		return cells.ToArray();
	}
}
