// The host's part of a scene load for the game's first two scenes, "Menu" and "ChooseLanguage": it
// makes the objects the scenes hold, from the game's own classes, wired as the scenes wire them.
// Art and sound are blank placeholders. The tests build the same scenes through it.
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
	public static void Register()
	{
		// Program calls Register before Host.Load("Menu"), and Host.Scenes maps each scene name to
		// the builder used for it.
		Host.Scenes["Menu"] = Build;
		Host.Scenes["ChooseLanguage"] = () => Make("LanguageScreen").AddComponent<StartLanguageScreen>();
	}

	/// <summary>
	/// Sets the parent before the active flag; a null parent leaves the object at the top of the
	/// scene, and an object made active under a hidden parent still counts as hidden in its
	/// hierarchy.
	/// </summary>
	public static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent);
		g.SetActive(active);
		return g;
	}

	// A UI button with its label; a fixed label is translated at start, as the scene's labels are.
	public static Button MakeButton(string name, Transform parent, string label, bool active = true, bool fixedLabel = true)
	{
		GameObject g = Make(name, parent, active);
		g.AddComponent<Image>();
		Button b = g.AddComponent<Button>();
		// The label is the button's first child, named "Text", which the settings wiring below
		// reads through GetChild(0).
		Text text = Make("Text", g.transform).AddComponent<Text>();
		text.text = label;
		// Callers pass false for the "?" and arrow symbols and for the music and sound toggles,
		// whose Text the settings script holds.
		if (fixedLabel) text.gameObject.AddComponent<smallUILocalization>();
		return b;
	}

	static void Build()
	{
		Transform cam = Make("Main Camera").transform;
		cam.gameObject.AddComponent<Camera>();
		cam.position = new Vector3(0, 0, -10);
		AudioSource music = Make("Music").AddComponent<AudioSource>();
		music.clip = new AudioClip("mainTheme");
		music.Play();

		Animator blackout = Make("Blackout", null, false).AddComponent<Animator>();
		Animator gg = Make("Blink").AddComponent<Animator>();
		Animator load = Make("Load").AddComponent<Animator>();

		GameObject menu = Make("MainMenu");
		// MainMenuScript and ZombieSelectButton share the MainMenu object and both start disabled;
		// select is still handed to the settings, credits, start and level screens.
		MainMenuScript main = menu.AddComponent<MainMenuScript>();
		main.enabled = false;
		ZombieSelectButton select = menu.AddComponent<ZombieSelectButton>();
		select.enabled = false;
		main.swapSpeed = 1f;
		main.gg = gg;
		main.load = load;
		main.fartification = MakeButton("Fartification", menu.transform, "Fartification");
		// The three arrays run in parallel by stage index: reasons[i] and reasonsRus[i] are the
		// English and Russian unlock hints for stages[i].
		string[] stages = { "FartX", "Metal Smell Fart", "Fartlock Holes", "Fart of the dead" };
		string[] reasons = { "Score 30000 in Fartification", "Complete FartX", "Find the blue tablet in Fartification", "Complete Fartlock Holes" };
		string[] reasonsRus = { "Наберите 30000 в Заперживании", "Пройдите Пердеж-М", "Найдите синюю таблетку в Заперживании", "Пройдите Фартлок Холс" };
		main.buttons = new GameObject[4];
		main.unknownButtons = new GameObject[4];
		main.arrowButtons = new GameObject[4];
		// One hidden notification and its Text serve all four "?" buttons, so each
		// UnknownButtonScript writes its own hint into the same box.
		GameObject notice = Make("Notification", null, false);
		Text noticeText = Make("Text", notice.transform).AddComponent<Text>();
		main.notification = notice;
		// For each stage the real button starts hidden and its "?" button shown; arrows alternate,
		// so i = 0 and 2 get ">" and i = 1 and 3 get "<".
		for (int i = 0; i < 4; i++) {
			main.buttons[i] = MakeButton(stages[i], menu.transform, stages[i], false).gameObject;
			GameObject unknown = MakeButton("?" + stages[i], menu.transform, "?", true, false).gameObject;
			unknown.AddComponent<ButtonMenuScript>();
			UnknownButtonScript reason = unknown.AddComponent<UnknownButtonScript>();
			reason.textUI = noticeText;
			reason.notification = notice;
			reason.str = reasons[i];
			reason.strRus = reasonsRus[i];
			main.unknownButtons[i] = unknown;
			main.arrowButtons[i] = MakeButton("Arrow" + i, menu.transform, i % 2 == 0 ? ">" : "<", true, false).gameObject;
		}
		main.arrows = Make("Arrows", menu.transform);
		// Exit, Settings and Credits are top-level objects, not children of MainMenu.
		main.exitButton = MakeButton("Exit", null, "Exit");
		main.settingsButton = MakeButton("SettingsButton", null, "Settings");
		Button creditsButton = MakeButton("CreditsButton", null, "Credits");
		main.saverScreen = Make("SaverScreen", null, false);
		main.loadscreen = Make("LoadScreen", null, false);
		main.exitScreen = Make("ExitScreen", null, false);

		GameObject settings = Make("Settings");
		MenuSettingsScript set = settings.AddComponent<MenuSettingsScript>();
		set.audioSource = music;
		set.selectButton = select;
		set.settingsButton = main.settingsButton.gameObject;
		// The chained assignment gives main and set the same SettingsScreen object.
		set.settingsScreen = main.settingsScreen = Make("SettingsScreen", settings.transform, false);
		set.muteMusicButton = MakeButton("MuteMusic", set.settingsScreen.transform, "Music On", true, false);
		set.muteSoundButton = MakeButton("MuteSound", set.settingsScreen.transform, "Sound On", true, false);
		// Depends on MakeButton adding the label as child 0, so these pick up the toggles' label
		// texts.
		set.musicText = set.muteMusicButton.transform.GetChild(0).GetComponent<Text>();
		set.audioText = set.muteSoundButton.transform.GetChild(0).GetComponent<Text>();
		set.resetButton = MakeButton("ResetButton", set.settingsScreen.transform, "- Reset all your progress").gameObject;
		set.resetDialog = Make("ResetDialog", set.settingsScreen.transform, false);
		set.controlDialog = Make("ControlDialog", set.settingsScreen.transform, false);

		main.credits = Make("Credits", null, false);
		GameObject titles = Make("Titles", main.credits.transform);
		// Unity sends 2D trigger messages only when one of the two colliders has a Rigidbody2D,
		// which Titles has and TitlesFinish lacks.
		titles.AddComponent<Rigidbody2D>();
		titles.AddComponent<BoxCollider2D>().isTrigger = true;
		MainCreditsScript credits = titles.AddComponent<MainCreditsScript>();
		credits.speed = 1f;
		credits.blackout = blackout;
		credits.selectButton = select;
		credits.creditButton = creditsButton.gameObject;
		credits.mainCredits = main.credits;
		credits.mainMusic = music;
		GameObject finish = Make("TitlesFinish", main.credits.transform);
		// The "Finish" tag marks the end point of the credits' titles.
		finish.tag = "Finish";
		finish.AddComponent<BoxCollider2D>().isTrigger = true;

		// Each level screen is given the stage button at that index: 1 is "Metal Smell Fart", 3 is
		// "Fart of the dead".
		main.mgfScreen = LevelDialog("MGFScreen", "MGFLevels", 3, select, main.buttons[1]);
		main.zombieScreen = LevelDialog("ZombieScreen", "ZombieLevels", 3, select, main.buttons[3]);

		GameObject boosts = Make("Boosts", null, false);
		// The boost screen gets its own ZombieSelectButton on a new "MainBoost" button, not the
		// shared select.
		boosts.AddComponent<BoostInMainMenuScript>().selectButton = MakeButton("MainBoost", null, "Menu").gameObject.AddComponent<ZombieSelectButton>();

		MenuStart start = Make("MenuStart").AddComponent<MenuStart>();
		start.gameObject.AddComponent<Animator>();
		start.blackout = blackout;
		start.logoAnim = Make("Logo").AddComponent<Animator>();
		start.startBlack = Make("StartBlack", null, false);
		start.myCam = cam;
		start.audioSource = music;
		start.shortTheme = new AudioClip("shortTheme");
		start.selectButton = select;

		Make("Steam").AddComponent<MenuSteamScript>();
		Make("Resolution").AddComponent<MainGameResolution>();
		Make("Quit").AddComponent<DontDestroyOnQuitScript>();
	}

	/// <summary>
	/// count must be at most 3, the length of names; each level button starts hidden while its
	/// "Unknown" object starts shown.
	/// </summary>
	static GameObject LevelDialog(string name, string prefsName, int count, ZombieSelectButton select, GameObject button)
	{
		GameObject screen = Make(name, null, false);
		LevelDialogScreenScript dialog = screen.AddComponent<LevelDialogScreenScript>();
		dialog.playerPrefsName = prefsName;
		dialog.selectButton = select;
		dialog.myButton = button;
		dialog.levels = new GameObject[count];
		dialog.unknown = new GameObject[count];
		string[] names = { "First level", "Second level", "Third level" };
		for (int i = 0; i < count; i++) {
			dialog.levels[i] = MakeButton("Level" + (i + 1), screen.transform, names[i], false).gameObject;
			dialog.unknown[i] = Make("Unknown" + (i + 1), screen.transform);
		}
		return screen;
	}
}
