// Part of the stand-in for the Unity engine: scenes, SceneManager, and the scenes.txt parser that stands for the scene files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine
{
	internal sealed class SceneData
	{
		static int nextHandle;
		internal readonly int id = ++nextHandle;
		internal string name, path;
		internal int buildIndex = -1;
		internal readonly List<GameObject> roots = new List<GameObject>();
		internal readonly List<GameObject> templates = new List<GameObject>();   // the line's '*' objects: prefabs, in no scene
		internal bool loaded, activated, unloaded;
		internal SceneManagement.Scene Wrap => new SceneManagement.Scene { data = this };
	}

	// Reads scenes.txt. Grammar (one scene per line; line order = build index; first scene = start scene):
	//   line      := '#' comment | sceneName ':' [ root { ';' root } ]     a later line of the same name goes on with that scene
	//              | 'Resources/' path ':' root { ';' root }              not a scene: the prefab Resources.Load(path) gives, its root
	//                                                                      object named as the path's last part
	//   root      := objectPath [ '=' component { ',' component } ]     objectPath: Name or Parent/Child (parents are created)
	//                                                                      '*Name' (and '*Name/Child'): a template, as a prefab the scene's
	//                                                                      components point at: in no scene, never active, Instantiate clones
	//                                                                      it with its values and listeners; fields and '@*Name' bind to it
	//   component := TypeName [ '(' assign { ',' assign } ')' ]           TypeName: simple or full name (Game, UnityEngine, Plugins)
	//              | 'GameObject(active=false)'                            the object starts inactive (as the designer left it)
	//   assign    := member '=' value                                      a field or property, public or not, also inherited
	//   value     := '"' text '"' | text up to ',' or ')'
	//              | '@' Root/Child/Leaf                                   that object of the scene (made if only named here): the GameObject,
	//                                                                      Transform or its component of the member's type (added if lacking)
	//              | '[' value { '|' value } ']'                           array or List<T> with these elements
	//              | N                                                     for an array/List: N slots, each wired as a field would be
	//              | TypeName '.' Method [ '(' arg ')' ]                   for a UnityEvent (or NGUI EventDelegate list) member: a listener
	//                                                                      calling Method on the owner tree's/scene's component of TypeName
	//                                                                      (a persistent call: a clone calls its own tree's component), with
	//                                                                      the designer's static argument arg if given (UnityEvent only)
	// An Animator's designer values: entry=State (played when it is enabled), events=[State:Message|State:Message:Seconds]: the
	// message its clip sends to the Animator's object once the state has played that long (default 1 s, as AnimatorStateInfo.length);
	// a state's several events are listed in the order they come.
	// A Transform's: tag=Name (the object's tag), componentsListed=true (GetComponent of a type the line does not give it answers null).
	// e.g.  Title: Main Camera = Camera; View = TitleView(wait=1.5, mode=Normal, _start=@View/Start, _icons=[@View/A|@View/B]);
	//              View/Start = Button(onClick=TitleView.OnStart); View/A; View/B
	// Wiring binds a still-unset reference field to the object named like the field ("_startButton", "m_StartButton" ->
	// "StartButton", case and '_'/' ' ignored) under the owner, in its tree or in its scene (or a template), before falling back to
	// type rules: a field of one of the game's component types gets the owner's own object's one, else the one object the line
	// declares with that type (the template's own objects, for a template), else a child of its own named after the field.
	internal static class SceneList
	{
		internal static string file;
		static List<KeyValuePair<string, string>> lines;
		static Dictionary<string, string> prefabs;
		// the 'Resources/path' lines: Resources path -> its objects
		internal static Dictionary<string, string> Prefabs { get { if (lines == null) _ = Lines; return prefabs; } }
		internal static List<KeyValuePair<string, string>> Lines
		{
			get
			{
				if (lines != null) return lines;
				lines = new List<KeyValuePair<string, string>>();
				prefabs = new Dictionary<string, string>();
				string f = file ?? Path.Combine(AppContext.BaseDirectory, "scenes.txt");
				if (!File.Exists(f) && !Path.IsPathRooted(f)) f = Path.Combine(AppContext.BaseDirectory, f);
				if (!File.Exists(f)) { Debug.LogError("scenes.txt not found at " + f); return lines; }
				foreach (var raw in File.ReadAllLines(f))
				{
					var l = raw.Trim();
					if (l.Length == 0 || l.StartsWith("#")) continue;
					int c = l.IndexOf(':');
					if (c <= 0) { Debug.LogError("scenes.txt: bad line: " + l); continue; }
					string key = l.Substring(0, c).Trim(), spec = l.Substring(c + 1).Trim();
					int at = lines.FindIndex(x => x.Key == key);
					if (key.StartsWith("Resources/")) prefabs[key.Substring(10)] = prefabs.TryGetValue(key.Substring(10), out var p0) ? p0 + "; " + spec : spec;
					else if (at >= 0) lines[at] = new KeyValuePair<string, string>(key, lines[at].Value + "; " + spec);
					else lines.Add(new KeyValuePair<string, string>(key, spec));
				}
				return lines;
			}
		}
		internal static void Reset(string f) { file = f; lines = null; prefabs = null; }
		internal static int IndexOf(string name)
		{
			var ls = Lines;
			for (int i = 0; i < ls.Count; i++) if (ls[i].Key == name || "Assets/Scenes/" + ls[i].Key + ".unity" == name) return i;
			return -1;
		}

		// splits at sep outside quotes and parentheses
		internal static List<string> Split(string s, char sep)
		{
			var r = new List<string>(); var sb = new StringBuilder(); int depth = 0; bool q = false;
			foreach (char ch in s)
			{
				if (ch == '"') q = !q;
				else if (!q && ch == '(') depth++;
				else if (!q && ch == ')') depth--;
				if (ch == sep && !q && depth == 0) { r.Add(sb.ToString().Trim()); sb.Clear(); }
				else sb.Append(ch);
			}
			if (sb.ToString().Trim().Length > 0) r.Add(sb.ToString().Trim());
			return r;
		}

		// builds the scene's root objects and components (no fill, no messages); designer values are set once every object exists
		internal static void Build(SceneData scene, string spec)
		{
			var assigns = new List<(Component c, string type, string member, string value)>();
			foreach (var root in Split(spec, ';'))
			{
				int eq = root.IndexOf('=');
				string objPath = (eq < 0 ? root : root.Substring(0, eq)).Trim();
				if (objPath.Length == 0) continue;
				GameObject go = null;
				foreach (var part in objPath.Split('/'))
				{
					if (go == null && part.StartsWith("*"))
					{
						go = scene.templates.FirstOrDefault(g => g.name == part.Substring(1));
						if (go == null) scene.templates.Add(go = Wiring.NewWired(part.Substring(1), null, null));
						continue;
					}
					var existing = go == null ? scene.roots.FirstOrDefault(g => g.name == part) : go.transform.Find(part)?.gameObject;
					go = existing ?? Wiring.NewWired(part, scene, go?.transform);
				}
				if (eq < 0) continue;
				foreach (var comp in Split(root.Substring(eq + 1), ','))
				{
					int p = comp.IndexOf('(');
					string typeName = (p < 0 ? comp : comp.Substring(0, p)).Trim();
					// the object's own designer value: GameObject(active=false), an object the designer left inactive
					if (typeName == "GameObject") { go.activeSelfFlag = !System.Text.RegularExpressions.Regex.IsMatch(comp, @"\bactive\s*=\s*false\b"); continue; }
					var type = TypeResolver.Find(typeName);
					if (type == null || !typeof(Component).IsAssignableFrom(type))
					{
						Debug.LogError("The referenced script (" + typeName + ") on this Behaviour (Game Object '" + go.name + "') is missing!");
						continue;
					}
					var c = go.FindComponentRaw(type) ?? Lifecycle.AddComponent(go, type, false);
					if (c != null) c.declared = true;
					if (c == null || p < 0) continue;
					string args = comp.Substring(p + 1);
					int close = args.LastIndexOf(')');
					if (close >= 0) args = args.Substring(0, close);
					foreach (var a in Split(args, ','))
					{
						int e = a.IndexOf('=');
						if (e < 0) continue;
						string v = a.Substring(e + 1).Trim();
						if (v.Length >= 2 && v[0] == '"' && v[v.Length - 1] == '"') v = v.Substring(1, v.Length - 2);
						assigns.Add((c, typeName, a.Substring(0, e).Trim(), v));
					}
				}
			}
			foreach (var (c, type, member, value) in assigns)
			{
				try { SetMember(c, member, value, scene); }
				catch (Exception ex) { Debug.LogError("scenes.txt: " + type + "." + member + " = " + value + ": " + (ex.InnerException ?? ex).Message); }
			}
		}

		// a 'Resources/path' line's prefab: its objects as templates of a scene of their own; the first is the prefab's root
		internal static GameObject BuildPrefab(string spec)
		{
			var data = new SceneData { name = "(prefab)" };
			Build(data, string.Join(";", Split(spec, ';').Select(r => r.StartsWith("*") ? r : "*" + r)));
			foreach (var r in data.templates.ToArray())
				foreach (var t in r.transform.AllDescendants(true).ToList())
					foreach (var c in t.gameObject.components.ToArray()) if (!c.destroyed) Wiring.Fill(c);
			return data.templates.FirstOrDefault();
		}

		internal static void SetMember(Component target, string name, string value, SceneData scene)
		{
			const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(name, F);
				var p = f == null ? t.GetProperty(name, F) : null;
				if (f == null && p == null) continue;
				Type mt = f?.FieldType ?? p.PropertyType;
				if (IsCall(value) && !IsPlain(mt))
				{
					object ev = f != null ? f.GetValue(target) : p.GetValue(target);
					if (ev == null)
					{
						ev = Activator.CreateInstance(mt, true);
						if (f != null) f.SetValue(target, ev); else p.SetValue(target, ev);
					}
					AddCall(ev, value, target, scene);
					return;
				}
				object v = Convert(value, mt, scene);
				if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
				return;
			}
			Debug.LogError("scenes.txt: " + target.GetType().Name + " has no field " + name);
		}
		static bool IsPlain(Type t) => t == typeof(string) || t.IsPrimitive || t.IsEnum || t == typeof(decimal);
		static bool IsCall(string v) => System.Text.RegularExpressions.Regex.IsMatch(v, @"^[A-Za-z_][\w.]*\.[A-Za-z_]\w*(\([^()]*\))?$");

		// "Type.Method": a designer listener on a UnityEvent (AddListener) or an NGUI EventDelegate list, calling Method on the
		// owner tree's / scene's component of Type
		static void AddCall(object ev, string value, Component owner, SceneData scene)
		{
			// "Type.Method(arg)": a persistent call with the designer's static argument
			string arg = null;
			int open = value.IndexOf('(');
			if (open > 0) { arg = value.Substring(open + 1, value.Length - open - 2).Trim().Trim('"'); value = value.Substring(0, open); }
			int dot = value.LastIndexOf('.');
			var type = TypeResolver.Find(value.Substring(0, dot));
			string method = value.Substring(dot + 1);
			if (type == null || !typeof(Component).IsAssignableFrom(type)) throw new ArgumentException("unknown type " + value.Substring(0, dot));
			var target = Wiring.InstanceFor(owner, type, owner.go.prefab ? null : scene);
			if (target == null) throw new ArgumentException("no " + type.Name + " in the scene");
			if (ev is UnityEventBase ub)
			{
				if (arg != null)
				{
					var m1 = Messages.FindMethod(target.GetType(), method, 1) ?? throw new ArgumentException(target.GetType().Name + " has no method " + method + " with one argument");
					ub.AddPersistent(target, method, new[] { Convert(arg, m1.GetParameters()[0].ParameterType, scene) });
					return;
				}
				if (Messages.FindMethod(target.GetType(), method, ub.ArgCount) == null && Messages.FindMethod(target.GetType(), method, 0) == null)
					throw new ArgumentException(target.GetType().Name + " has no method " + method);
				ub.AddPersistent(target, method);
				return;
			}
			var add = ev.GetType().GetMethods().FirstOrDefault(m => m.Name == "AddListener" && m.GetParameters().Length == 1 && typeof(Delegate).IsAssignableFrom(m.GetParameters()[0].ParameterType));
			if (add != null) { add.Invoke(ev, new object[] { Caller(add.GetParameters()[0].ParameterType, target, method) }); return; }
			if (ev is System.Collections.IList list)
			{
				var et = ev.GetType().IsGenericType ? ev.GetType().GetGenericArguments()[0] : null;
				var ctor = et?.GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) });
				if (ctor != null && target is MonoBehaviour mb) { list.Add(ctor.Invoke(new object[] { mb, method })); return; }
			}
			throw new ArgumentException(ev.GetType().Name + " takes no listener");
		}
		static Delegate Caller(Type delegateType, Component target, string method)
		{
			var ps = delegateType.GetMethod("Invoke").GetParameters().Select(x => System.Linq.Expressions.Expression.Parameter(x.ParameterType)).ToArray();
			var m = Messages.FindMethod(target.GetType(), method, ps.Length) ?? Messages.FindMethod(target.GetType(), method, 0);
			if (m == null) throw new ArgumentException(target.GetType().Name + " has no method " + method);
			var mp = m.GetParameters();
			var args = mp.Select((x, i) => (System.Linq.Expressions.Expression)System.Linq.Expressions.Expression.Convert(ps[i], x.ParameterType));
			var call = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(target), m, args);
			return System.Linq.Expressions.Expression.Lambda(delegateType, call, ps).Compile();
		}

		internal static object Convert(string v, Type t, SceneData scene = null)
		{
			var ci = System.Globalization.CultureInfo.InvariantCulture;
			if (t == typeof(string)) return v;
			Type et = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			if (et != null && v.StartsWith("[") && v.EndsWith("]"))
			{
				// [a|b|c]: the elements, each a value of its own (@references too)
				var items = Split(v.Substring(1, v.Length - 2), '|').Select(x => Convert(x, et, scene)).ToList();
				if (t.IsArray) { var arr = Array.CreateInstance(et, items.Count); for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i); return arr; }
				var li = (System.Collections.IList)Activator.CreateInstance(t);
				foreach (var x in items) li.Add(x);
				return li;
			}
			if (et != null && int.TryParse(v, out int n))
			{
				// a designer-sized array or list: n empty slots, which the wiring fills
				if (t.IsArray) return Array.CreateInstance(et, n);
				var l = (System.Collections.IList)Activator.CreateInstance(t);
				for (int i = 0; i < n; i++) l.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
				return l;
			}
			if (v.StartsWith("@")) return Ref(v.Substring(1), t, scene);
			if (t.IsEnum) return Enum.Parse(t, v, true);
			// a value type made from a number (LayerMask): through its conversion from int
			var fromInt = t.GetMethod("op_Implicit", new[] { typeof(int) });
			if (fromInt != null && fromInt.ReturnType == t && int.TryParse(v, out int iv)) return fromInt.Invoke(null, new object[] { iv });
			if (t == typeof(bool)) return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
			// a vector: its numbers apart ("-600 0 0", a collider's centre or size)
			if (t == typeof(Vector3)) { var xyz = v.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, ci)).ToArray(); return new Vector3(xyz[0], xyz[1], xyz[2]); }
			return System.Convert.ChangeType(v, t, ci);
		}

		// @Root/Child/Leaf: that object of the scene (inactive ones too; made, as a designer object, if the line names it only here),
		// as the member's type asks
		static object Ref(string path, Type t, SceneData scene)
		{
			if (scene == null) throw new ArgumentException("@" + path + " outside a scene");
			Transform cur = null;
			foreach (var part in path.Trim('/').Split('/'))
				cur = (cur == null ? (part.StartsWith("*") ? scene.templates.FirstOrDefault(r => r.name == part.Substring(1)) : scene.roots.FirstOrDefault(r => r.name == part))?.transform
					: cur.Find(part)) ?? Wiring.NewWired(part.TrimStart('*'), cur == null && part.StartsWith("*") ? null : scene, cur).transform;
			var g = cur.gameObject;
			if (t == typeof(GameObject) || t == typeof(Object) || t == typeof(object)) return g;
			if (t == typeof(Transform)) return cur;
			if (typeof(Component).IsAssignableFrom(t))
			{
				var c = g.wired && Lifecycle.CanAutoAdd(t) ? g.GetComponent(t) : g.FindComponentRaw(t);
				if (c == null) throw new ArgumentException(path + " has no " + t.Name);
				return c;
			}
			throw new ArgumentException("cannot refer to " + path + " as " + t.Name);
		}
	}

	internal static class TypeResolver
	{
		static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();
		static bool loaded;
		internal static IEnumerable<Assembly> Assemblies()
		{
			if (!loaded)
			{
				loaded = true;
				foreach (var n in new[] { "Game", "Plugins" }) try { Assembly.Load(n); } catch { }
			}
			var all = AppDomain.CurrentDomain.GetAssemblies();
			string Rank(Assembly a) { var n = a.GetName().Name; return n == "Game" ? "0" : n == "Plugins" ? "1" : n == "UnityEngine" ? "2" : "3" + n; }
			return all.Where(a => !a.IsDynamic).OrderBy(Rank);
		}
		internal static Type Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			lock (cache)
			{
				if (cache.TryGetValue(name, out var t)) return t;
				foreach (var a in Assemblies())
				{
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
					t = types.FirstOrDefault(x => x.FullName == name) ?? types.FirstOrDefault(x => x.Name == name && !x.IsNested);
					if (t != null) break;
				}
				return cache[name] = t;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }
	public enum LocalPhysicsMode { None = 0, Physics2D = 1, Physics3D = 2 }
	public enum UnloadSceneOptions { None = 0, UnloadAllEmbeddedSceneObjects = 1 }
	public struct LoadSceneParameters
	{
		public LoadSceneMode loadSceneMode;
		public LocalPhysicsMode localPhysicsMode;
		public LoadSceneParameters(LoadSceneMode mode) { loadSceneMode = mode; localPhysicsMode = LocalPhysicsMode.None; }
	}

	public partial struct Scene : IEquatable<Scene>
	{
		internal SceneData data;
		public int handle => data?.id ?? 0;
		public string name => data?.name;
		public string path => data?.path;
		public int buildIndex => data?.buildIndex ?? -1;
		public bool isLoaded => data != null && data.loaded;
		public bool isDirty => false;
		public int rootCount => data?.roots.Count ?? 0;
		public bool IsValid() => data != null && !data.unloaded;
		public GameObject[] GetRootGameObjects() => data == null ? new GameObject[0] : data.roots.ToArray();
		public void GetRootGameObjects(List<GameObject> rootGameObjects) { rootGameObjects.Clear(); rootGameObjects.AddRange(GetRootGameObjects()); }
		public static bool operator ==(Scene a, Scene b) => a.data == b.data;
		public static bool operator !=(Scene a, Scene b) => a.data != b.data;
		public bool Equals(Scene o) => data == o.data;
		public override bool Equals(object o) => o is Scene s && Equals(s);
		public override int GetHashCode() => handle;
		public override string ToString() => name ?? "(invalid scene)";
	}

	public static partial class SceneManager
	{
		internal static readonly List<SceneData> scenes = new List<SceneData>();   // loaded and loading, in load order
		internal static SceneData ddol, active;
		sealed class Pending { public SceneData data; public LoadSceneMode mode; public AsyncOperation op; public bool unload; }
		static readonly List<Pending> pending = new List<Pending>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		public static int sceneCount => scenes.Count;
		public static int loadedSceneCount => scenes.Count(s => s.loaded);
		public static int sceneCountInBuildSettings => SceneList.Lines.Count;

		internal static SceneData ActiveData()
		{
			if (active != null && !active.unloaded) return active;
			active = scenes.FirstOrDefault(s => s.loaded);
			if (active == null)
			{
				active = new SceneData { name = "Untitled", path = "", loaded = true, activated = true };
				scenes.Add(active);
			}
			return active;
		}
		internal static IEnumerable<SceneData> AllLoaded()
		{
			foreach (var s in scenes.ToArray()) if (s.loaded) yield return s;
			if (ddol != null) yield return ddol;
		}
		internal static void MoveToDontDestroy(GameObject root)
		{
			if (ddol == null) ddol = new SceneData { name = "DontDestroyOnLoad", path = "", loaded = true, activated = true };
			if (root.rootScene == ddol || root.rootScene == null) return;
			root.rootScene.roots.Remove(root);
			root.rootScene = ddol;
			ddol.roots.Add(root);
		}

		public static Scene GetActiveScene() => ActiveData().Wrap;
		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.IsValid() || !scene.isLoaded) { Debug.LogError("SceneManager.SetActiveScene failed; scene '" + scene.name + "' is not loaded and therefore cannot be set active"); return false; }
			SetActive(scene.data);
			return true;
		}
		static void SetActive(SceneData s)
		{
			var old = active;
			if (old == s) return;
			active = s;
			Raise(() => activeSceneChanged?.Invoke(old == null ? default : old.Wrap, s.Wrap));
		}
		public static Scene GetSceneAt(int index) => scenes[index].Wrap;
		public static Scene GetSceneByName(string name) => scenes.FirstOrDefault(s => s.name == name || s.path == name)?.Wrap ?? default;
		public static Scene GetSceneByPath(string scenePath) => GetSceneByName(scenePath);
		public static Scene GetSceneByBuildIndex(int buildIndex) => scenes.FirstOrDefault(s => s.buildIndex == buildIndex)?.Wrap ?? default;
		public static Scene CreateScene(string sceneName)
		{
			var s = new SceneData { name = sceneName, path = "", loaded = true, activated = true };
			scenes.Add(s);
			return s.Wrap;
		}
		public static void MoveGameObjectToScene(GameObject go, Scene scene)
		{
			if (go == null || !scene.IsValid() || go.transform.parent != null) return;
			go.rootScene?.roots.Remove(go);
			go.rootScene = scene.data; scene.data.roots.Add(go);
			Lifecycle.RefreshActivation(go);
		}
		public static void MergeScenes(Scene source, Scene destination) { foreach (var g in source.GetRootGameObjects()) MoveGameObjectToScene(g, destination); UnloadNow(source.data); }

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Request(SceneList.IndexOf(sceneName), sceneName, mode, false);
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Request(sceneBuildIndex, "#" + sceneBuildIndex, mode, false);
		public static Scene LoadScene(string sceneName, LoadSceneParameters parameters) => Request(SceneList.IndexOf(sceneName), sceneName, parameters.loadSceneMode, false)?.data.Wrap ?? default;
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Request(SceneList.IndexOf(sceneName), sceneName, mode, true)?.op;
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => Request(sceneBuildIndex, "#" + sceneBuildIndex, mode, true)?.op;
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneParameters parameters) => LoadSceneAsync(sceneName, parameters.loadSceneMode);

		static Pending Request(int index, string asked, LoadSceneMode mode, bool async)
		{
			var lines = SceneList.Lines;
			if (index < 0 || index >= lines.Count)
			{
				Debug.LogError("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
				return null;
			}
			var name = lines[index].Key;
			var data = new SceneData { name = name, path = "Assets/Scenes/" + name + ".unity", buildIndex = index };
			scenes.Add(data);
			var p = new Pending { data = data, mode = mode, op = new AsyncOperation() };
			if (!async) p.op.allowSceneActivation = true;
			pending.Add(p);
			return p;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
		public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));
		public static AsyncOperation UnloadSceneAsync(Scene scene) => UnloadSceneAsync(scene, UnloadSceneOptions.None);
		public static AsyncOperation UnloadSceneAsync(Scene scene, UnloadSceneOptions options)
		{
			if (!scene.IsValid() || scenes.Count(s => s.loaded && !s.unloaded) <= 1 && scene.isLoaded)
			{
				if (scene.IsValid()) Debug.LogWarning("Unloading the last loaded scene " + scene.path + "(" + scene.name + "), is not supported. Please use SceneManager.LoadScene()/EditorSceneManager.OpenScene() to switch to another scene.");
				else Debug.LogError("Scene to unload is invalid");
				return null;
			}
			// a scene still loading, or already being unloaded, cannot start unloading now
			if (!scene.isLoaded || pending.Any(x => x.unload && x.data == scene.data)) return null;
			var p = new Pending { data = scene.data, unload = true, op = new AsyncOperation() };
			pending.Add(p);
			return p.op;
		}
		[Obsolete] public static bool UnloadScene(string sceneName) { var s = GetSceneByName(sceneName); if (!s.IsValid()) return false; UnloadNow(s.data); return true; }
		[Obsolete] public static bool UnloadScene(Scene scene) { if (!scene.IsValid()) return false; UnloadNow(scene.data); return true; }

		// called once per frame by the loop (and by Boot): carries out the loads/unloads asked for since
		internal static void ProcessPending()
		{
			while (pending.Count > 0)
			{
				var p = pending[0];
				if (p.unload) { pending.RemoveAt(0); UnloadNow(p.data); p.op.SetDone(); continue; }
				if (p.data.unloaded) { pending.RemoveAt(0); continue; }
				if (!p.op.allowSceneActivation) { p.op.SetProgress(0.9f); return; }
				pending.RemoveAt(0);
				try { LoadNow(p.data, p.mode); }
				catch (Exception e) { Messages.Report(e); }
				p.op.SetDone();
			}
		}

		internal static void LoadNow(SceneData data, LoadSceneMode mode)
		{
			if (!scenes.Contains(data)) scenes.Add(data);
			if (mode == LoadSceneMode.Single)
				foreach (var s in scenes.ToArray().Reverse()) if (s != data && s.loaded) UnloadNow(s);
			foreach (var s in scenes.ToArray()) if (s != data && !s.loaded && !pending.Any(p => p.data == s)) scenes.Remove(s);
			Lifecycle.buildingScene = data;
			try
			{
				SceneList.Build(data, SceneList.Lines[data.buildIndex].Value);
				foreach (var r in data.roots.Concat(data.templates).ToArray())
					foreach (var t in r.transform.AllDescendants(true).ToList())
						foreach (var c in t.gameObject.components.ToArray()) if (!c.destroyed) Wiring.Fill(c);
			}
			finally { Lifecycle.buildingScene = null; }
			data.loaded = true;
			data.activated = true;
			if (mode == LoadSceneMode.Single)
			{
				Time.sinceLevelLoadBase = Time.t;
				var old = active; active = data;
				foreach (var r in data.roots.ToArray()) Lifecycle.RefreshActivation(r);
				if (old != data) Raise(() => activeSceneChanged?.Invoke(old == null || old.unloaded ? default : old.Wrap, data.Wrap));
			}
			else foreach (var r in data.roots.ToArray()) Lifecycle.RefreshActivation(r);
			Raise(() => sceneLoaded?.Invoke(data.Wrap, mode));
		}

		internal static void UnloadNow(SceneData s)
		{
			if (s == null || s.unloaded) return;
			foreach (var r in s.roots.ToArray()) if (!r.destroyed) Lifecycle.DestroyNow(r);
			s.roots.Clear();
			s.loaded = false; s.unloaded = true;
			scenes.Remove(s);
			if (active == s)
			{
				active = null;
				var next = scenes.FirstOrDefault(x => x.loaded);
				if (next != null) SetActive(next);
			}
			Raise(() => sceneUnloaded?.Invoke(s.Wrap));
		}

		static void Raise(Action a) { try { a(); } catch (Exception e) { Messages.Report(e); } }

		internal static void ResetAll()
		{
			foreach (var s in scenes.ToArray().Reverse()) foreach (var r in s.roots.ToArray()) if (!r.destroyed) Lifecycle.DestroyNow(r);
			if (ddol != null) foreach (var r in ddol.roots.ToArray()) if (!r.destroyed) Lifecycle.DestroyNow(r);
			scenes.Clear(); pending.Clear(); ddol = null; active = null;
			sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
		}
	}
}
