/*
 * Exercises the main menu and the scenes around it through the Host harness. Most tests start from
 * OpenMenu, which seeds the PlayerPrefs keys that decide whether the language screen and the intro
 * run, calls MenuScene.Register and loads Menu. Tests then call the menu's public button methods
 * directly or tap inputs through Host, and advance time. They assert on object activity, the
 * selected UI object, PlayerPrefs keys, window size and the active scene. Tests that need a second
 * clean start call Host.Reset first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
	// The menu as a player who has chosen the language and seen the intro finds it.
	static MainMenuScript OpenMenu(bool seenIntro = true)
	{
		PlayerPrefs.SetInt("ChooseLanguage", 1);
		if (seenIntro) PlayerPrefs.SetInt("Intro", 1);
		MenuScene.Register();
		Host.Load("Menu");
		Host.Frame();
		return Find<MainMenuScript>();
	}

	/// <summary>
	/// LINQ First returns the earliest match in Host.Objects, so with duplicate names the earliest
	/// wins. It throws InvalidOperationException when no object has the name.
	/// </summary>
	static GameObject Named(string name) { return Host.Objects.First(g => g.name == name); }

	/// <summary>
	/// Uses activeInHierarchy, so an object under an inactive parent counts as hidden.
	/// </summary>
	static bool Shown(string name) { return Named(name).activeInHierarchy; }

	[Fact]
	public void RussianChoiceSetsBothKeysAndLoadsMenu()
	{
		MenuScene.Register();
		Host.Load("ChooseLanguage");
		// rusLanguage is called directly; after one frame both Rus and ChooseLanguage read 1 and
		// Menu is active.
		Find<StartLanguageScreen>().rusLanguage();
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("Rus"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChooseLanguage"));
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void IntroStepsRunOnTheirTimesAndEndAt13_8()
	{
		MainMenuScript menu = OpenMenu(false);
		Animator startAnim = Named("MenuStart").GetComponent<Animator>();
		Animator logo = Named("Logo").GetComponent<Animator>();
		// Intro timeline as asserted, at cumulative times: StartBlack is hidden at 0.2 s.
		// MenuStart's Sacr is set by 1.4 s and Logo's by 2.6 s. ElbeRia and Away are set by 7.1 s.
		// The menu is still disabled at 13.6 s and enabled at 13.9 s, with MenuStart destroyed and
		// Intro saved.
		Host.Run(0.2f);
		Assert.False(Shown("StartBlack"));
		Host.Run(1.2f);
		Assert.True(startAnim.GetBool("Sacr"));
		Assert.False(logo.GetBool("Sacr"));
		Host.Run(1.2f);
		Assert.True(logo.GetBool("Sacr"));
		Host.Run(4.5f);
		Assert.True(startAnim.GetBool("ElbeRia"));
		Assert.True(logo.GetBool("Away"));
		Host.Run(6.5f);
		Assert.False(menu.enabled);
		Host.Run(0.3f);
		Assert.True(menu.enabled);
		Assert.True(menu.GetComponent<ZombieSelectButton>().enabled);
		Assert.Null(Find<MenuStart>());
		Assert.Equal(1, PlayerPrefs.GetInt("Intro"));
	}

	[Fact]
	public void SkipOrPauseEndsTheIntroAtOnce()
	{
		foreach (string button in new[] { "Skip", "Pause" }) {
			// Each button gets a fresh Host so the second run starts without the first's state.
			// Two frames after the tap, the menu is enabled, MenuStart is gone and the camera is
			// at (0, 0, -30).
			Host.Reset();
			MainMenuScript menu = OpenMenu(false);
			Host.Tap(button);
			Host.Frame();
			Host.Frame();
			Assert.True(menu.enabled);
			Assert.Null(Find<MenuStart>());
			Assert.Equal(new Vector3(0, 0, -30), Named("Main Camera").transform.position);
		}
	}

	[Fact]
	public void SeenIntroPlaysTheShortThemeAndEnablesTheMenuAtOnce()
	{
		MainMenuScript menu = OpenMenu();
		AudioSource music = Named("Music").GetComponent<AudioSource>();
		Assert.Equal("shortTheme", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.True(menu.enabled);
	}

	[Fact]
	public void MenuLoadedLaterWithoutTheIntroRunsNoIntroStep()
	{
		// The menu is opened two seconds into the run, and Host.Errors must stay empty both then
		// and after the reload below.
		Host.Run(2f);
		MainMenuScript menu = OpenMenu();
		Assert.Empty(Host.Errors);
		Assert.True(menu.enabled);
		// With ChooseLanguage at 0, the Menu load lands on ChooseLanguage.
		PlayerPrefs.SetInt("ChooseLanguage", 0);
		Host.Load("Menu");
		Host.Frame();
		Assert.Empty(Host.Errors);
		Assert.Equal("ChooseLanguage", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void OpenStagesShowTheirButtonsAndLockedOnesStayUnknown()
	{
		PlayerPrefs.SetInt("FlyOpen", 1);
		PlayerPrefs.SetInt("QuestOpen", 1);
		MainMenuScript menu = OpenMenu();
		// The two open keys light slots 0 and 2 and hide their unknown twins; slots 1 and 3 show
		// the reverse.
		Assert.Equal(new[] { true, false, true, false }, menu.buttons.Select(b => b.activeSelf).ToArray());
		Assert.Equal(new[] { false, true, false, true }, menu.unknownButtons.Select(b => b.activeSelf).ToArray());
		// The right arrow of an open stage leads to its button.
		Assert.Same(menu.buttons[0].GetComponent<Button>(), menu.arrowButtons[0].GetComponent<Button>().navigation.selectOnLeft);
	}

	[Fact]
	public void SlideTakesOneOverSwapSpeedSecondsAndBlocksClicks()
	{
		MainMenuScript menu = OpenMenu();
		// At 0.5 s, SaverScreen is up, Arrows are hidden and x lies between -2 and -1, about
		// halfway through the 2.883 step; by 1.1 s the saver is gone. A second swapRight reaches
		// -5.766 with Arrow3 selected, and swapLeft returns to -2.883 with Arrow2.
		menu.swapRight();
		Host.Run(0.5f);
		Assert.True(Shown("SaverScreen"));
		Assert.False(Shown("Arrows"));
		Assert.InRange(menu.transform.position.x, -2f, -1f);
		Host.Run(0.6f);
		Assert.False(Shown("SaverScreen"));
		menu.swapRight();
		Host.Run(1.1f);
		Assert.Equal(-5.766f, menu.transform.position.x, 3);
		Assert.Equal("Arrow3", EventSystem.current.currentSelectedGameObject.name);
		menu.swapLeft();
		Host.Run(1.1f);
		Assert.Equal(-2.883f, menu.transform.position.x, 3);
		Assert.Equal("Arrow2", EventSystem.current.currentSelectedGameObject.name);
	}

	[Fact]
	public void StageButtonsLoadTheirScene1_1SecondsLaterWithTheLoadScreen()
	{
		MainMenuScript menu = OpenMenu();
		// The Load flag is up and Menu is still active at 1 s; by 1.2 s the scene named test is
		// active.
		menu.buttonFartification();
		Host.Run(1f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.True(Named("Load").GetComponent<Animator>().GetBool("Load"));
		Host.Run(0.2f);
		Assert.Equal("test", SceneManager.GetActiveScene().name);

		// Each pick gets a fresh Host and must reach its scene within 1.2 s.
		foreach (var pick in new (System.Action<MainMenuScript> click, string scene)[] {
			(m => m.buttonQuest(), "Zombie_Quest"), (m => m.openScene("MGF_logo"), "MGF_logo") }) {
			Host.Reset();
			pick.click(OpenMenu());
			Host.Run(1.2f);
			Assert.Equal(pick.scene, SceneManager.GetActiveScene().name);
		}
	}

	[Fact]
	public void LevelDialogShowsEarnedLevelsAndClosesOnSkip()
	{
		// With MGFLevels at 2, the first two level entries show and the third stays unknown.
		PlayerPrefs.SetInt("MGFLevels", 2);
		MainMenuScript menu = OpenMenu();
		menu.buttonMGS();
		Host.Frame();
		LevelDialogScreenScript dialog = menu.mgfScreen.GetComponent<LevelDialogScreenScript>();
		Assert.Equal(new[] { true, true, false }, dialog.levels.Select(l => l.activeSelf).ToArray());
		Assert.Equal(new[] { false, false, true }, dialog.unknown.Select(l => l.activeSelf).ToArray());
		// Skip closes the dialog and selects buttons[1].
		Host.Tap("Skip");
		Host.Frame();
		Assert.False(menu.mgfScreen.activeSelf);
		Assert.Same(menu.buttons[1], EventSystem.current.currentSelectedGameObject);

		menu.buttonZombie();
		// Pause closes the zombie screen the same way.
		Host.Tap("Pause");
		Host.Frame();
		Assert.False(menu.zombieScreen.activeSelf);
	}

	[Fact]
	public void LockedButtonShowsItsReasonInRussianFor3Seconds()
	{
		// No open key is set, so unknownButtons[1] is locked. Its Russian reason shows for 3 s:
		// still up at 2.9 s and gone by 3.1 s.
		PlayerPrefs.SetInt("Rus", 1);
		MainMenuScript menu = OpenMenu();
		UnknownButtonScript locked = menu.unknownButtons[1].GetComponent<UnknownButtonScript>();
		locked.buttonUnknown();
		Assert.True(menu.notification.activeSelf);
		Assert.Equal(locked.strRus, locked.textUI.text);
		Host.Run(2.9f);
		Assert.True(menu.notification.activeSelf);
		Host.Run(0.2f);
		Assert.False(menu.notification.activeSelf);
	}

	[Fact]
	public void ExitAsksThenQuitsWithTheIntroReset()
	{
		MainMenuScript menu = OpenMenu();
		menu.buttonExit();
		Assert.True(menu.exitScreen.activeSelf);
		// cancelExit hides the dialog and reselects the exit button. submitExit requests quit and
		// puts Intro back to 0, which makes the next start play the intro.
		menu.cancelExit();
		Assert.False(menu.exitScreen.activeSelf);
		Assert.Same(menu.exitButton.gameObject, EventSystem.current.currentSelectedGameObject);
		menu.buttonExit();
		menu.submitExit();
		Assert.True(Application.quitRequested);
		Assert.Equal(0, PlayerPrefs.GetInt("Intro"));
	}

	[Fact]
	public void MuteTogglesFlipTheirKeySourceListenerAndLabels()
	{
		OpenMenu();
		MenuSettingsScript settings = Find<MenuSettingsScript>();
		// The mute calls toggle. The first sets MusicMute to 1, mutes the source, changes the
		// label and gives the button image its disabled colour; the second undoes the mute and the
		// label. muteAudio sets the listener volume to 0.
		settings.muteMusic();
		Assert.Equal(1, PlayerPrefs.GetInt("MusicMute"));
		Assert.True(settings.audioSource.mute);
		Assert.Equal("Music: Off", settings.musicText.text);
		Assert.Equal(settings.muteMusicButton.colors.disabledColor, settings.muteMusicButton.GetComponent<Image>().color);
		settings.muteMusic();
		Assert.False(settings.audioSource.mute);
		Assert.Equal("Music: On", settings.musicText.text);
		settings.muteAudio();
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("Sounds: Off", settings.audioText.text);

		// The saved state holds at the next menu load, in the chosen language.
		settings.setRusLanguage();
		// setRusLanguage reloads the menu, so a fresh MenuSettingsScript is fetched and given a
		// frame to show the Russian label. setEngLanguage deletes Rus rather than storing 0 and
		// reloads again, making three loads in all.
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("Rus"));
		settings = Find<MenuSettingsScript>();
		Host.Frame();
		Assert.Equal("Звук: Выкл", settings.audioText.text);
		settings.setEngLanguage();
		Host.Frame();
		Assert.False(PlayerPrefs.HasKey("Rus"));
		Assert.Equal(3, Host.Loaded.Count);
	}

	[Fact]
	public void ResetProgressClearsEverythingAndReloadsTheMenu()
	{
		PlayerPrefs.SetInt("FlyOpen", 1);
		OpenMenu();
		MenuSettingsScript settings = Find<MenuSettingsScript>();
		settings.openResetDialog();
		// The reset deletes keys, and the load log reads Menu, Menu, ChooseLanguage: the reload of
		// Menu goes on to the language screen once ChooseLanguage is cleared.
		settings.resetProgressButton();
		Host.Frame();
		Host.Frame();
		Assert.False(PlayerPrefs.HasKey("FlyOpen"));
		Assert.Equal(new[] { "Menu", "Menu", "ChooseLanguage" }, Host.Loaded.Take(3).ToArray());
	}

	[Fact]
	public void PauseClosesTheOpenDialogFirstThenTheSettings()
	{
		MainMenuScript menu = OpenMenu();
		menu.buttonSettings();
		MenuSettingsScript settings = Find<MenuSettingsScript>();
		settings.openControlDialog();
		// Pause backs out one layer per tap. The first tap closes the control dialog and selects
		// resetButton; the second closes settings and selects settingsButton.
		Host.Tap("Pause");
		Host.Frame();
		Assert.False(settings.controlDialog.activeSelf);
		Assert.True(settings.settingsScreen.activeSelf);
		Assert.Same(settings.resetButton, EventSystem.current.currentSelectedGameObject);
		Host.Tap("Pause");
		Host.Frame();
		Assert.False(settings.settingsScreen.activeSelf);
		Assert.Same(settings.settingsButton, EventSystem.current.currentSelectedGameObject);
	}

	[Fact]
	public void WindowKeysShrinkResetAndGrowAndTheNextStartRestores()
	{
		OpenMenu();
		// Sizes as asserted: the default is 848×477, f1 gives 608×342 and saves Width, and f2
		// restores 848×477. Each f3 adds 240×135, so four taps reach 1808×1017 and a fifth goes
		// fullscreen at 1920×1080, saving Full as "true".
		Assert.Equal((848, 477), (Screen.width, Screen.height));
		Host.Tap("f1");
		Host.Frame();
		Assert.Equal((608, 342), (Screen.width, Screen.height));
		Assert.Equal(608, PlayerPrefs.GetInt("Width"));
		Host.Tap("f2");
		Host.Frame();
		Assert.Equal((848, 477), (Screen.width, Screen.height));
		for (int i = 0; i < 4; i++) { Host.Tap("f3"); Host.Frame(); }
		Assert.Equal((1808, 1017, false), (Screen.width, Screen.height, Screen.fullScreen));
		Host.Tap("f3");
		Host.Frame();
		Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.Equal("true", PlayerPrefs.GetString("Full"));

		// Shrinking the window by hand and reloading Menu brings back the saved fullscreen
		// 1920×1080.
		Screen.SetResolution(848, 477, false);
		Host.Load("Menu");
		Host.Frame();
		Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
	}

	[Fact]
	public void ShrinkingStopsAtTheSmallestWindow()
	{
		OpenMenu();
		// At 240 per step, four f1 taps would pass below 288 wide (848, 608, 368, 128), but the
		// size holds at 288×162.
		for (int i = 0; i < 4; i++) { Host.Tap("f1"); Host.Frame(); }
		Assert.Equal((288, 162), (Screen.width, Screen.height));
	}

	[Fact]
	public void CreditsScrollPauseTheMusicAndCloseOnSkipOrFinish()
	{
		MainMenuScript menu = OpenMenu();
		AudioSource music = Named("Music").GetComponent<AudioSource>();
		// Opening the credits stops the music and moves Titles up. Skip closes them between 0.8
		// and 0.9 s later, restarts the music and selects CreditsButton.
		menu.buttonCredits();
		Host.Run(0.5f);
		Transform titles = Named("Titles").transform;
		Assert.True(titles.position.y > 0);
		Assert.False(music.isPlaying);
		Host.Tap("Skip");
		Host.Run(0.8f);
		Assert.True(menu.credits.activeSelf);
		Host.Run(0.1f);
		Assert.False(menu.credits.activeSelf);
		Assert.True(music.isPlaying);
		Assert.Equal("CreditsButton", EventSystem.current.currentSelectedGameObject.name);

		// Opened again, they start from the top and end at the "Finish" collider.
		menu.buttonCredits();
		// Reopened, Titles start near 0, and touching TitlesFinish closes the credits within 0.9
		// s.
		Host.Frame();
		Assert.True(titles.position.y < 0.1f);
		Host.Touch(titles.GetComponent<Collider2D>(), Named("TitlesFinish").GetComponent<Collider2D>());
		Host.Run(0.9f);
		Assert.False(menu.credits.activeSelf);
	}

	[Fact]
	public void CheatCodeUnlocksEverythingAndAWrongKeyStartsOver()
	{
		OpenMenu();
		// Opening the menu alone grants ACH_START_GAME. Keys are tapped one per frame: fartfarx
		// leaves Developer at 0, while fartfartfart sets it and raises both level counts to 3 and
		// every open key to 1.
		Assert.Contains("ACH_START_GAME", Host.Achievements);
		foreach (string key in "fartfarx".Select(c => c.ToString())) { Host.Tap(key); Host.Frame(); }
		Assert.Equal(0, PlayerPrefs.GetInt("Developer"));
		foreach (string key in "fartfartfart".Select(c => c.ToString())) { Host.Tap(key); Host.Frame(); }
		Assert.Equal(1, PlayerPrefs.GetInt("Developer"));
		Assert.Equal(3, PlayerPrefs.GetInt("MGFLevels"));
		Assert.Equal(3, PlayerPrefs.GetInt("ZombieLevels"));
		Assert.All(new[] { "FlyOpen", "MGSOpen", "QuestOpen", "ZombieOpen" }, k => Assert.Equal(1, PlayerPrefs.GetInt(k)));
	}

	[Fact]
	public void DeveloperKeysLoadTheirScenesOnlyForDevelopers()
	{
		OpenMenu();
		// Without Developer, f5 stays on Menu. With Developer at 1, each key is tapped from a
		// fresh menu load and must reach the scene at the same index in scenes.
		Host.Tap("f5");
		Host.Frame();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		string[] keys = { "f5", "f6", "f7", "f8", "f9", "f10", "f11", "p", "o", "l", "m" };
		string[] scenes = { "FlyStart", "MGF_logo", "Zombie_Quest", "ZombieOutside1", "ZombieOutside2new", "ZombieOutside3", "Final", "MGF_BOSS", "MGF_UNDER", "MGF_PRE_LADDER", "MGF_END" };
		PlayerPrefs.SetInt("Developer", 1);
		for (int i = 0; i < keys.Length; i++) {
			OpenMenu();
			Host.Tap(keys[i]);
			Host.Frame();
			Assert.Equal(scenes[i], SceneManager.GetActiveScene().name);
		}
	}

	[Fact]
	public void RussianSwapsKnownLabelsTextsAndSprites()
	{
		// In Russian, the menu labels change on load. For objects built afterwards, MyTextClass
		// takes the ChangeTextLocalization asset and the SpriteRenderer takes the
		// ChangeSpriteScript sprite.
		PlayerPrefs.SetInt("Rus", 1);
		OpenMenu();
		Assert.Equal("Настройки", Named("SettingsButton").GetComponentInChildren<Text>().text);
		Assert.Equal("Выход", Named("Exit").GetComponentInChildren<Text>().text);

		TextAsset rus = new TextAsset("Привет");
		Sprite rusSprite = new Sprite("rus");
		Host.Build(() => {
			GameObject speaker = Make("Speaker");
			speaker.AddComponent<MyTextClass>().theText = new TextAsset("Hello");
			speaker.AddComponent<ChangeTextLocalization>().theText = rus;
			speaker.AddComponent<SpriteRenderer>();
			speaker.AddComponent<ChangeSpriteScript>().sprite = rusSprite;
		});
		Host.Frame();
		Assert.Same(rus, Find<MyTextClass>().theText);
		Assert.Same(rusSprite, Find<SpriteRenderer>().sprite);
	}

	[Fact]
	public void EnglishLeavesLabelsTextsAndSpritesAlone()
	{
		// In English, MyTextClass keeps its own asset and the SpriteRenderer sprite stays null.
		OpenMenu();
		Assert.Equal("Settings", Named("SettingsButton").GetComponentInChildren<Text>().text);
		TextAsset english = new TextAsset("Hello");
		Host.Build(() => {
			GameObject speaker = Make("Speaker");
			speaker.AddComponent<MyTextClass>().theText = english;
			speaker.AddComponent<ChangeTextLocalization>().theText = new TextAsset("Привет");
			speaker.AddComponent<SpriteRenderer>();
			speaker.AddComponent<ChangeSpriteScript>().sprite = new Sprite("rus");
		});
		Host.Frame();
		Assert.Same(english, Find<MyTextClass>().theText);
		Assert.Null(Find<SpriteRenderer>().sprite);
	}

	[Fact]
	public void QuitKeeperSurvivesLoadsHidesAnIdleCursorAndResetsTheIntro()
	{
		// The keeper is still there after loading test. The cursor is hidden after 2.1 s of
		// stillness and shows again after a mouse move. Application.Quit then resets Intro to 0
		// and unpauses the audio listener.
		OpenMenu();
		DontDestroyOnQuitScript keeper = Find<DontDestroyOnQuitScript>();
		Host.Load("test");
		Assert.True(keeper != null);
		Host.Run(2.1f);
		Assert.False(Cursor.visible);
		Host.MoveMouse(new Vector3(100, 50));
		Host.Frame();
		Assert.True(Cursor.visible);
		AudioListener.pause = true;
		Application.Quit();
		Assert.Equal(0, PlayerPrefs.GetInt("Intro"));
		Assert.False(AudioListener.pause);
	}
}
