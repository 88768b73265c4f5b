// The start: the host loads the game's first scene and plays frames, reading one command a line from
// standard input, and prints what changed: the scene, objects shown or hidden, texts, saved settings.
//   press NAME | release NAME | tap NAME   a button ("Fire", "Skip", "Pause") or key ("f", "space", "f1")
//   axis NAME VALUE                        "Horizontal", "Vertical" or "Fire"
//   click HANDLER [TEXT]                   a UI handler by name, as a click on its button calls it
//   mouse X Y                              move the mouse
//   wait SECONDS                           play frames
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	static Dictionary<string, string> last = new Dictionary<string, string>(), lastPlaces = new Dictionary<string, string>();
	static string scene = "";

	public static void Main()
	{
		Host.Reset();
		MenuScene.Register();
		Host.Load("Menu");
		Step();
		Places();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			string arg = words.Length > 1 ? words[1] : "";
			switch (words[0]) {
				case "press": Host.Press(arg); Step(); break;
				case "release": Host.Release(arg); Step(); break;
				case "tap": Host.Tap(arg); Step(); break;
				case "axis": Host.Axis(arg, float.Parse(words[2], CultureInfo.InvariantCulture)); Step(); break;
				case "mouse": Host.MoveMouse(new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture))); Step(); break;
				case "click": Click(arg, words.Length > 2 ? words[2] : null); Step(); break;
				case "wait":
					float end = Host.UnscaledTime + float.Parse(arg, CultureInfo.InvariantCulture);
					while (Host.UnscaledTime < end - Host.FrameTime / 2 && !Application.quitRequested) Step();
					break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
			Places();
		}
		if (Application.quitRequested) Console.WriteLine("the game quit");
	}

	// Calls the first live script's public handler of that name, as the button wired to it would.
	public static bool Click(string handler, string text)
	{
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) {
			MethodInfo m = b.GetType().GetMethods().FirstOrDefault(x => x.Name == handler && x.GetParameters().Length == (text == null ? 0 : 1));
			if (m == null) continue;
			m.Invoke(b, text == null ? null : new object[] { text });
			return true;
		}
		Console.WriteLine("nothing handles " + handler);
		return false;
	}

	static void Step()
	{
		Host.Frame();
		Dictionary<string, string> now = Snapshot();
		string stamp = string.Format(CultureInfo.InvariantCulture, "[{0,6:F2}s] ", Host.UnscaledTime);
		if (scene == "") Console.WriteLine("[  0.00s] scene \"Menu\" loaded");
		if (SceneManager.GetActiveScene().name != scene) {
			scene = SceneManager.GetActiveScene().name;
			Console.WriteLine(stamp + "scene \"" + scene + "\" loaded" + (Host.Scenes.ContainsKey(scene) ? "" : " (a stage's scene: named, not built here)"));
			foreach (var entry in now.Where(e => e.Key.StartsWith("pref ") || e.Key.StartsWith("text ") && e.Value != "\"\""))
				if (!last.TryGetValue(entry.Key, out string old) || old != entry.Value) Console.WriteLine(stamp + entry.Key + " = " + entry.Value);
		} else {
			foreach (var entry in now)
				if (!last.TryGetValue(entry.Key, out string old) || old != entry.Value) Console.WriteLine(stamp + entry.Key + " = " + entry.Value);
			foreach (string gone in last.Keys.Where(k => !now.ContainsKey(k)))
				Console.WriteLine(stamp + gone + " gone");
		}
		last = now;
	}

	// Where the scene's top objects stand, told once a command is done rather than every frame.
	static void Places()
	{
		Dictionary<string, string> now = Host.Objects.Where(g => g.transform.parent == null)
			.GroupBy(g => g.name).ToDictionary(g => g.Key, g => g.First().transform.position.ToString());
		foreach (var entry in now)
			if (lastPlaces.TryGetValue(entry.Key, out string old) && old != entry.Value) Console.WriteLine("  " + entry.Key + " now at " + entry.Value);
		lastPlaces = now;
	}

	static Dictionary<string, string> Snapshot()
	{
		Dictionary<string, string> s = new Dictionary<string, string>();
		foreach (GameObject g in Host.Objects) {
			string path = Path(g.transform);
			s["object " + path] = g.activeInHierarchy ? "shown" : "hidden";
			foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
				s["script " + b.GetType().Name + " on " + path] = b.enabled ? "enabled" : "disabled";
			Text t = g.GetComponent<Text>();
			if (t != null) s["text " + path] = "\"" + t.text.Replace("\n", "\\n") + "\"";
		}
		foreach (var p in Host.Prefs) s["pref " + p.Key] = Convert.ToString(p.Value, CultureInfo.InvariantCulture);
		GameObject selected = EventSystem.current.currentSelectedGameObject;
		s["selected"] = selected == null ? "nothing" : Path(selected.transform);
		s["window"] = Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : "");
		s["achievements"] = string.Join(", ", Host.Achievements);
		return s;
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
