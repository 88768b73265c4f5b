// Stand-in for the Unity engine (not Unity's code): time, input, saved settings, application, screen,
// audio, animator, sprites and the camera, holding the state the scripts read; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { None, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Escape, Return }

	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// Any name is accepted here, and one never set reads as false or 0, while Unity throws an
		/// ArgumentException for a button or axis missing from its input settings.
		/// </summary>
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(KeyName(key)); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static Vector3 mousePosition { get; internal set; }
		internal static string KeyName(KeyCode key) { return key.ToString().ToLowerInvariant(); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Unity writes the settings to disk; this stub keeps them only in memory, readable through
		/// Host.Prefs and wiped by Host.Reset.
		/// </summary>
		public static void Save() { }
	}

	public static class Application
	{
		public static bool quitRequested { get; internal set; }
		/// <summary>
		/// Unity closes the player and ignores this call in the editor; here OnApplicationQuit is
		/// sent at once to running scripts, and the flag only stops Host.Run, so the current frame
		/// still finishes.
		/// </summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in World.Behaviours()) World.Call(b, "OnApplicationQuit");
			quitRequested = true;
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 848;
		public static int height { get; private set; } = 477;
		public static bool fullScreen { get; set; }
		// The stand-in display the game runs on.
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		internal static void Reset() { width = 848; height = 477; fullScreen = false; }
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception e) { Host.errors.Add(e); Console.WriteLine(e); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		// The host plays a release build.
		public static bool isDebugBuild => false;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name = "clip") { this.name = name; }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		bool playing, paused;
		// What was played, in order, for the host to read.
		public readonly List<AudioClip> played = new List<AudioClip>();

		public bool isPlaying { get { return playing && !paused; } }
		public void Play() { playing = true; paused = false; played.Add(clip); }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		public void Stop() { playing = false; paused = false; }
		public void PlayOneShot(AudioClip c) { played.Add(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { played.Add(c); }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
	}

	public class Animation : Behaviour { }

	public class Sprite : Object
	{
		public Sprite(string name = "sprite") { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}
}
