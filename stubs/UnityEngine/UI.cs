// Stand-in for the Unity engine (not Unity's code): the UI parts the scripts read and write, the
// event system's selection, and the scene manager. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public void SetNativeSize() { }
	}

	public struct ColorBlock
	{
		public Color disabledColor;
	}

	public struct Navigation
	{
		public Selectable selectOnUp, selectOnDown, selectOnLeft, selectOnRight;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Navigation navigation;
		public ColorBlock colors = new ColorBlock { disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };
	}

	public class Button : Selectable { }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		static EventSystem shared;
		public static EventSystem current { get { return shared == null ? shared = new GameObject("EventSystem").AddComponent<EventSystem>() : shared; } }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		// The build's scene list, so that a scene can be loaded by index: each scene gets one when first loaded.
		internal static readonly List<string> buildScenes = new List<string>();
		internal static Scene active = new Scene { name = "", buildIndex = -1 };
		internal static string pending;

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { pending = sceneName; }
		public static void LoadScene(int sceneBuildIndex) { pending = buildScenes[sceneBuildIndex]; }
	}
}
