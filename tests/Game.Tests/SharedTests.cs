/*
 * Covers behaviour shared across scenes. Footstep timers are driven by the axes and by surface
 * contacts. The ZombieMain2Pause menu is checked through its pause, audio, restart, quit and
 * start-guide flows. PauseMenu loads a scene and builds the menu in it. The tests then read
 * Time.timeScale, AudioListener, PlayerPrefs and the scene names Host recorded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SharedTests : World
{
	// The pause menu of a Fartification, Fly or Zombie scene.
	static ZombieMain2Pause PauseMenu(string scene = "ZombieOutside1")
	{
		Host.Load(scene);
		ZombieMain2Pause pause = null;
		Host.Build(() => pause = BuildPauseMenu());
		Host.Frame();
		return pause;
	}

	[Fact]
	public void StepsPlayEvery0_48SecondsWhileMoving()
	{
		Footsteps steps = Make("Hero").AddComponent<Footsteps>();
		steps.audioSource = steps.gameObject.AddComponent<AudioSource>();
		steps.FootSteps = new[] { new AudioClip("step1"), new AudioClip("step2") };
		Host.Frame();
		Assert.Empty(steps.audioSource.played);
		Host.Axis("Vertical", 1);
		// Three steps in 1.1 s fit steps at about 0, 0.48 and 0.96 s. With the axis back at 0, no
		// more play.
		Host.Run(1.1f);
		Assert.Equal(3, steps.audioSource.played.Count);
		Host.Axis("Vertical", 0);
		Host.Run(1f);
		Assert.Equal(3, steps.audioSource.played.Count);
	}

	[Fact]
	public void SurfaceStepsPlayEvery0_4SecondsOnlyOnTheirSurface()
	{
		GameObject hero = Make("Hero");
		AudioSource source = hero.AddComponent<AudioSource>();
		Collider2D feet = hero.AddComponent<BoxCollider2D>();
		Footsteps_snow snow = hero.AddComponent<Footsteps_snow>();
		Footsteps_asphalt asphalt = hero.AddComponent<Footsteps_asphalt>();
		Footsteps_metall metall = hero.AddComponent<Footsteps_metall>();
		AudioClip snowStep = new AudioClip("snow"), asphaltStep = new AudioClip("asphalt"), metalStep = new AudioClip("metal");
		snow.audioSource = asphalt.audioSource = metall.audioSource = source;
		snow.FootSteps = new[] { snowStep };
		asphalt.FootSteps = new[] { asphaltStep };
		metall.FootSteps = new[] { metalStep };
		GameObject ground = Make("Snow");
		ground.tag = "Snow";
		BoxCollider2D snowCollider = ground.AddComponent<BoxCollider2D>();
		snowCollider.isTrigger = true;

		Host.Axis("Horizontal", 1);
		Host.Run(1f);
		Assert.Empty(source.played);
		// Moving off any tagged surface plays nothing. On snow, 1 s at 0.4 s spacing gives three
		// snow steps (about 0, 0.4 and 0.8 s) and no asphalt ones.
		Host.Touch(feet, snowCollider);
		Host.Run(1f);
		Assert.Equal(3, source.played.Count(c => c == snowStep));
		Assert.DoesNotContain(asphaltStep, source.played);
		// After leaving the snow, none of the three scripts plays, so the total stays at 3.
		Host.Untouch(feet, snowCollider);
		Host.Run(1f);
		Assert.Equal(3, source.played.Count);
	}

	[Fact]
	public void PauseTogglesTimeListenerAndScreen()
	{
		ZombieMain2Pause pause = PauseMenu();
		Assert.False(pause.pauseUI.activeSelf);
		// Pause stops time and audio and shows the menu, and Skip reverses all three.
		Host.Tap("Pause");
		Host.Frame();
		Assert.True(ZombieMain2Pause.isPause);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(pause.pauseUI.activeSelf);
		Host.Tap("Skip");
		Host.Frame();
		Assert.False(ZombieMain2Pause.isPause);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(pause.pauseUI.activeSelf);

		// Once the player is dead, Skip no more than Pause closes the menu.
		pause.isPlayerDead = true;
		// After death, resume is disabled and Skip leaves the menu open. The mute buttons then
		// relabel themselves.
		Host.Tap("Pause");
		Host.Frame();
		Assert.False(pause.resumeBut.interactable);
		Host.Tap("Skip");
		Host.Frame();
		Assert.True(ZombieMain2Pause.isPause);
		Assert.True(pause.pauseUI.activeSelf);

		pause.muteMusic();
		Assert.True(pause.audioSource.mute);
		Assert.Equal("Music: Off", pause.musicText.text);
		pause.muteAudio();
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("Sounds: Off", pause.audioText.text);
	}

	[Fact]
	public void RestartReloadsTheSceneAndClearsTheLevelKills()
	{
		ZombieMain2Pause pause = PauseMenu();
		PlayerPrefs.SetInt("LevelDeadZombies", 7);
		Host.Tap("Pause");
		Host.Frame();
		// Restart zeroes LevelDeadZombies, restores time scale 1 and reloads ZombieOutside1, so
		// the scene appears twice in Host.Loaded.
		pause.Restart();
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("LevelDeadZombies"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { "ZombieOutside1", "ZombieOutside1" }, Host.Loaded.ToArray());

		pause = PauseMenu("Final");
		// RestartWithParam also sets the named preference to 1 before reloading.
		pause.RestartWithParam("finalRestart");
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("finalRestart"));
		Assert.Equal("Final", Host.Loaded.Last());
	}

	[Fact]
	public void MainMenuAndQuitAskFirst()
	{
		ZombieMain2Pause pause = PauseMenu();
		// MainMenu only opens a confirm dialog, which Pause dismisses. Confirming loads Menu.
		pause.MainMenu();
		Assert.True(pause.dialogScreen.activeSelf);
		Assert.Equal(pause.mainMenuString, pause.dialogQuestion.text);
		Host.Tap("Pause");
		Host.Frame();
		Assert.False(pause.dialogScreen.activeSelf);
		pause.MainMenu();
		pause.submitQuitOrMainMenu();
		Host.Frame();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);

		pause = PauseMenu();
		// Confirming appQuit requests quit and resets Intro to 0.
		pause.appQuit();
		Assert.Equal(pause.quitString, pause.dialogQuestion.text);
		pause.submitQuitOrMainMenu();
		Assert.True(Application.quitRequested);
		Assert.Equal(0, PlayerPrefs.GetInt("Intro"));
	}

	[Fact]
	public void StartGuidePausesTheFirstFrameAndHandsOverOnPause()
	{
		ZombieMain2Pause pause = PauseMenu("test");
		GameObject realPauseScreen = null;
		Host.Build(() => {
			realPauseScreen = Make("RealPauseUI", null, false);
			// The guide pauses the scene on its first frame. The first Pause removes it and
			// unpauses, and only the second opens the real pause screen.
			Make("Guide").AddComponent<StartGuideScript>().pauseUI = realPauseScreen;
		});
		Host.Frame();
		Assert.True(ZombieMain2Pause.isPause);
		Assert.Equal(0f, Time.timeScale);
		Host.Tap("Pause");
		Host.Frame();
		Assert.Null(Find<StartGuideScript>());
		Assert.False(ZombieMain2Pause.isPause);
		Host.Tap("Pause");
		Host.Frame();
		Assert.True(realPauseScreen.activeSelf);
	}
}
