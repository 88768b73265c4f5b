/*
 * Tests for the ladder, the ending, the secrets, the secret room and the pause menu, all run
 * through Host loads, builds, contacts, Fire taps and simulated time. The ladder scenes use their
 * own climbing hero, built by LadderHero and tracked in climber and climberBody instead of the
 * common hero. PreLadder, Secret, SecretRoom and Pause each load their scene, build it, and return
 * the component under test. Several of them take an optional action that adds more objects in the
 * same build. PlayerPrefs carries state both into a test (secret keys, zombie flags) and out of it
 * (saved secrets, counts, levels), so assertions check stored keys as well as objects.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Mission Gone Serious: the ladder and the mantis, the ending, the secrets, the secret room and the
// pause menu.
public class MissionEndTests : MissionWorld
{
	SSBeh_new climber;
	Collider2D climberBody;

	/// <summary>
	/// The climber is tagged "Player" and carries a body, an Animator and a collider, which the
	/// climbing test reads back.
	/// </summary>
	void LadderHero()
	{
		GameObject h = Make("Skunk");
		h.tag = "Player";
		h.AddComponent<Rigidbody2D>();
		h.AddComponent<Animator>();
		climberBody = h.AddComponent<BoxCollider2D>();
		climber = h.AddComponent<SSBeh_new>();
	}

	/// <summary>
	/// The bounds are private, so reflection writes them. The camera's type must declare all four
	/// as private instance fields, or GetField returns null and SetValue throws.
	/// </summary>
	static void SetBounds(MonoBehaviour cam, float xMin, float xMax, float yMin, float yMax)
	{
		foreach (var b in new[] { ("xMin", xMin), ("xMax", xMax), ("yMin", yMin), ("yMax", yMax) })
			cam.GetType().GetField(b.Item1, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cam, b.Item2);
	}

	// The scene before the ladder: the hero, the ladder's block, its steps and its action area.
	ActionAreaLadder PreLadder(System.Action more = null)
	{
		// The steps start disabled so the climbing test can show that Fire enables them. more runs
		// before the ladder area is added, so its objects already exist when that area is wired.
		Host.Load("MGF_PRE_LADDER");
		ActionAreaLadder area = null;
		Host.Build(() => {
			LadderHero();
			Make("Ladder").AddComponent<BoxCollider2D>();
			LadderUp steps = Wire(Make("LadderSteps").AddComponent<LadderUp>());
			steps.FootSteps = new[] { new AudioClip("rung") };
			steps.enabled = false;
			more?.Invoke();
			area = Wire(Zone("LadderArea").gameObject.AddComponent<ActionAreaLadder>());
		});
		return area;
	}

	[Fact]
	public void FireAtTheLadderClimbsAndStepsSound()
	{
		ActionAreaLadder area = PreLadder();
		LadderUp steps = Find<LadderUp>();
		Collider2D block = Host.Objects.First(g => g.name == "Ladder").GetComponent<Collider2D>();
		Host.Touch(climberBody, area.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(area.presstext.activeSelf);
		Tap("Fire");
		Assert.True(ActionAreaLadder.climbing);
		Assert.True(steps.enabled);
		Assert.False(block.enabled);
		// Holding Vertical at 1 for 1.2 seconds puts the climber at x -0.805 with an upward speed
		// of 0.15, both checked to three decimals.
		Host.Axis("Vertical", 1);
		Host.Run(1.2f);
		Assert.Equal(-0.805f, climber.transform.position.x, 3);
		Assert.Equal(0.15f, climber.GetComponent<Rigidbody2D>().velocity.y, 3);
		Assert.True(climber.GetComponent<Animator>().GetBool("climb_up"));
		Assert.NotEmpty(steps.audioSource.played);
		// Leaving the area stops climbing and turns the ladder block back on.
		Host.Untouch(climberBody, area.GetComponent<Collider2D>());
		Host.Frame();
		Assert.False(ActionAreaLadder.climbing);
		Assert.True(block.enabled);
	}

	[Fact]
	public void TalkingToTheFaceKeepsTheLadderShut()
	{
		ActionAreaFaceNiga face = null;
		// The face zone is added through more, so it sits in the same scene as the ladder. While
		// its talk runs, Fire at the ladder does not start a climb.
		ActionAreaLadder area = PreLadder(() => face = Wire(Zone("Face").gameObject.AddComponent<ActionAreaFaceNiga>()));
		Host.Touch(climberBody, face.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(face.presstext.activeSelf);
		Tap("Fire");
		Assert.True(ActionAreaFaceNiga.talking);
		Assert.False(face.presstext.activeSelf);
		Host.Touch(climberBody, area.GetComponent<Collider2D>());
		Host.Frame();
		Tap("Fire");
		Assert.False(ActionAreaLadder.climbing);
	}

	[Fact]
	public void MeetingTheMantisRunsTheCodecTalkThenItsOwnTalkAfter100Seconds()
	{
		Host.Load("MGF_LADDER");
		EventTrigger meeting = null;
		MantisBeh mantis = null;
		TextBoxManager codecBox = null, mantisBox = null;
		anim_mgf_6 codec = null;
		Host.Build(() => {
			LadderHero();
			codecBox = Box<TextBoxManager>("Colonel: a mantis!\nSkunk: I see.");
			mantisBox = Box<TextBoxManager>("Mantis: time is up.");
			GameObject m = Make("Mantis");
			m.AddComponent<AudioSource>();
			m.AddComponent<Animator>();
			mantis = m.AddComponent<MantisBeh>();
			// Two patrol points, the second at x 0.5.
			mantis.Points = new[] { Make("M1").transform, Make("M2").transform };
			mantis.Points[1].position = new Vector3(0.5f, 0);
			mantis.normSpeed = 0.5f;
			meeting = Zone("Meeting").gameObject.AddComponent<EventTrigger>();
			meeting.mantis = m;
			meeting.mantisHp = Make("MantisHp");
			codec = Wire(Make("Codec6").AddComponent<anim_mgf_6>());
			codec.manager = codecBox;
			Make("MantisTalk").AddComponent<anim_talking_mantis>().manager = mantisBox;
		});
		Host.Frame();
		// The mantis stays hidden until the meeting zone is entered. The codec talk starts about 4
		// seconds later with the climber's speed at 0, and two taps close its two lines.
		Assert.False(meeting.mantis.activeSelf);
		Host.Touch(climberBody, meeting.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(meeting.mantis.activeSelf);
		Host.Run(4.1f);
		Assert.True(EventTrigger.isTalk);
		Assert.True(codec.codec.activeSelf);
		Assert.Equal(0f, climber.maxSpeed);
		Assert.True(TextBoxManager.isTalk);
		Tap("Fire");
		Tap("Fire");
		Host.Frame();
		Assert.True(anim_mgf_6.TalkCodecOver);
		Assert.False(EventTrigger.isTalk);
		Assert.False(codecBox.textBox.activeSelf);

		// At 99 seconds after the codec talk the mantis time is not over. By 100.2 seconds it is,
		// and its one-line talk opens and sets isTalk until a tap ends it.
		Host.Run(99f);
		Assert.False(MantisBeh.TimeIsOver);
		Assert.False(anim_talking_mantis.TalkOver);
		Host.Run(1.2f);
		Assert.True(MantisBeh.TimeIsOver);
		Assert.True(mantisBox.textBox.activeSelf);
		Assert.True(EventTrigger.isTalk);
		Tap("Fire");
		Host.Frame();
		Assert.True(anim_talking_mantis.TalkOver);
		Assert.False(EventTrigger.isTalk);
	}

	[Fact]
	public void TheLadderCameraStaysInBounds()
	{
		Host.Load("MGF_LADDER");
		Camer_Ladder cam = null;
		Host.Build(() => {
			LadderHero();
			Make("BackClone").tag = "backClone";
			cam = Make("Main Camera").AddComponent<Camer_Ladder>();
			cam.target = climber.transform;
		});
		// Bounds x from -1 to 1 and y from 0 to 10. A climber at (3,-2) clamps the camera to
		// (1,0), and one at (0.5,4) lies inside, so the camera sits on it.
		SetBounds(cam, -1, 1, 0, 10);
		climber.transform.position = new Vector3(3, -2);
		Host.Frame();
		Assert.Equal(new Vector2(1, 0), (Vector2)cam.transform.position);
		climber.transform.position = new Vector3(0.5f, 4);
		Host.Frame();
		Assert.Equal(new Vector2(0.5f, 4), (Vector2)cam.transform.position);
	}

	[Fact]
	public void HeroStepsSoundOnTheirSurfaceButNotWhileFarting()
	{
		Host.Load("MGF");
		ss_footsteps_ground ground = null;
		ss_footsteps_metall metal = null;
		ss_footsteps_snow snow = null;
		Host.Build(() => {
			Hero(new Vector3(0, 0));
			ground = Wire(hero.gameObject.AddComponent<ss_footsteps_ground>());
			metal = Wire(hero.gameObject.AddComponent<ss_footsteps_metall>());
			snow = Wire(hero.gameObject.AddComponent<ss_footsteps_snow>());
			foreach (dynamic steps in new MonoBehaviour[] { ground, metal, snow }) steps.FootSteps = new[] { new AudioClip("step") };
		});
		Collider2D asphalt = Zone("Asphalt");
		asphalt.tag = "Asphalt";
		// Walking with no surface under the hero plays nothing. On an "Asphalt" zone, one second
		// gives 2 or 3 ground steps and no snow steps.
		Host.Axis("Horizontal", 1);
		Host.Run(1f);
		Assert.Empty(ground.audioSource.played);
		Host.Touch(heroBody, asphalt);
		Host.Run(1f);
		Assert.InRange(ground.audioSource.played.Count, 2, 3);
		Assert.Empty(snow.audioSource.played);
		Host.Axis("Horizontal", 0);
		Host.Run(0.5f);
		int before = ground.audioSource.played.Count;
		// With the hero stopped, holding Vertical and tapping Fire adds no step sounds over 0.3
		// seconds.
		Host.Axis("Vertical", 1);
		Tap("Fire");
		Host.Run(0.3f);
		Assert.Equal(before, ground.audioSource.played.Count);
	}

	[Fact]
	public void TheEndingLoadsItsSecondPart26SecondsIn()
	{
		Host.Load("MGF_END");
		Host.Build(() => Make("End").AddComponent<anim_end_1>());
		// The scene is still MGF_END at 25.9 seconds and MGF_END2 by 26.1.
		Host.Run(25.9f);
		Assert.Equal("MGF_END", SceneManager.GetActiveScene().name);
		Host.Run(0.2f);
		Assert.Equal("MGF_END2", SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Builds the hero and a secret zone with its text label, then enters the zone so the next Fire
	/// tap acts on it.
	/// </summary>
	FRTSecretNew Secret(string scene)
	{
		Host.Load(scene);
		FRTSecretNew secret = null;
		Host.Build(() => {
			Hero(new Vector3(0, 0));
			secret = Zone("Secret").gameObject.AddComponent<FRTSecretNew>();
			secret.textObj = Label("SecretText", null).gameObject;
		});
		Host.Touch(heroBody, secret.GetComponent<Collider2D>());
		Host.Frame();
		return secret;
	}

	[Fact]
	public void FireAtASecretSavesItAndCountsTheOnesFound()
	{
		FRTSecretNew secret = Secret("MGF");
		// In MGF the secret is saved as secret1, and the label shows the English count until it
		// hides within 1.6 seconds.
		Tap("Fire");
		Assert.Equal(1, PlayerPrefs.GetInt("secret1"));
		Assert.Equal("1/3 secrets reached", secret.textObj.GetComponent<Text>().text);
		Host.Run(1.6f);
		Assert.False(secret.textObj.activeSelf);

		// Rus set to 1 makes the label Russian. PlayerPrefs keeps the earlier save, so MGF_UNDER
		// shows a count of 2, and MGF_BOSS completes secret1 to secret3.
		PlayerPrefs.SetInt("Rus", 1);
		secret = Secret("MGF_UNDER");
		Tap("Fire");
		Assert.Equal("2/3 секретов найдено", secret.textObj.GetComponent<Text>().text);
		secret = Secret("MGF_BOSS");
		Tap("Fire");
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "secret1", "secret2", "secret3" }.Select(PlayerPrefs.GetInt).ToArray());
	}

	[Fact]
	public void TheOlderSecretScriptSavesTheSceneSecretToo()
	{
		frt_secret secret = null;
		System.Action visit = () => {
			Host.Load("MGF_UNDER");
			Host.Build(() => {
				Hero(new Vector3(0, 0));
				secret = Wire(Zone("OldSecret").gameObject.AddComponent<frt_secret>());
			});
			Host.Touch(heroBody, secret.GetComponent<Collider2D>());
			Host.Frame();
		};
		// The first visit saves secret2, raises SecretScores to 1 and shows the text.
		visit();
		TapBetweenSteps("Fire");
		Assert.Equal(1, PlayerPrefs.GetInt("secret2"));
		Assert.Equal(1, PlayerPrefs.GetInt("SecretScores"));
		Assert.True(secret.textObj.activeSelf);

		// A secret is counted once, pressed again or found again on a later visit.
		Tap("Fire");
		Host.Frame();
		// A second tap and a reload of the scene with another tap leave SecretScores at 1.
		visit();
		Tap("Fire");
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("SecretScores"));
	}

	[Fact]
	public void WithAllThreeSecretsTheDoorShowsAndLeadsToTheSecretRoom()
	{
		// With all three keys set, the door swaps in the secret sprite, the man stays hidden, and
		// Fire at the door loads SecretRoom.
		foreach (string key in new[] { "secret1", "secret2", "secret3" }) PlayerPrefs.SetInt(key, 1);
		Host.Load("MGF_END2");
		backSwap door = null;
		secMan_trigger man = null;
		Host.Build(() => {
			Hero(new Vector3(0, 0));
			Make("back_ground_1").AddComponent<SpriteRenderer>();
			door = Wire(Zone("SecretDoor").gameObject.AddComponent<backSwap>());
			door.back_sec = new Sprite("secret door");
			man = Wire(Make("SecretMan").AddComponent<secMan_trigger>());
		});
		Host.Frame();
		Assert.False(man.niga.activeSelf);
		Assert.Equal("secret door", Host.Objects.First(g => g.name == "back_ground_1").GetComponent<SpriteRenderer>().sprite.name);
		Host.Touch(heroBody, door.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(door.presstext.activeSelf);
		Tap("Fire");
		Assert.Equal("SecretRoom", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void WithoutThemTheDoorStaysPlain()
	{
		// With only secret1 set, Fire at the door shows the man and the scene stays MGF_END2.
		PlayerPrefs.SetInt("secret1", 1);
		Host.Load("MGF_END2");
		backSwap door = null;
		secMan_trigger man = null;
		Host.Build(() => {
			Hero(new Vector3(0, 0));
			Make("back_ground_1").AddComponent<SpriteRenderer>();
			door = Wire(Zone("SecretDoor").gameObject.AddComponent<backSwap>());
			man = Wire(Make("SecretMan").AddComponent<secMan_trigger>());
		});
		Host.Touch(heroBody, door.GetComponent<Collider2D>());
		Host.Frame();
		Tap("Fire");
		Assert.True(man.niga.activeSelf);
		Assert.Equal("MGF_END2", SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// All eight room objects start inactive, so each test sees exactly which ones StartSecretLevel
	/// turns on. The camera starts on mgsPlayer.
	/// </summary>
	StartSecretLevel SecretRoom(System.Action more = null)
	{
		Host.Load("SecretRoom");
		StartSecretLevel room = null;
		Host.Build(() => {
			Hero(new Vector3(0, 0));
			zombieMainCam cam = Make("Main Camera").AddComponent<zombieMainCam>();
			room = Wire(Make("SecretStart").AddComponent<StartSecretLevel>());
			foreach (GameObject g in new[] { room.zombiePlayer, room.mgsPlayer, room.zombieSock, room.mgsSock, room.zombieDoorOpen, room.zombieDoorClosed, room.orangeWomen, room.colonel })
				g.SetActive(false);
			cam.person = room.mgsPlayer;
			more?.Invoke();
		});
		Host.Frame();
		return room;
	}

	[Fact]
	public void TheSecretRoomOpensInItsZombieFormAfterTheZombieDoor()
	{
		// With SecretZombie and PigKey set, the room opens in zombie form. It deletes both keys,
		// grants the achievement and moves the camera to the zombie player.
		PlayerPrefs.SetInt("SecretZombie", 1);
		PlayerPrefs.SetInt("PigKey", 1);
		StartSecretLevel room = SecretRoom();
		Assert.True(room.zombiePlayer.activeSelf);
		Assert.True(room.orangeWomen.activeSelf);
		Assert.False(room.colonel.activeSelf);
		Assert.False(PlayerPrefs.HasKey("PigKey"));
		Assert.False(PlayerPrefs.HasKey("SecretZombie"));
		Assert.Contains("ACH_SECRET_ZOMBIE", Host.Achievements);
		Assert.Same(room.zombiePlayer, Find<zombieMainCam>().person);
	}

	[Fact]
	public void TheSecretRoomOpensInItsMissionFormOtherwise()
	{
		// Without those keys the mission form shows, and the secret1 key is deleted.
		PlayerPrefs.SetInt("secret1", 1);
		StartSecretLevel room = SecretRoom();
		Assert.True(room.mgsPlayer.activeSelf);
		Assert.True(room.colonel.activeSelf);
		Assert.True(room.zombieDoorClosed.activeSelf);
		Assert.True(room.mgsSock.activeSelf);
		Assert.False(PlayerPrefs.HasKey("secret1"));
	}

	[Fact]
	public void TheTalkerCyclesItsLinesOnFire()
	{
		SecretTalks talker = null;
		SecretRoom(() => {
			talker = Zone("Talker").gameObject.AddComponent<SecretTalks>();
			talker.textBox = Make("TalkBox");
			Label("Text", talker.textBox.transform);
			talker.textMassive = new[] { "One.", "Two." };
		});
		// Entering shows the first line. Each Fire moves to the next line and wraps from the last
		// to the first, and leaving hides the box.
		Host.Touch(heroBody, talker.GetComponent<Collider2D>());
		Host.Frame();
		Text text = talker.textBox.GetComponentInChildren<Text>();
		Assert.Equal("One.", text.text);
		Tap("Fire");
		Assert.Equal("Two.", text.text);
		Tap("Fire");
		Assert.Equal("One.", text.text);
		Host.Untouch(heroBody, talker.GetComponent<Collider2D>());
		Host.Frame();
		Assert.False(talker.textBox.activeSelf);
	}

	[Fact]
	public void AfterTheColonelsTalkFireInTheDanceAreaLoadsTheSecretEnding()
	{
		colone_secret_talk colonel = null;
		MGF_dancearea dance = null;
		TextBoxManager box = null;
		SecretRoom(() => {
			box = Box<TextBoxManager>("Colonel: you found me.\nColonel: dance.");
			colonel = Wire(Zone("Colonel").gameObject.AddComponent<colone_secret_talk>());
			Make("ColonelTalk").AddComponent<mgf_secret_colonel_talk_1>().manager = box;
			dance = Wire(Zone("DanceArea").gameObject.AddComponent<MGF_dancearea>());
		});
		Host.Touch(heroBody, dance.GetComponent<Collider2D>());
		Host.Frame();
		// Before the colonel's talk, Fire in the dance area does not start the dance.
		Tap("Fire");
		Assert.False(dance.dance);
		Host.Untouch(heroBody, dance.GetComponent<Collider2D>());
		Host.Touch(heroBody, colonel.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(colonel.presstext.activeSelf);
		// The colonel's talk opens on the next frame and two taps end its two lines. After that,
		// Fire in the dance area turns the blur on, and MGF_SECRET_END loads within 2.1 seconds.
		Tap("Fire");
		Assert.True(colone_secret_talk.talking);
		Host.Frame();
		Assert.True(box.textBox.activeSelf);
		Tap("Fire");
		Tap("Fire");
		Host.Frame();
		Assert.True(mgf_secret_colonel_talk_1.endTalk);
		Host.Touch(heroBody, dance.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(dance.presstext.activeSelf);
		Tap("Fire");
		Assert.True(dance.blur.GetComponent<Animator>().GetBool("on"));
		Host.Run(2.1f);
		Assert.Equal("MGF_SECRET_END", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheSecretEndingRunsItsTalksAndDanceThenTheMenu75SecondsAfterTheEnd()
	{
		Host.Load("MGF_SECRET_END");
		secretTimer timer = null;
		TextBoxManager first = null;
		TextBoxManager2 second = null;
		anim_talking_secret_ending_1 talk1 = null;
		Host.Build(() => {
			first = Box<TextBoxManager>("Skunk: we did it.");
			second = Box<TextBoxManager2>("Skunk: one more dance.");
			timer = Wire(Make("SecretTimer").AddComponent<secretTimer>());
			talk1 = Wire(Make("Talk1").AddComponent<anim_talking_secret_ending_1>());
			Wire(Make("Talk2").AddComponent<anim_talking_secret_ending_2>());
		});
		// The achievement is granted on the first frame. The first talk opens at 2.1 seconds, and
		// ending it starts the dance.
		Host.Frame();
		Assert.Contains("ACH_SECRET_MSF", Host.Achievements);
		Host.Run(2.1f);
		Assert.True(first.textBox.activeSelf);
		Tap("Fire");
		Host.Frame();
		Assert.True(secretTimer.letsDance);
		Assert.True(talk1.skunk.GetComponent<Animator>().GetBool("dance"));
		// The second talk starts 21 seconds later. After it ends, the end object shows 10.1
		// seconds on and the menu loads 65 seconds after that, 75.1 seconds in all.
		Host.Run(21f);
		Assert.True(secretTimer.letstalk2);
		Assert.True(second.textBox.activeSelf);
		Tap("Fire");
		Host.Frame();
		Assert.True(anim_talking_secret_ending_2.end);
		Host.Run(10.1f);
		Assert.True(timer.end.activeSelf);
		Host.Run(65f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	pauseMGF Pause(out AudioSource music, out musicPause follower)
	{
		Host.Load("MGF");
		pauseMGF pause = null;
		AudioSource m = null;
		musicPause f = null;
		Host.Build(() => {
			Hero(new Vector3(0, 0));
			pause = Wire(Make("PauseMGF").AddComponent<pauseMGF>());
			// The music source is taken from the pause component so tests can check its mute
			// state.
			m = pause.musicSource;
			f = Wire(Make("MusicPause").AddComponent<musicPause>());
			Wire(Make("SoundMuter").AddComponent<soundMuter>());
		});
		Host.Frame();
		music = m;
		follower = f;
		return pause;
	}

	[Fact]
	public void PauseTogglesTheScreenAndTimeAndTheSoundsFollow()
	{
		pauseMGF pause = Pause(out AudioSource music, out musicPause follower);
		// The follower's source is started so the test can see pausing stop it and Resume restart
		// it.
		follower.src.Play();
		Tap("Pause");
		Host.Frame();
		Assert.True(pauseMGF.paused);
		Assert.True(pause.pauseUI.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(follower.src.isPlaying);
		pause.Resume();
		Host.Frame();
		Assert.False(pause.pauseUI.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(follower.src.isPlaying);
	}

	[Fact]
	public void MainMenuFromThePauseScreenLeavesThePause()
	{
		pauseMGF pause = Pause(out AudioSource music, out musicPause follower);
		Tap("Pause");
		Host.Frame();
		// MainMenu loads Menu with time scale back at 1. Loading MGF again starts with the pause
		// screen hidden.
		pause.MainMenu();
		Host.Frame();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal(1f, Time.timeScale);
		pause = Pause(out music, out follower);
		Assert.False(pause.pauseUI.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseIsRefusedDuringATalkOrAQuake()
	{
		pauseMGF pause = Pause(out AudioSource music, out musicPause follower);
		// The static talk and quake flags are set directly; either one alone makes the Pause tap
		// do nothing.
		TextBoxManager3.isTalk = true;
		Tap("Pause");
		Assert.False(pauseMGF.paused);
		TextBoxManager3.isTalk = false;
		Camera_boss.isQuake = true;
		Tap("Pause");
		Assert.False(pauseMGF.paused);
	}

	[Fact]
	public void PauseMenuButtonsDoWhatTheySay()
	{
		pauseMGF pause = Pause(out AudioSource music, out musicPause follower);
		// Sound sets the listener volume to 0 and muteMusic mutes the music, each updating its
		// label.
		pause.Sound();
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("Sounds: Off", pause.soundText.text);
		pause.muteMusic();
		Assert.True(music.mute);
		Assert.Equal("Music: Off", pause.musicText.text);
		Tap("Pause");
		// Restart after pausing unpauses and reloads MGF, so Host.Loaded lists MGF twice: once
		// from Pause and once from Restart.
		pause.Restart();
		Host.Frame();
		Assert.False(pauseMGF.paused);
		Assert.Equal(new[] { "MGF", "MGF" }, Host.Loaded.ToArray());

		pause = Pause(out music, out follower);
		// Time scale is forced to 0 to show that MainMenu restores it to 1 even without a pause
		// tap.
		Time.timeScale = 0;
		pause.MainMenu();
		Host.Frame();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal(1f, Time.timeScale);

		pause = Pause(out music, out follower);
		pause.Quit();
		Assert.True(Application.quitRequested);
	}
}
