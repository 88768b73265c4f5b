using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one global world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world at time 0.
public abstract class World : System.IDisposable
{
	static Dictionary<FieldInfo, object> startValues;

	protected World()
	{
		// The game's static fields start over too, as at a new launch of the game.
		if (startValues == null) {
			Assembly game = typeof(HeroBehavior).Assembly;
			System.Type[] types = game.GetTypes().SelectMany(t => new[] { t, t.BaseType })
				.Where(t => t != null && t.Assembly == game && !t.ContainsGenericParameters).Distinct().ToArray();
			foreach (System.Type t in types) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			startValues = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		}
		foreach (var start in startValues)
			start.Key.SetValue(null, start.Value is System.Collections.IDictionary ? System.Activator.CreateInstance(start.Value.GetType()) : start.Value);
		Host.Reset();
		Random.InitState(1);
	}

	// No script may have thrown along the way.
	public void Dispose()
	{
		Assert.Empty(Host.Errors);
	}

	// A press on a rendered frame in which no physics step runs, as when the frame rate is above the
	// physics rate, then one frame more.
	protected static void TapBetweenSteps(string button)
	{
		Time.fixedDeltaTime = 1f;
		Host.Tap(button);
		Host.Frame();
		Time.fixedDeltaTime = 0.02f;
		Host.Frame();
	}

	protected static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		return MenuScene.Make(name, parent, active);
	}

	protected static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	protected static Button Button(string name, Transform parent)
	{
		GameObject g = Make(name, parent);
		g.AddComponent<Image>();
		return g.AddComponent<Button>();
	}

	// The shared pause menu as the Fartification, Fly and Zombie scenes hold it.
	protected static ZombieMain2Pause BuildPauseMenu()
	{
		GameObject g = Make("Pause");
		g.AddComponent<AudioSource>();
		ZombieMain2Pause pause = g.AddComponent<ZombieMain2Pause>();
		pause.sceneName = "";
		pause.pauseUI = Make("PauseUI", g.transform);
		pause.control = Make("Control", g.transform, false);
		pause.dialogScreen = Make("Dialog", g.transform, false);
		pause.dialogQuestion = Label("Question", pause.dialogScreen.transform);
		pause.musicText = Label("MusicText", g.transform);
		pause.audioText = Label("AudioText", g.transform);
		pause.quitString = "Do you want exit to Desktop? Unsaved fart will be lost.";
		pause.mainMenuString = "Do you want exit to Main Menu? Unsaved fart will be lost.";
		pause.muteMusicButton = Button("MuteMusic", g.transform);
		pause.muteSoundButton = Button("MuteSound", g.transform);
		pause.resumeBut = Button("Resume", pause.pauseUI.transform);
		pause.selectButton = pause.resumeBut.gameObject.AddComponent<ZombieSelectButton>();
		return pause;
	}

	// Wires what a scene would give a script and the test leaves unset: a new object for each empty
	// GameObject, Transform, Camera, Animator, AudioSource or Text field, a blank clip for each clip.
	protected static T Wire<T>(T script) where T : MonoBehaviour
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			object value = f.GetValue(script);
			if (value is Object o ? o != null : value != null) continue;
			System.Type t = f.FieldType;
			if (t == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
			else if (t == typeof(GameObject)) { GameObject g = Make(f.Name); g.AddComponent<Animator>(); f.SetValue(script, g); }
			else if (t == typeof(Transform)) f.SetValue(script, Make(f.Name).transform);
			else if (typeof(Component).IsAssignableFrom(t) && (t == typeof(Camera) || t == typeof(Animator) || t == typeof(AudioSource) || t == typeof(Text)))
				f.SetValue(script, Make(f.Name).AddComponent(t));
		}
		return script;
	}

	protected static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}
}
