// Stand-in for the Unity engine's player loop: messages by reflection, coroutines, Invoke,
// deferred Destroy, scene loading and resources. Host is the part the host program and the
// tests call: it registers scenes and assets and runs simulated frames of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		/// <summary>The loaded scene's name.</summary>
		public static string scene { get; internal set; }

		/// <summary>Registers a scene; its build index is the order of registration.</summary>
		public static void AddScene(string name, Action build) {
			Engine.scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>Builds an asset outside the world (a prefab: nothing runs on it until it is instantiated); with a path, Resources.Load finds it.</summary>
		public static T Asset<T>(Func<T> make, string path = null) where T : Object {
			Engine.outsideWorld++;
			try {
				T asset = make();
				if (path != null) Engine.resources.Add(new KeyValuePair<string, Object>(path, asset));
				return asset;
			} finally {
				Engine.outsideWorld--;
			}
		}

		/// <summary>Clears the world and the clock, then loads scene 0 (or the named one), as a fresh start of the app.</summary>
		public static void Boot(string sceneName = null) {
			foreach (GameObject g in Engine.World()) Engine.DestroyNow(g);
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.invokes.Clear();
			Engine.destroyQueue.Clear();
			Engine.pendingScene = -1;
			Time.frameCount = 0;
			Engine.Load(sceneName == null ? 0 : Engine.scenes.FindIndex(s => s.Key == sceneName));
		}

		/// <summary>Runs frames for so many simulated seconds (at least one frame).</summary>
		public static void Run(float seconds) {
			int frames = Math.Max(1, (int)Math.Round(seconds * 60));
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		public static void Pause(bool paused) {
			foreach (Component c in Engine.LiveBehaviours()) Engine.Send(c, "OnApplicationPause", paused);
		}
	}

	static class Engine {
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static List<KeyValuePair<string, Object>> resources = new List<KeyValuePair<string, Object>>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static int outsideWorld;
		static bool building;
		internal static int pendingScene = -1;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Invocation {
			internal MonoBehaviour owner;
			internal string method;
			internal float time;
		}

		internal static List<GameObject> World() { return new List<GameObject>(objects); }

		internal static bool NeedsRectTransform(Type type) {
			return type.Namespace == "UnityEngine.UI" || typeof(EventSystems.UIBehaviour).IsAssignableFrom(type)
				|| type == typeof(Canvas) || type == typeof(CanvasGroup) || type == typeof(RectTransform);
		}

		/// <summary>Calls Awake, OnEnable and OnDisable as the objects' activity changed.</summary>
		internal static void Refresh(GameObject root) {
			if (!root.inWorld || building || root.destroyed) return;
			bool activeHere = root.activeInHierarchy;
			foreach (Component c in root.components.ToArray()) {
				if (c.destroyed) continue;
				if (activeHere && !c.awoken) {
					c.awoken = true;
					Send(c, "Awake");
				}
				bool live = activeHere && (!(c is Behaviour b) || b.enabled);
				if (live != c.live) {
					c.live = live;
					Send(c, live ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in root.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static IEnumerable<Component> LiveBehaviours() {
			foreach (GameObject g in World())
				foreach (Component c in g.components.ToArray())
					if (c.live && !c.destroyed && c is MonoBehaviour) yield return c;
		}

		static MethodInfo Find(Type type, string name) {
			var key = (type, name);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}

		/// <summary>Calls the named method whatever its access, without the argument where it takes none.</summary>
		internal static object Send(Component target, string name, object argument = null) {
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return null;
			try {
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		static bool Alive(Component c) { return !c.destroyed && c.live; }

		/// <summary>Runs a coroutine to its next yield and notes when it resumes.</summary>
		internal static void Advance(Coroutine c) {
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				more = false;
			}
			if (!more) {
				c.done = true;
				return;
			}
			object y = c.routine.Current;
			c.endOfFrame = y is WaitForEndOfFrame;
			c.frame = Time.frameCount + 1;
			c.time = y is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		internal static void Frame() {
			Time.frameCount++;
			RunStarts();
			// Sent once per frame in this stub; Unity runs FixedUpdate on its own fixed timestep,
			// which can mean zero or several calls in one frame.
			foreach (Component c in LiveBehaviours()) if (Alive(c)) Send(c, "FixedUpdate");
			Rigidbody.Simulate();
			foreach (Component c in LiveBehaviours()) if (Alive(c) && c.started) Send(c, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && !c.endOfFrame && Time.frameCount >= c.frame && Time.time >= c.time && Alive(c.owner)) Advance(c);
			foreach (Invocation i in invokes.ToArray())
				if (Time.time >= i.time) {
					invokes.Remove(i);
					if (!i.owner.destroyed) Send(i.owner, i.method);
				}
			// No LateUpdate is ever sent in this stub, while Unity calls it on every live
			// behaviour each frame after Update.
			EndOfFrame();
		}

		static void RunStarts() {
			bool any = true;
			while (any) {
				any = false;
				foreach (Component c in LiveBehaviours())
					if (!c.started && Alive(c)) {
						c.started = any = true;
						if (Send(c, "Start") is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
					}
			}
		}

		static void EndOfFrame() {
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.endOfFrame && Alive(c.owner)) Advance(c);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			DestroyQueued();
			if (pendingScene >= 0) {
				int index = pendingScene;
				pendingScene = -1;
				Load(index);
				DestroyQueued();
			}
		}

		static void DestroyQueued() {
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o) {
			if (o == null) return;
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToArray()) DestroyNow(c);
				g.destroyed = true;
				if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
				objects.Remove(g);
			} else if (o is Component c) {
				if (c.live) Send(c, "OnDisable");
				c.live = false;
				if (c.awoken) Send(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else {
				o.destroyed = true;
			}
		}

		internal static void RequestLoad(string name) {
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) Debug.LogError("Scene '" + name + "' is not registered");
			else pendingScene = index;
		}

		/// <summary>
		/// No range check here, so an index outside the registered scenes makes the load at the end
		/// of the frame throw, where Unity logs an error and loads nothing.
		/// </summary>
		internal static void RequestLoad(int index) { pendingScene = index; }

		/// <summary>Replaces the scene: unkept objects go, the new one is built and woken, then OnLevelWasLoaded.</summary>
		internal static void Load(int index) {
			foreach (GameObject g in World())
				if (g.transform.parent == null && !g.kept) DestroyNow(g);
			int first = objects.Count;
			building = true;
			try {
				scenes[index].Value();
			} finally {
				building = false;
			}
			Host.scene = scenes[index].Key;
			foreach (GameObject g in objects.GetRange(first, objects.Count - first))
				if (g.transform.parent == null) Refresh(g);
			foreach (Component c in LiveBehaviours()) Send(c, "OnLevelWasLoaded", index);
		}

		/// <summary>A deep copy of the hierarchy whose references into it point at the copies.</summary>
		internal static Object Instantiate(Object original) {
			GameObject source = original is GameObject go ? go : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component c) Remap(c, map);
			Refresh(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			copy.components.Clear();
			map[source] = copy;
			foreach (Component c in source.components) {
				// Every field is copied, private ones included; Unity's Instantiate copies only
				// serialized fields, so the others start at their defaults in the copy.
				Component cc = (Component)c.ShallowCopy();
				cc.gameObject = copy;
				cc.awoken = cc.started = cc.live = false;
				copy.components.Add(cc);
				map[c] = cc;
				if (cc is Transform t) {
					copy.transform = t;
					t.children = new List<Transform>();
					t.parentTransform = parent;
					if (parent != null) parent.children.Add(t);
				}
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.Name == "parentTransform" || f.Name == "children") continue;
					object value = f.GetValue(c);
					if (value != null && !(value is string)) f.SetValue(c, Copy(value, map));
				}
		}

		static object Copy(object value, Dictionary<Object, Object> map) {
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a) {
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Copy(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is Delegate d && d.Target is Object target && map.TryGetValue(target, out Object newTarget))
				return Delegate.CreateDelegate(d.GetType(), newTarget, d.Method);
			if (value is Events.UnityEventBase e) return e.CopyFor(v => Copy(v, map));
			return value;
		}

		internal static Object Resource(string path, Type type) {
			foreach (KeyValuePair<string, Object> r in resources)
				if (r.Key == path && type.IsInstanceOfType(r.Value)) return r.Value;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Only .txt files become TextAssets in this stub; Unity also loads other text
			// extensions, such as .json or .bytes, as TextAssets.
			if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			return null;
		}

		internal static Object[] Resources(string folder, Type type) {
			return resources.FindAll(r => r.Key.StartsWith(folder + "/") && type.IsInstanceOfType(r.Value)).ConvertAll(r => r.Value).ToArray();
		}
	}

	public static class Resources {
		public static Object Load(string path) { return Engine.Resource(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return Engine.Resource(path, systemTypeInstance); }
		public static Object[] LoadAll(string path) { return Engine.Resources(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type systemTypeInstance) { return Engine.Resources(path, systemTypeInstance); }
	}
}
