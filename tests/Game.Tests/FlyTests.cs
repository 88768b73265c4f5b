/*
 * Drives the two flight scenes and their end screen through the shared Host harness, checking
 * input, timing and saved-preference effects by assertion. Each builder (StartScene, FlyScene,
 * EndTexts) loads a scene by name and wires the components under test to hand-made objects inside
 * Host.Build. It then steps one frame before handing them back. Tests push taps, touches and
 * elapsed time through Host, then read component fields, static values on the hero types,
 * PlayerPrefs keys and the active scene name. FlyScene stores its objects in instance fields,
 * which the Fly tests read afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Scenes "FlyStart" and "Fly".
public class FlyTests : World
{
	/// <summary>
	/// Returns the start-scene hero and passes out the camera, wall and text holder it was wired
	/// to. The locals are filled inside the Build lambda and copied to the out parameters
	/// afterwards, because C# does not let a lambda assign an out parameter.
	/// </summary>
	HeroStartFly StartScene(out FlyStartCam cam, out GameObject wall, out GameObject texts)
	{
		Host.Load("FlyStart");
		HeroStartFly hero = null;
		FlyStartCam c = null;
		GameObject w = null, t = null;
		Host.Build(() => {
			BuildPauseMenu();
			GameObject h = Make("Hero");
			h.AddComponent<Animator>();
			h.AddComponent<BoxCollider2D>();
			hero = h.AddComponent<HeroStartFly>();
			hero.maxSpeed = 1;
			hero.animK = Make("Roof").AddComponent<Animator>();
			hero.Wall = w = Make("Wall");
			hero.Texts = t = Make("Texts");
			hero.fartUI = Make("Meter").transform;
			c = Make("Camera").AddComponent<FlyStartCam>();
			c.earthquakeAudio = c.gameObject.AddComponent<AudioSource>();
			c.launchAudio = Make("Launch").AddComponent<AudioSource>();
		});
		Host.Frame();
		cam = c; wall = w; texts = t;
		return hero;
	}

	[Fact]
	public void FireFillsTheMeterWhichDrainsAndIgnoresFireWhilePaused()
	{
		HeroStartFly hero = StartScene(out FlyStartCam cam, out GameObject wall, out GameObject texts);
		Host.Tap("Fire");
		Host.Frame();
		// One tap puts 5 into the static meter value, and the launch sound starts with it.
		Assert.Equal(5, HeroStartFly.curHealth);
		Assert.True(cam.launchAudio.isPlaying);
		// The meter drains: it is at most 1 after half a second, and exactly 0 after 0.2 s more,
		// with no earthquake sound once it is empty.
		Host.Run(0.5f);
		Assert.InRange(HeroStartFly.curHealth, 0, 1);
		Host.Run(0.2f);
		Assert.Equal(0, HeroStartFly.curHealth);
		Assert.False(cam.earthquakeAudio.isPlaying);

		// While paused, a further Fire leaves the meter at 0.
		Host.Tap("Pause");
		Host.Frame();
		Host.Tap("Fire");
		Host.Frame();
		Assert.Equal(0, HeroStartFly.curHealth);
	}

	[Fact]
	public void AFullMeterLaunchesTheHeroAndLoadsFly()
	{
		HeroStartFly hero = StartScene(out FlyStartCam cam, out GameObject wall, out GameObject texts);
		Vector3 camStart = cam.transform.position;
		bool shook = false;
		// The loop gives 21 taps, one per frame, which are enough to reach the asserted 100
		// despite the drain seen in the first test. shook records whether the camera left its
		// start position on any of those frames.
		for (int i = 0; i < 21; i++) { Host.Tap("Fire"); Host.Frame(); shook |= cam.transform.position != camStart; }
		Host.Frame();
		Assert.Equal(100, HeroStartFly.curHealth);
		Assert.False(texts.activeSelf);
		// Unity's overloaded == also reports a destroyed object as null, so this holds once the
		// wall is destroyed.
		Assert.True(wall == null);
		Assert.True(hero.animK.GetBool("opened"));
		Assert.True(shook);
		float y1 = hero.transform.position.y;
		Host.Run(0.5f);
		float y2 = hero.transform.position.y;
		Host.Run(0.5f);
		// The climb speeds up: the rise over the second half-second must exceed the rise over the
		// first.
		Assert.True(hero.transform.position.y - y2 > y2 - y1);
		Host.Run(3f);
		Assert.Equal("Fly", SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Handles to the Fly-scene objects, filled by FlyScene and read by the tests that call it.
	/// </summary>
	HeroBehaviorFly hero;
	Collider2D heroBody;
	Text text;
	FlyCam flyCam;

	void FlyScene()
	{
		Host.Load("Fly");
		Host.Build(() => {
			GameObject h = Make("Hero");
			h.AddComponent<Animator>();
			h.AddComponent<AudioSource>();
			h.AddComponent<Rigidbody2D>();
			heroBody = h.AddComponent<BoxCollider2D>();
			hero = h.AddComponent<HeroBehaviorFly>();
			hero.maxSpeed = 10;
			hero.blackout = Make("Blackout").AddComponent<Animator>();
			hero.handAnim = Make("Hand").AddComponent<Animator>();
			hero.handAnim.enabled = false;
			hero.mouth = Make("Mouth", null, false);
			hero.endText = Make("EndText", null, false);
			hero.text = text = Label("StartText", null, "Ready?");
			hero.fartUI = Make("Fuel").transform;
			hero.fartUIAll = Make("FuelAll");
			hero.cameraPoint = Make("CameraPoint").transform;
			// The win test later expects the camera at this point, as (0, 200, -10).
			hero.cameraPoint.position = new Vector3(0, 200);
			hero.takePeasAudio = new AudioClip("peas");
			hero.takeLuckyPeasAudio = new AudioClip("lucky");
			// The camera follows the hero through targ, and the hero holds the camera's transform
			// through mainCamera.
			flyCam = Make("Main Camera").AddComponent<FlyCam>();
			flyCam.targ = h;
			hero.mainCamera = flyCam.transform;
		});
		Host.Frame();
	}

	/// <summary>
	/// Makes a tagged trigger collider for Host.Touch, so a test can have the hero run into a
	/// Finish, NPCDestroy or GreenPeas object.
	/// </summary>
	Collider2D Thing(string tag)
	{
		GameObject g = Make(tag);
		g.tag = tag;
		Collider2D c = g.AddComponent<BoxCollider2D>();
		c.isTrigger = true;
		return c;
	}

	[Fact]
	public void CountdownSaysSteadyThenGo()
	{
		// Rus set to 1 makes the countdown use its Russian lines.
		PlayerPrefs.SetInt("Rus", 1);
		FlyScene();
		// Countdown as asserted: the first line by 1.1 s, the second by 2.1 s, and the text hidden
		// by 3.1 s, when the hero is already above y 10.
		Host.Run(1.1f);
		Assert.Equal("Внимание.", text.text);
		Host.Run(1f);
		Assert.Equal("МАРШ!", text.text);
		Host.Run(1f);
		Assert.False(text.enabled);
		Assert.True(hero.transform.position.y > 10);
	}

	[Fact]
	public void FuelBurnsDownAndGreenPeasRefillIt()
	{
		FlyScene();
		Host.Run(2.1f);
		// The x scale of fartUI is the fuel gauge. It is just under 10 at 2.1 s and about 5 at 3.6
		// s, so it burns roughly 5 / 1.5 ≈ 3.3 per second.
		Assert.InRange(hero.fartUI.localScale.x, 9.5f, 10f);
		Host.Run(1.5f);
		Assert.InRange(hero.fartUI.localScale.x, 4.5f, 5.5f);
		// Green peas raise the gauge from about 5 to between 8 and 9.3 within two frames of the
		// touch.
		Host.Touch(heroBody, Thing("GreenPeas"));
		Host.Frame();
		Host.Frame();
		Assert.InRange(hero.fartUI.localScale.x, 8f, 9.3f);
		// Three more seconds empty the gauge, and the animator's Fly flag drops with it.
		Host.Run(3f);
		Assert.Equal(0f, hero.fartUI.localScale.x);
		Assert.False(hero.GetComponent<Animator>().GetBool("Fly"));
		// Peas taken on an empty tank play the lucky clip and refill the gauge to 6.6, compared to
		// one decimal place.
		Host.Touch(heroBody, Thing("GreenPeas"));
		Host.Frame();
		Host.Frame();
		Assert.Contains(hero.takeLuckyPeasAudio, hero.GetComponent<AudioSource>().played);
		Assert.Equal(6.6f, hero.fartUI.localScale.x, 1);
	}

	[Fact]
	public void HittingNPCDestroyKillsAndFireReloadsFly()
	{
		FlyScene();
		Host.Run(3.1f);
		// Touching NPCDestroy turns the text back on with the restart prompt.
		Host.Touch(heroBody, Thing("NPCDestroy"));
		Host.Frame();
		Assert.True(text.enabled);
		Assert.Equal("Press \"Fire\" for restart", text.text);
		// Fire then reloads Fly, so the load log holds the first Fly load and the reload.
		TapBetweenSteps("Fire");
		Assert.Equal(new[] { "Fly", "Fly" }, Host.Loaded.ToArray());
	}

	[Fact]
	public void FinishFixesTheFuelAndThreeSecondsUpHighWin()
	{
		FlyScene();
		Host.Run(3.1f);
		// The Fly flag is still set ten seconds after Finish, while without Finish the fuel test
		// sees it drop within about 6.6 s.
		Host.Touch(heroBody, Thing("Finish"));
		Host.Run(10f);
		Assert.True(hero.GetComponent<Animator>().GetBool("Fly"));
		hero.transform.position = new Vector3(0, 179);
		// From y 179, the blackout is still off after 2.9 s and on after 3.1 s, and isWinner must
		// not be false.
		Host.Run(2.9f);
		Assert.False(HeroBehaviorFly.isWinner == false);
		Assert.False(hero.blackout.GetBool("Black"));
		Host.Run(0.2f);
		Assert.True(hero.blackout.GetBool("Black"));
		// After 0.8 s more, the camera sits on cameraPoint at z -10 and the whole fuel UI is
		// hidden. One second later, the hand animation, end text and mouth show.
		Host.Run(0.8f);
		Assert.Equal(new Vector3(0, 200, -10), flyCam.transform.position);
		Assert.False(hero.fartUIAll.activeSelf);
		Host.Run(1f);
		Assert.True(hero.handAnim.enabled);
		Assert.True(hero.endText.activeSelf);
		Assert.True(hero.mouth.activeSelf);
	}

	[Fact]
	public void CameraFollowsOnlyUpward()
	{
		FlyScene();
		Host.Run(2f);
		// After 2 s the camera sits 0.6 above the hero, compared to 3 decimals.
		Assert.Equal(hero.transform.position.y + 0.6f, flyCam.transform.position.y, 3);
		// With the hero component off, positions are set by hand and only the camera's reaction is
		// measured: a hero at y 30 puts the camera at 30.6.
		hero.enabled = false;
		hero.transform.position = new Vector3(0, 30);
		Host.Run(1.1f);
		Assert.Equal(30.6f, flyCam.transform.position.y, 3);
		// Once a sample is lower than the one before, the camera stays.
		hero.transform.position = new Vector3(0, 15);
		Host.Run(2.2f);
		float frozen = flyCam.transform.position.y;
		hero.transform.position = new Vector3(0, 5);
		Host.Run(0.5f);
		// frozen must exceed 5.6, the height that following the hero down to y 5 would give.
		Assert.Equal(frozen, flyCam.transform.position.y);
		Assert.True(frozen > 5.6f);
	}

	/// <summary>
	/// Builds the FlyEnd text runner with two English and two Russian lines and hidden reward
	/// objects, steps one frame and returns it.
	/// </summary>
	FlyEndTextsScript EndTexts()
	{
		Host.Load("FlyEnd");
		FlyEndTextsScript end = null;
		Host.Build(() => {
			GameObject g = Make("EndText");
			g.AddComponent<Text>();
			end = g.AddComponent<FlyEndTextsScript>();
			end.texts = new[] { "You flew.", "Far." };
			end.textsRus = new[] { "Ты улетел.", "Далеко." };
			end.blackout = Make("Blackout").AddComponent<Animator>();
			end.greenBoostGet = Make("GreenBoostGet", null, false);
			end.stageGet = Make("StageGet", null, false);
		});
		Host.Frame();
		return end;
	}

	/// <summary>
	/// Taps Fire and steps a frame before the next assert.
	/// </summary>
	void Fire()
	{
		Host.Tap("Fire");
		Host.Frame();
	}

	[Fact]
	public void FireShowsEachLineThenTheGreenBoostOnceThenMenu()
	{
		// With Rus at 1, the lines come from textsRus.
		PlayerPrefs.SetInt("Rus", 1);
		FlyEndTextsScript end = EndTexts();
		Fire();
		Assert.Equal("Ты улетел.", end.GetComponent<Text>().text);
		Fire();
		Assert.Equal("Далеко.", end.GetComponent<Text>().text);
		// A Fire past the last line starts the blackout. One second later the green boost shows
		// and GreenBoost is saved as 1.
		Fire();
		Assert.True(end.blackout.GetBool("Black"));
		Host.Run(1f);
		Assert.True(end.greenBoostGet.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("GreenBoost"));
		// The next Fire grants ACH_FLY and moves to Menu.
		Fire();
		Assert.Contains("ACH_FLY", Host.Achievements);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);

		// The green boost comes once: the next visit goes straight back to the menu.
		end = EndTexts();
		// GreenBoost is already 1 here, so the same taps and second leave greenBoostGet hidden.
		Fire(); Fire(); Fire();
		Host.Run(1f);
		Assert.False(end.greenBoostGet.activeSelf);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AHighTotalOpensMissionGoneSeriousFirst()
	{
		// A SumScore of 100000 puts the stage reward first: MGSOpen is saved and stageGet shows.
		// One Fire hides it, and a frame later the green boost follows.
		PlayerPrefs.SetInt("SumScore", 100000);
		FlyEndTextsScript end = EndTexts();
		Fire(); Fire(); Fire();
		Host.Run(1f);
		Assert.Equal(1, PlayerPrefs.GetInt("MGSOpen"));
		Assert.True(end.stageGet.activeSelf);
		Fire();
		Assert.False(end.stageGet.activeSelf);
		Host.Frame();
		Assert.True(end.greenBoostGet.activeSelf);
	}
}
