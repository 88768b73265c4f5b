// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour,
// MonoBehaviour with the lifecycle the scripts rely on. The Host class drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";
		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			World.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Unity accepts only a root object here and warns otherwise; this stub marks the root
			// of whatever object or component it is given, so that root's whole hierarchy survives
			// a load.
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)World.Clone(original, null, null, null); }
		public static Object Instantiate(Object original) { return World.Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return World.Clone(original, null, null, parent); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return World.Clone(original, position, rotation, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return World.Clone(original, position, rotation, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)World.Clone(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)World.Clone(original, position, rotation, parent); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			if (type == typeof(GameObject)) return World.Live().Where(g => g.activeInHierarchy).ToArray();
			return World.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad, isAsset, held;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			held = World.building;
			World.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && active && !held && !IsAsset && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool IsAsset { get { return transform.root.gameObject.isAsset; } }
		internal void SetActiveQuiet(bool value) { active = value; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			List<Behaviour> before = World.Running(this);
			active = value;
			World.SwitchCallbacks(this, before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			// A UI object's transform is its RectTransform.
			if (c is RectTransform r) {
				transform.HandOver(r);
				transform.destroyed = true;
				components[0] = transform = r;
				return r;
			}
			components.Add(c);
			if (activeInHierarchy) World.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return transform.GetComponent<T>(); }
		public Component GetComponent(Type type) { return transform.GetComponent(type); }
		public T[] GetComponents<T>() { return transform.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }
		public bool CompareTag(string t) { return tag == t; }
		public void SendMessage(string method, object value = null) { transform.SendMessage(method, value); }
		public void SendMessageUpwards(string method, object value = null) { transform.SendMessageUpwards(method, value); }

		public static GameObject Find(string name)
		{
			return World.Live().FirstOrDefault(g => g.activeInHierarchy && (g.name == name || g.transform.PathEndsWith(name)));
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		/// <summary>
		/// Unity throws a UnityException for a tag not defined in its tag settings; here any string
		/// is accepted and an unknown tag simply finds nothing.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return World.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return gameObject.components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return gameObject.components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.GetComponents<T>()).ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}
		public bool CompareTag(string t) { return gameObject.tag == t; }

		/// <summary>
		/// Unity's SendMessage logs an error when no script has the method, unless told not to
		/// require a receiver; this stub skips silently and has no options argument.
		/// </summary>
		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in gameObject.components.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed) World.Call(mb, method, value);
		}
		public void SendMessageUpwards(string method, object value = null)
		{
			for (Transform t = transform; t != null; t = t.parent) t.SendMessage(method, value);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				List<Behaviour> before = World.Running(gameObject);
				isEnabled = value;
				World.SwitchCallbacks(gameObject, before);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// Unity refuses to start a coroutine on an inactive object and logs an error; this stub
		/// starts it and runs it to its first yield anyway, though Host.Frame steps it later only
		/// while the object is active in the hierarchy.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			coroutines.Add(co);
			co.Step();
			return co;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => c.Matches(routine)); }
		public void StopCoroutine(Coroutine routine) { coroutines.Remove(routine); }
		public void StopAllCoroutines() { coroutines.Clear(); }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float resumeAt;
		Coroutine waitingFor;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
		internal bool Matches(IEnumerator routine) { return stack.Contains(routine); }

		// Runs the routine up to its next yield, unless it still waits.
		internal void Step()
		{
			if (done || Time.time < resumeAt || (waitingFor != null && !waitingFor.done)) return;
			waitingFor = null;
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; stack.Clear(); }
				if (!more) { if (stack.Count > 0) stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				else if (y is Coroutine c) waitingFor = c;
				else if (y is IEnumerator nested) { stack.Push(nested); continue; }
				return;
			}
			done = true;
			owner.coroutines.Remove(this);
		}
	}

	// The scene's objects and the engine's bookkeeping.
	internal static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.IsAsset).ToArray(); }

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
				.Where(b => !b.destroyed && b.isActiveAndEnabled).ToArray();
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methods[key] = m;
			return m;
		}

		// Calls a script's method by name as the engine does: a missing one is skipped, an exception is logged.
		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			try {
				object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator e) b.StartCoroutine(e);
			} catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static List<Behaviour> Running(GameObject go)
		{
			return go.transform.SelfAndDescendants().SelectMany(t => t.gameObject.components).OfType<Behaviour>()
				.Where(b => b.isActiveAndEnabled).ToList();
		}

		// Awake on objects that became active, then OnEnable / OnDisable for what changed.
		internal static void SwitchCallbacks(GameObject go, List<Behaviour> before)
		{
			foreach (Transform t in go.transform.SelfAndDescendants().ToArray())
				foreach (Component c in t.gameObject.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					bool now = mb.isActiveAndEnabled, was = before.Contains(mb);
					if (!mb.awoken && t.gameObject.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake"); }
					if (now && !was) Call(mb, "OnEnable");
					if (!now && was) Call(mb, "OnDisable");
					if (!t.gameObject.activeInHierarchy) mb.coroutines.Clear();
				}
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.SelfAndDescendants().Reverse().ToArray()) {
					foreach (Component c in child.gameObject.components.ToArray()) DestroyNow(c);
					child.gameObject.destroyed = true;
				}
				go.transform.SetParent(null);
				return;
			}
			Component comp = (Component)obj;
			if (comp is MonoBehaviour mb) {
				if (mb.isActiveAndEnabled) Call(mb, "OnDisable");
				if (mb.awoken) Call(mb, "OnDestroy");
				mb.coroutines.Clear();
			}
			comp.destroyed = true;
			// Unity refuses to destroy a Transform and logs an error; here destroying one destroys
			// its whole object.
			if (comp is Transform) DestroyNow(comp.gameObject);
		}

		internal static void FlushDestroys()
		{
			foreach (var d in pendingDestroys.Where(d => d.Value <= Time.time).ToArray()) {
				pendingDestroys.Remove(d);
				DestroyNow(d.Key);
			}
			objects.RemoveAll(g => g.destroyed);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> copies = new List<GameObject>();
			foreach (Transform t in source.transform.SelfAndDescendants()) {
				GameObject copy = new GameObject(t.gameObject.name + (t == source.transform ? "(Clone)" : ""));
				copy.SetActiveQuiet(t.gameObject.activeSelf);
				copy.tag = t.gameObject.tag;
				copy.layer = t.gameObject.layer;
				map[t.gameObject] = copy;
				map[t] = copy.transform;
				copies.Add(copy);
				foreach (Component c in t.gameObject.components.Skip(1)) {
					Component cc = (Component)Activator.CreateInstance(c.GetType());
					cc.gameObject = copy;
					copy.components.Add(cc);
					map[c] = cc;
				}
			}
			foreach (var pair in map.Where(p => p.Key is Component).ToArray())
				CopyFields(pair.Key, pair.Value, map);
			foreach (Transform t in source.transform.SelfAndDescendants().Skip(1))
				((Transform)map[t]).Attach((Transform)map[t.parent]);
			GameObject root = copies[0];
			root.transform.SetParent(parent);
			root.transform.localPosition = source.transform.localPosition;
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (GameObject copy in copies)
				foreach (Component c in copy.components.ToArray())
					if (copy.activeInHierarchy) Wake(c);
			return map[original];
		}

		// A scene object's script comes out of serialization: its serialized strings, arrays and lists
		// are never null.
		internal static void Serialized(Component c)
		{
			for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.GetValue(c) != null || f.IsInitOnly || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		// Copies what the engine serializes: public and [SerializeField] fields of scripts, all state of engine parts.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Unlike Unity, which skips fields marked NonSerialized and fields of types it
					// cannot serialize, such as dictionaries or delegates, this copies every
					// public field of a script.
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsInitOnly || f.Name == "awoken" || f.Name == "started") continue;
					if (f.Name == "localParent" || f.Name == "children") continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Unity's Instantiate gives the copy its own serialized lists, arrays and nested
			// serializable objects; here only arrays and lists of engine objects are rebuilt, so
			// an int[], a List<int> or a plain class field ends up shared between original and
			// copy.
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
