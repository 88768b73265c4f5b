// The host loop (not Unity API, not Unity's code): it plays the engine's part for the example and the
// tests. It runs frames, feeds input, reports contacts between colliders and builds a scene's objects
// through the builder registered for its name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;
		internal static readonly List<Exception> errors = new List<Exception>();
		static readonly HashSet<string> pressed = new HashSet<string>(), taps = new HashSet<string>();
		static readonly List<Contact> contacts = new List<Contact>();
		static float fixedTime, unscaledTime;

		// Builds the objects of the scene with that name when it loads.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		// Every scene loaded since Reset, in order.
		public static readonly List<string> Loaded = new List<string>();
		public static IReadOnlyList<string> Achievements { get { return Steamworks.SteamUserStats.achievements; } }
		public static IReadOnlyList<Exception> Errors { get { return errors; } }
		public static float UnscaledTime { get { return unscaledTime; } }
		// The scene's objects, shown or hidden, and the saved settings, for the host to read.
		public static IEnumerable<GameObject> Objects { get { return World.Live(); } }
		public static IReadOnlyDictionary<string, object> Prefs { get { return PlayerPrefs.values; } }

		class Contact
		{
			public Collider2D a, b;
			public bool touching, effective;
		}

		public static void Reset()
		{
			foreach (GameObject g in World.objects.ToArray()) g.destroyed = true;
			World.objects.Clear();
			World.pendingDestroys.Clear();
			contacts.Clear();
			pressed.Clear(); taps.Clear();
			Input.held.Clear(); Input.down.Clear(); Input.axes.Clear();
			Input.mousePosition = Vector3.zero;
			PlayerPrefs.DeleteAll();
			Steamworks.SteamUserStats.achievements.Clear();
			errors.Clear();
			Scenes.Clear(); Loaded.Clear();
			SceneManager.pending = null;
			SceneManager.active = new Scene { name = "", buildIndex = -1 };
			Time.time = 0; Time.deltaTime = 0; Time.unscaledDeltaTime = 0; Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
			fixedTime = 0; unscaledTime = 0;
			Screen.Reset();
			Cursor.visible = true;
			AudioListener.volume = 1f; AudioListener.pause = false;
			Application.quitRequested = false;
			EventSystem.current.SetSelectedGameObject(null);
		}

		// An object that stands for an asset (a prefab): it is not in the scene and runs nothing until copied.
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			g.isAsset = true;
			return g;
		}

		// Builds a scene's objects as a scene load does: every object and field first, then Awake and
		// OnEnable in order; Start comes with the next frame.
		public static void Build(Action build)
		{
			if (World.building) { build(); return; }
			World.building = true;
			try { build(); } finally { World.building = false; }
			List<GameObject> made = World.objects.Where(g => g.held).ToList();
			foreach (GameObject g in made) {
				g.held = false;
				foreach (Component c in g.components) World.Serialized(c);
			}
			foreach (GameObject g in made.Where(g => g.transform.parent is null || !made.Contains(g.transform.parent.gameObject)))
				World.SwitchCallbacks(g, new List<Behaviour>());
		}

		// Loads a scene at once, as the engine does at the end of a frame.
		public static void Load(string name)
		{
			SceneManager.LoadScene(name);
			LoadPending();
		}

		public static void Press(string name) { pressed.Add(name); }
		public static void Release(string name) { pressed.Remove(name); Input.held.Remove(name); }
		public static void Tap(string name) { taps.Add(name); }
		public static void Axis(string name, float value)
		{
			Input.axes[name] = value;
			if (value != 0) Press(name); else Release(name);
		}
		public static void MoveMouse(Vector3 position) { Input.mousePosition = position; }

		/// <summary>
		/// Unity finds contacts from collider shapes and motion; here a pair counts as touching
		/// only from a Touch call until an Untouch call, and its Enter message waits for the next
		/// fixed step of a frame.
		/// </summary>
		public static void Touch(Collider2D a, Collider2D b)
		{
			if (!contacts.Any(c => c.a == a && c.b == b || c.a == b && c.b == a)) contacts.Add(new Contact { a = a, b = b, touching = true });
		}
		public static void Untouch(Collider2D a, Collider2D b)
		{
			foreach (Contact c in contacts.Where(c => c.a == a && c.b == b || c.a == b && c.b == a)) c.touching = false;
		}

		public static void Run(float seconds)
		{
			float end = unscaledTime + seconds - FrameTime / 2;
			while (unscaledTime < end && !Application.quitRequested) Frame();
		}

		public static void Frame()
		{
			foreach (string n in pressed.Concat(taps)) if (!Input.held.Contains(n)) Input.down.Add(n);
			foreach (string n in pressed.Concat(taps)) Input.held.Add(n);

			// Unity measures each frame's real length; here every frame advances exactly FrameTime
			// of unscaled time, so with timeScale 0.5 the clocks move 0.01 s a frame and a fixed
			// step of 0.02 s runs only every other frame.
			unscaledTime += FrameTime;
			Time.unscaledDeltaTime = FrameTime;
			float dt = FrameTime * Time.timeScale;
			Starts();
			while (Time.timeScale > 0 && fixedTime + Time.fixedDeltaTime <= Time.time + dt + 1e-5f) {
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in World.Behaviours()) if (b.started && b.isActiveAndEnabled) World.Call(b, "FixedUpdate");
				Physics2D.Step();
				Contacts();
			}
			Time.time += dt;
			Time.deltaTime = dt;
			Starts();
			foreach (MonoBehaviour b in World.Behaviours()) if (b.started && b.isActiveAndEnabled) World.Call(b, "Update");
			foreach (MonoBehaviour b in World.Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
				foreach (Coroutine co in b.coroutines.ToArray()) if (!b.destroyed && b.gameObject.activeInHierarchy) co.Step();
			foreach (MonoBehaviour b in World.Behaviours()) if (b.started && b.isActiveAndEnabled) World.Call(b, "LateUpdate");
			World.FlushDestroys();
			LoadPending();

			foreach (string n in taps) Input.held.Remove(n);
			taps.Clear();
			Input.down.Clear();
		}

		static void Starts()
		{
			foreach (MonoBehaviour b in World.Behaviours())
				if (!b.started && b.isActiveAndEnabled) { b.started = true; World.Call(b, "Start"); }
		}

		static void Contacts()
		{
			foreach (Contact c in contacts.ToArray()) {
				bool now = c.touching && Live(c.a) && Live(c.b);
				bool trigger = c.a.isTrigger || c.b.isTrigger;
				if (now && !c.effective) Send(c, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
				else if (now) Send(c, trigger ? "OnTriggerStay2D" : "OnCollisionStay2D");
				else if (c.effective) Send(c, trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
				c.effective = now;
				if (!c.touching || c.a.destroyed || c.b.destroyed) contacts.Remove(c);
			}
		}

		static bool Live(Collider2D c) { return c != null && c.isActiveAndEnabled; }

		static void Send(Contact c, string message)
		{
			Deliver(c.a, c.b, message);
			Deliver(c.b, c.a, message);
		}

		static void Deliver(Collider2D to, Collider2D other, string message)
		{
			if (to == null || other is null) return;
			object arg = message.Contains("Collision") ? (object)new Collision2D { collider = other } : other;
			List<GameObject> targets = new List<GameObject> { to.gameObject };
			Rigidbody2D body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject) targets.Add(body.gameObject);
			foreach (GameObject g in targets)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
					if (!b.destroyed) World.Call(b, message, arg);
		}

		static void LoadPending()
		{
			string name = SceneManager.pending;
			if (name == null) return;
			SceneManager.pending = null;
			foreach (GameObject g in World.Live().Where(g => g.transform.parent is null && !g.keptOnLoad)) World.DestroyNow(g);
			World.FlushDestroys();
			if (!SceneManager.buildScenes.Contains(name)) SceneManager.buildScenes.Add(name);
			SceneManager.active = new Scene { name = name, buildIndex = SceneManager.buildScenes.IndexOf(name) };
			Loaded.Add(name);
			if (Scenes.TryGetValue(name, out Action build)) Build(build);
		}
	}
}
