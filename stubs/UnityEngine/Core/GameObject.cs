// Part of the stand-in for the Unity engine: GameObject (components, activation, tag, layer, Find, messages).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a game object's component list, activation flag, tag and layer, and passes creation,
	/// activation, component adding and scene searches to Lifecycle and message sending to
	/// Messages.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool wired;          // stands for a designer-wired object: GetComponent<T>() adds T when absent
		internal SceneData rootScene; // set on root objects only (null: template / not in any scene)
		internal bool isTemplate;     // a Resources prefab: never active
		internal bool autoMade;       // made by the wiring for a field (not named in scenes.txt): never bound by name
		internal bool prefab;         // part of a Resources prefab or a clone of one: missing references resolve inside its own tree
		internal bool activeState;    // last activation state the messages were sent for
		string tagName = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			objName = name ?? "";
			var t = new Transform();
			AttachRaw(t);
			rootScene = Lifecycle.CreationScene();
			Lifecycle.OnRootAdded(this);
			if (components != null) foreach (var c in components) AddComponent(c);
		}
		// Builds an object that is in no scene yet (clones, templates); AttachRaw a Transform/RectTransform later.
		internal GameObject(string name, bool noScene) { objName = name ?? ""; }

		internal void AttachRaw(Component c)
		{
			c.go = this; c.objName = null; components.Add(c);
			if (c is Transform t) transformRef = t;
		}
		Transform transformRef;
		public Transform transform => transformRef;
		public GameObject gameObject => this;

		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => Lifecycle.IsActiveInHierarchy(this);
		[Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value)
		{
			if (destroyed || activeSelfFlag == value) return;
			activeSelfFlag = value;
			Lifecycle.RefreshActivation(this);
		}
		[Obsolete] public void SetActiveRecursively(bool state) { foreach (var t in transform.AllDescendants(true)) t.gameObject.SetActive(state); }
		public bool isStatic { get; set; }
		/// <summary>
		/// Any int is kept here, while Unity rejects a layer outside 0 to 31 with an error.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted here and null becomes Untagged, while Unity throws when the tag
		/// is not defined in its tag list.
		/// </summary>
		public string tag { get => tagName; set => tagName = value ?? "Untagged"; }
		public bool CompareTag(string t) => tagName == t;
		public Scene scene { get { var r = transform.root.gameObject.rootScene; return r == null ? default : r.Wrap; } }

		// ---- components ----
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType) => Lifecycle.AddComponent(this, componentType);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			if (type == null || destroyed) return null;
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			if (wired && Lifecycle.CanAutoAdd(type)) return AddComponent(type);
			return null;
		}
		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		internal Component FindComponentRaw(Type type) { foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c; return null; }
		public bool TryGetComponent<T>(out T component) { component = (T)(object)FindComponentRaw(typeof(T)); return component != null; }
		public bool TryGetComponent(Type type, out Component component) { component = FindComponentRaw(type); return component != null; }
		public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
		public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (var t in transform.AllDescendants(includeInactive)) { var c = t.gameObject.FindComponentRaw(type); if (c != null) return c; }
			return null;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		public void GetComponentsInChildren<T>(List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(false)); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
			transform.AllDescendants(includeInactive).SelectMany(t => t.gameObject.GetComponents(type)).ToArray();
		public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
		public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
		public Component GetComponentInParent(Type type) => GetComponentInParent(type, false);
		public Component GetComponentInParent(Type type, bool includeInactive)
		{
			for (var t = transform; t != null; t = t.parent)
			{
				if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
				var c = t.gameObject.FindComponentRaw(type); if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
		public T[] GetComponentsInParent<T>(bool includeInactive) => GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray();
		public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
		{
			var l = new List<Component>();
			for (var t = transform; t != null; t = t.parent) if (includeInactive || t.gameObject.activeInHierarchy) l.AddRange(t.gameObject.GetComponents(type));
			return l.ToArray();
		}

		// ---- messages ----
		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.SendToObject(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (var t = transform; t != null; t = t.parent) any |= Messages.SendToObject(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool any = false;
			foreach (var t in transform.AllDescendants(false)) any |= Messages.SendToObject(t.gameObject, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		// ---- find ----
		public static GameObject Find(string name) => Lifecycle.FindActive(name);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Lifecycle.AllLoadedObjects(false).FirstOrDefault(g => g.CompareTag(tag));
		public static GameObject[] FindGameObjectsWithTag(string tag) => Lifecycle.AllLoadedObjects(false).Where(g => g.CompareTag(tag)).ToArray();
		/// <summary>
		/// Only a cube gets a collider here, and no primitive gets a mesh or renderer, while Unity
		/// adds a mesh filter, a mesh renderer and a collider that fits each shape.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type) { var g = new GameObject(type.ToString()); if (type == PrimitiveType.Cube) g.AddComponent<BoxCollider>(); return g; }
	}
}
