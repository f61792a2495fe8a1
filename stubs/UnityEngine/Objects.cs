// Stand-in for the Unity engine's object model: Object with the engine's null for destroyed
// objects, GameObject, Component, Behaviour, MonoBehaviour, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		/// <summary>A component's name is its object's.</summary>
		public string name {
			get { return this is Component c ? c.gameObject.name : objectName; }
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Engine.Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object obj) {
			GameObject g = obj is GameObject go ? go : ((Component)obj).gameObject;
			// Keeps the object's root here; Unity only logs a warning and keeps nothing when the
			// object is not a root.
			g.transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject g in Engine.World())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}
	}

	public class ScriptableObject : Object {
		/// <summary>
		/// Only the constructor runs in this stub; Unity's CreateInstance also calls Awake and
		/// OnEnable on the new object.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		/// <summary>In the loaded world (scene or instantiated); false for prefabs and other assets.</summary>
		internal bool inWorld;
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }


		public GameObject(string name, params Type[] types) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (Engine.outsideWorld == 0) {
				inWorld = true;
				Engine.objects.Add(this);
			}
			foreach (Type t in types) AddComponent(t);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			if (Engine.NeedsRectTransform(type) && !(transform is RectTransform)) transform.BecomeRect();
			if (type == typeof(RectTransform)) return transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Refresh(this);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) return default(T);
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>Active objects only, by name.</summary>
		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.World())
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// Any tag string works in this stub, giving an empty array when nothing matches; Unity
			// throws for a tag that is not defined in the project.
			return Engine.World().FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		internal bool awoken, started, live;

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour {

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			Engine.Advance(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		/// <summary>Calls the named method; an IEnumerator result runs as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName, object value) {
			object result = Engine.Send(this, methodName, value);
			return result is IEnumerator routine ? StartCoroutine(routine) : null;
		}

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, time = Time.time + time });
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float time;
		internal bool endOfFrame, done;
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SpaceAttribute : Attribute {
		public SpaceAttribute(float height) { }
	}

	/// <summary>
	/// World position is the parent's position plus the local one; rotation composes with the
	/// parent's. Scale does not compose.
	/// </summary>
	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position {
			// The parent's rotation does not turn the local offset in this stub, while Unity
			// applies the parent's rotation as well to find the world position.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) {
				position = worldPosition;
				rotation = worldRotation;
			}
			Engine.Refresh(gameObject);
		}

		/// <summary>Swaps this transform for a RectTransform in place, as UI components need.</summary>
		internal void BecomeRect() {
			RectTransform rect = new RectTransform {
				localPosition = localPosition, localRotation = localRotation, localScale = localScale,
				parentTransform = parentTransform, children = children
			};
			rect.gameObject = gameObject;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = rect;
			foreach (Transform child in children) child.parentTransform = rect;
			gameObject.components[gameObject.components.IndexOf(this)] = rect;
			gameObject.transform = rect;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition {
			// Taken as the local position in this stub; in Unity it is the pivot's offset from the
			// anchors' reference point, not the local position.
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Rect rect {
			get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
		}
	}
}
