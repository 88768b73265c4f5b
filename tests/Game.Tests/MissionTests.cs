/*
 * Drives the main stealth scenes through a scripted host. Host.Load picks a scene and Host.Build
 * creates objects inside it. Host.Frame, Host.Run, Host.Tap, Host.Axis and Host.Touch then advance
 * time, press buttons, move axes and raise contacts before each assertion. MissionWorld supplies
 * the hero, codec text boxes, trigger zones and a tap-then-frame helper, and MissionTests builds
 * level setup, patrolling guards and the elevator ride on top of them. Timed behaviour is checked
 * by running just short of and just past each expected moment.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Mission Gone Serious, first half: intro, the hero, guards and alarm, codec calls, the elevator
// and the Liquid scene.
public abstract class MissionWorld : World
{
	/// <summary>
	/// hero is the behaviour under test. heroBody is its collider, passed to Host.Touch and
	/// Host.Untouch whenever a test needs the hero to enter or leave a trigger.
	/// </summary>
	protected HeroBehaviorMGF hero;
	protected Collider2D heroBody;

	// A codec text box of type T holding these lines.
	protected static T Box<T>(string lines) where T : MonoBehaviour
	{
		GameObject g = Make(typeof(T).Name);
		T box = g.AddComponent<T>();
		// The text-box managers used here share the field names textBox, theText and textfile but
		// no shown common type, so the fields are set through dynamic. A T without them fails at
		// run time with a binder exception, not at compile time. Each "\n" in lines starts a new
		// line, and the tests count Fire taps against that line count.
		dynamic d = box;
		d.textBox = Make("Box", g.transform);
		d.theText = Label("Text", g.transform);
		d.textfile = new TextAsset(lines);
		return box;
	}

	protected void Hero(Vector3 at)
	{
		GameObject h = Make("Solid Skunk1");
		h.tag = "Player";
		// The Player tag and layer are set before the behaviour is added and wired, together with
		// a body, renderer, animator and a 0.16 by 0.3 box collider.
		h.layer = LayerMask.NameToLayer("Player");
		h.transform.position = at;
		h.AddComponent<Rigidbody2D>();
		h.AddComponent<SpriteRenderer>();
		h.AddComponent<Animator>();
		heroBody = h.AddComponent<BoxCollider2D>();
		((BoxCollider2D)heroBody).size = new Vector2(0.16f, 0.3f);
		hero = Wire(h.AddComponent<HeroBehaviorMGF>());
		hero.DieAudio.enabled = false;
		// Twelve is the baseline the damage tests count down from. One bullet leaves 11, and a
		// later laser hit leaves 9.
		hero.maxHealth = 12;
		h.AddComponent<playerAttackMGF>();
	}

	protected static Collider2D Zone(string name, bool trigger = true)
	{
		// Returns a bare box collider, a trigger unless asked otherwise. Callers add any behaviour
		// they need to its game object.
		Collider2D c = Make(name).AddComponent<BoxCollider2D>();
		c.isTrigger = trigger;
		return c;
	}

	protected void Tap(string button)
	{
		Host.Tap(button);
		// The extra frame after the press lets the input be read before the caller asserts.
		Host.Frame();
	}
}

public class MissionTests : MissionWorld
{

	// The "MGF" scene with its hero and alarm.
	void MainLevel(Vector3 at, System.Action more = null)
	{
		Host.Load("MGF");
		// The extra setup in more runs in the same build as the hero and alarm, so anything it
		// adds exists alongside them. The closing Host.Frame lets everything update once before
		// the test acts.
		Host.Build(() => {
			Hero(at);
			Make("Alarm").AddComponent<AlarmMGF>();
			more?.Invoke();
		});
		Host.Frame();
	}

	[Fact]
	public void LogoShowsTheSkipHintFrom7To12AndLoadsTheRadioAt48()
	{
		// With the Rus preference at 1, the quote must start with the Russian text. Timings: the
		// skip hint is on by 7.1 s and gone by 12.1 s, and the radio scene is active by 48.1 s
		// (7.1 + 5 + 36).
		PlayerPrefs.SetInt("Rus", 1);
		Host.Load("MGF_logo");
		MGF_logo_script logo = null;
		Host.Build(() => logo = Wire(Make("Logo").AddComponent<MGF_logo_script>()));
		Host.Frame();
		Assert.StartsWith("Ядерное оружие", logo.citia.text);
		Host.Run(7.1f);
		Assert.True(logo.Skip_Text.activeSelf);
		Host.Run(5f);
		Assert.False(logo.Skip_Text.activeSelf);
		Host.Run(36f);
		Assert.Equal("MGF_0_V", SceneManager.GetActiveScene().name);

		// A second load checks that Skip reaches the radio scene at once instead of waiting out
		// the timer.
		Host.Load("MGF_logo");
		Host.Build(() => Wire(Make("Logo").AddComponent<MGF_logo_script>()));
		Host.Frame();
		Tap("Skip");
		Assert.Equal("MGF_0_V", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void RadioTalkOpensAt2SecondsFollowsTheSpeakerAndLoadsMGF()
	{
		Host.Load("MGF_0_V");
		anim_mgf_0 radio = null;
		TextBoxManager box = null;
		Host.Build(() => {
			box = Box<TextBoxManager>("Skunk here.\nSkunk again.\nColonel speaking.\nStill the colonel.\nSkunk.\nOver.");
			GameObject r = Make("Radio");
			r.AddComponent<Animator>();
			radio = Wire(r.AddComponent<anim_mgf_0>());
		});
		// The box must open between 1.9 and 2.1 s. The first line is read one second later.
		Host.Run(1.9f);
		Assert.False(box.textBox.activeSelf);
		Host.Run(0.2f);
		Assert.True(box.textBox.activeSelf);
		Assert.True(TextBoxManager.isTalk);
		Host.Run(1f);
		Assert.Equal("Skunk here.", box.theText.text);
		Assert.True(radio.codec_sk1.GetComponent<Animator>().GetBool("SkunkTalk"));
		Tap("Fire");
		Tap("Fire");
		Host.Frame();
		Assert.Equal("Colonel speaking.", box.theText.text);
		Assert.True(radio.codec_colon1.GetComponent<Animator>().GetBool("ColonelTalk"));
		Assert.True(radio.Text_Colonel.activeSelf);
		Assert.NotEmpty(radio.voiceSource.played);
		for (int i = 0; i < 3; i++) Tap("Fire");
		Assert.Equal("Over.", box.theText.text);
		Assert.True(radio.Text_Colonel.activeSelf);
		Tap("Fire");
		Host.Frame();
		Assert.Equal("MGF", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AxesMoveTheHeroAndTheScreenIndexFollowsX()
	{
		MainLevel(new Vector3(0, 0));
		// A full horizontal axis gives velocity (1, 0). Adding -1 vertically gives (0.7071,
		// -0.7071), the same unit length split over both axes (1/√2 ≈ 0.7071). Moving the
		// transform directly then checks the static screen index: x 2 gives screen 2 and x 12
		// gives screen 5.
		Host.Axis("Horizontal", 1);
		Host.Frame();
		Assert.Equal(new Vector2(1, 0), hero.GetComponent<Rigidbody2D>().velocity);
		Host.Axis("Vertical", -1);
		Host.Frame();
		Assert.Equal(new Vector2(0.7071f, -0.7071f), hero.GetComponent<Rigidbody2D>().velocity);
		Host.Axis("Vertical", 0);
		hero.transform.position = new Vector3(2, 0);
		Host.Frame();
		Assert.Equal(2, HeroBehaviorMGF.ggScreenNow);
		hero.transform.position = new Vector3(12, 0);
		Host.Frame();
		Assert.Equal(5, HeroBehaviorMGF.ggScreenNow);
	}

	[Fact]
	public void AreaTriggersMoveCameraAndHeroOneScreen()
	{
		MainLevel(new Vector3(1.4f, 0));
		NextAreaTriggerEnter next = null;
		PrevAreaTriggerEnter prev = null;
		NextAreaTriggerEnterVERT up = null;
		Host.Build(() => {
			next = Zone("Next").gameObject.AddComponent<NextAreaTriggerEnter>();
			prev = Zone("Prev").gameObject.AddComponent<PrevAreaTriggerEnter>();
			up = Zone("Up").gameObject.AddComponent<NextAreaTriggerEnterVERT>();
			next.mainCamera = prev.mainCamera = up.mainCamera = hero.mainCamera;
			next.GG = prev.GG = up.GG = hero.gameObject;
		});
		// The next trigger shifts the camera 3 units right and moves the hero from x 1.4 to 1.65.
		// The previous trigger moves the camera back to 0. The vertical trigger lifts the camera
		// by 3 and leaves the hero near y 1.45.
		Host.Touch(heroBody, next.GetComponent<Collider2D>());
		Host.Frame();
		Assert.Equal(new Vector3(3, 0, -10), hero.mainCamera.transform.position);
		Assert.Equal(1.65f, hero.transform.position.x, 3);
		Host.Touch(heroBody, prev.GetComponent<Collider2D>());
		Host.Frame();
		Assert.Equal(new Vector3(0, 0, -10), hero.mainCamera.transform.position);
		Host.Touch(heroBody, up.GetComponent<Collider2D>());
		Host.Frame();
		Assert.Equal(new Vector3(0, 3, -10), hero.mainCamera.transform.position);
		Assert.Equal(1.45f, hero.transform.position.y, 1);
		hero.mainCamera.transform.position = new Vector3(3, 0, -10);
		// The Untouch is needed so the second Touch counts as a fresh entry. The result (3, 3,
		// -10) shows the vertical move keeps the camera's x.
		Host.Untouch(heroBody, up.GetComponent<Collider2D>());
		Host.Frame();
		Host.Touch(heroBody, up.GetComponent<Collider2D>());
		Host.Frame();
		Assert.Equal(new Vector3(3, 3, -10), hero.mainCamera.transform.position);
	}

	[Fact]
	public void FireAtTheConsoleStartsTheElevatorOnlyWithoutAlarm()
	{
		MainLevel(new Vector3(0, 0));
		Host.Touch(heroBody, Zone("ActionArea"));
		Host.Frame();
		// While watched is set, Fire at the console only shows panelElevatorOFF, which clears by
		// 5.2 s.
		RookieWatchTrigger.watched = true;
		Host.Frame();
		TapBetweenSteps("Fire");
		Assert.True(hero.panelElevatorOFF.activeSelf);
		Assert.False(hero.elevatorOn);
		Host.Run(5.2f);
		Assert.False(hero.panelElevatorOFF.activeSelf);

		// Setting timeAlarm to 0.01 and stepping a frame leaves Alarm false. Fire then starts the
		// elevator, bok shows by 1.2 s, and 4.5 s later progress 1 is saved and MGF_EL_BEGIN
		// loads.
		AlarmMGF.timeAlarm = 0.01f;
		Host.Frame();
		Assert.False(AlarmMGF.Alarm);
		Host.Run(0.6f);
		TapBetweenSteps("Fire");
		Assert.True(hero.elevatorOn);
		Assert.True(hero.panelElevatorGo.activeSelf);
		Host.Run(1.2f);
		Assert.True(hero.bok.activeSelf);
		Host.Run(4.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("MGFLevels"));
		Assert.Equal("MGF_EL_BEGIN", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void CompleteLevelSavesProgressAndLoadsTheNextScene()
	{
		PlayerPrefs.SetInt("MGFLevels", 1);
		MainLevel(new Vector3(0, 0));
		// Starting from progress 1, touching completeLevel raises it to 2 and loads MGF_PRE_UNDER.
		Host.Touch(heroBody, Zone("completeLevel"));
		Host.Frame();
		Assert.Equal(2, PlayerPrefs.GetInt("MGFLevels"));
		Assert.Equal("MGF_PRE_UNDER", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void BulletsAndLasersHurtWithTwoSecondsOfBlinkingAndDeathShowsThePanel()
	{
		MainLevel(new Vector3(0, 0));
		GameObject bullet = Make("Bullet");
		bullet.AddComponent<RookieBullet>();
		Host.Touch(heroBody, Zone("BulletBody").gameObject.GetComponent<Collider2D>());
		Collider2D bulletCollider = bullet.AddComponent<BoxCollider2D>();
		bulletCollider.isTrigger = true;
		// The bullet's contact takes 1 of 12 health and destroys the bullet. The next frame puts
		// the hero at z -20 with god set.
		Host.Touch(bulletCollider, heroBody);
		Host.Frame();
		Assert.Equal(11, hero.curHealth);
		Assert.True(bullet == null);
		Host.Frame();
		Assert.Equal(-20f, hero.transform.position.z);
		Assert.True(hero.god);

		GameObject laser = Make("Laser");
		laser.AddComponent<LaserTriggerScript>();
		Collider2D beam = laser.AddComponent<BoxCollider2D>();
		beam.isTrigger = true;
		// A laser contact while god is set leaves health at 11. Once god clears after 2.1 s, a
		// fresh contact takes 2, leaving 9.
		Host.Touch(beam, heroBody);
		Host.Frame();
		Assert.Equal(11, hero.curHealth);
		Host.Untouch(beam, heroBody);
		Host.Run(2.1f);
		Assert.False(hero.god);
		Host.Touch(beam, heroBody);
		Host.Frame();
		Assert.Equal(9, hero.curHealth);

		// Zero health sets GGdied by 2.9 s, while the death panel and the Die animation flag wait
		// until 3.1 s.
		hero.curHealth = 0;
		Host.Run(2.9f);
		Assert.True(HeroBehaviorMGF.GGdied);
		Assert.False(hero.panelDie.activeSelf);
		Host.Run(0.2f);
		Assert.True(hero.panelDie.activeSelf);
		Assert.True(hero.GetComponent<Animator>().GetBool("Die"));
	}

	[Fact]
	public void GasSlowsTheHeroFor8Seconds()
	{
		MainLevel(new Vector3(0, 0));
		// With isGased set, a full axis gives speed 0.7 instead of 1 and sets the Frozen flag.
		// Eight seconds later the speed is back to 1.
		HeroBehaviorMGF.isGased = true;
		Host.Axis("Horizontal", 1);
		Host.Run(0.1f);
		Assert.Equal(0.7f, hero.GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.True(hero.GetComponent<Animator>().GetBool("Frozen"));
		Host.Run(8f);
		Assert.Equal(1f, hero.GetComponent<Rigidbody2D>().velocity.x, 3);
	}

	[Fact]
	public void FartHoldsTheHeroAndHitsTheGuardsInReach()
	{
		MainLevel(new Vector3(0, 0));
		RookieBehavior near = Guard(new Vector3(0.2f, 0));
		RookieBehavior far = Guard(new Vector3(1.2f, 0));
		Host.Frame();
		// Fire with the axis held keeps the hero at speed 0 while attacking. The guard at 0.2
		// loses 1 of its 5 health, and the one at 1.2 keeps all 5. By 0.6 s the attack ends and
		// speed 1 returns.
		Host.Axis("Horizontal", 1);
		Tap("Fire");
		Host.Frame();
		Assert.True(hero.GetComponent<playerAttackMGF>().attacking);
		Assert.Equal(0f, hero.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal(4, near.curHealth);
		Assert.Equal(5, far.curHealth);
		Host.Run(0.6f);
		Assert.False(hero.GetComponent<playerAttackMGF>().attacking);
		Assert.Equal(1f, hero.GetComponent<Rigidbody2D>().velocity.x);
	}

	// A guard patrolling between two points, with its sight lines toward x + 1.
	RookieBehavior Guard(Vector3 at)
	{
		RookieBehavior rookie = null;
		Host.Build(() => {
			GameObject g = Make("Rookie");
			g.tag = "NPC";
			g.transform.position = at;
			g.AddComponent<Rigidbody2D>();
			g.AddComponent<SpriteRenderer>();
			g.AddComponent<Animator>();
			g.AddComponent<BoxCollider2D>().isTrigger = true;
			g.AddComponent<AILerp>().speed = 1f;
			rookie = Wire(g.AddComponent<RookieBehavior>());
			// Point B sits 0.4 above point A at the guard's start, so the patrol runs straight up
			// and down.
			rookie.Points = new[] { Make("PointA").transform, Make("PointB").transform };
			rookie.Points[0].position = at;
			rookie.Points[1].position = at + new Vector3(0, 0.4f);
			rookie.Distance = 0.01f;
			rookie.MaxSpeed = 1f;
			rookie.shootInterval = 1f;
			rookie.bulletSpeed = 2f;
			rookie.audioGunshot = new[] { new AudioClip("shot") };
			rookie.audioPunch = new[] { new AudioClip("punch") };
			// Every ray starts at the guard's origin and ends one unit right of it. A hero at x
			// 0.6 is inside that span for a guard at 0, while one at (-3, 3) is far outside.
			foreach (Transform t in new[] { rookie.RayStart, rookie.RayStart1, rookie.RayStart2 }) { t.SetParent(g.transform); t.localPosition = Vector3.zero; }
			foreach (Transform t in new[] { rookie.RayEnd, rookie.RayEnd1, rookie.RayEnd2 }) { t.SetParent(g.transform); t.localPosition = new Vector3(1, 0); }
			rookie.shootPoint.SetParent(g.transform);
			rookie.shootPoint.localPosition = Vector3.zero;
			// The guard's bullet is a prefab with a body, a trigger collider and RookieBullet.
			// Tests find a fired copy through Find<RookieBullet> and read its velocity.
			GameObject bullet = Host.Prefab("RookieBullet");
			bullet.AddComponent<Rigidbody2D>();
			bullet.AddComponent<BoxCollider2D>().isTrigger = true;
			bullet.AddComponent<RookieBullet>();
			rookie.bullet = bullet;
		});
		return rookie;
	}

	[Fact]
	public void GuardsPatrolTheirPoints()
	{
		MainLevel(new Vector3(-3, 3));
		RookieBehavior rookie = Guard(new Vector3(0, 0));
		// With the hero out of sight the guard only patrols, and after 5.7 s it stands at point B,
		// y 0.4.
		Host.Run(5.2f);
		Host.Run(0.5f);
		Assert.Equal(0.4f, rookie.transform.position.y, 2);
	}

	[Fact]
	public void AGuardSeeingTheHeroInAWatchZoneRaisesAnAlarmThatCountsDownAndEnds()
	{
		RookieBehavior rookie = null;
		RookieWatchTrigger watch = null;
		cam_music music = null;
		LaserScript lasers = null;
		MainLevel(new Vector3(0.6f, 0), () => {
			rookie = Guard(new Vector3(0, 0));
			watch = Zone("WatchZone").gameObject.AddComponent<RookieWatchTrigger>();
			music = Wire(Make("Music").AddComponent<cam_music>());
			lasers = Wire(Make("Lasers").AddComponent<LaserScript>());
		});
		// By 2.5 s the first laser is on and the single guard is counted. Entering the watch zone
		// takes two frames before the third ray reports a hit, the alarm is raised and the alert
		// track plays.
		Host.Run(2.5f);
		Assert.True(lasers.laser1.activeSelf);
		Assert.Equal(1, AlarmMGF.RookieCount);
		Host.Touch(heroBody, watch.GetComponent<Collider2D>());
		Host.Frame();
		Host.Frame();
		Assert.True(rookie.RayZapaleno2);
		Assert.True(RookieWatchTrigger.watched);
		Assert.True(AlarmMGF.Alarm);
		Assert.Equal("alert", music.audioSource.clip.name);
		// The alarm holds the cycle, so the lasers keep their state.
		Host.Run(1f);
		Assert.True(lasers.laser1.activeSelf);
		Assert.True(lasers.laser5.activeSelf);

		// Leaving the zone lets timeAlarm count down, and it sits between 98 and 99 a second
		// later. Cutting it to 0.5 ends the alarm and clears watched within 0.6 s, and the peace
		// track returns on the next frame.
		Host.Untouch(heroBody, watch.GetComponent<Collider2D>());
		Host.Run(1f);
		Assert.InRange(AlarmMGF.timeAlarm, 98f, 99f);
		AlarmMGF.timeAlarm = 0.5f;
		Host.Run(0.6f);
		Assert.False(AlarmMGF.Alarm);
		Assert.False(RookieWatchTrigger.watched);
		Host.Frame();
		Assert.Equal("peace", music.audioSource.clip.name);
	}

	[Fact]
	public void WallsBlockTheGuardsSight()
	{
		MainLevel(new Vector3(0.6f, 0));
		RookieBehavior rookie = Guard(new Vector3(0, 0));
		Host.Build(() => {
			GameObject wall = Make("Wall");
			wall.layer = LayerMask.NameToLayer("MGF_Blocks");
			// The wall's 0.1-wide collider at x 0.3 spans 0.25 to 0.35. That lies across the ray
			// from the guard at 0 to its end at 1, with the hero at 0.6 behind it.
			wall.transform.position = new Vector3(0.3f, 0);
			wall.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 1);
		});
		Host.Run(0.5f);
		Assert.False(rookie.RayZapaleno2);
	}

	[Fact]
	public void AFartedGuardChasesShootsPunchesAndFallsAfterFiveHits()
	{
		RookieBehavior rookie = null;
		MainLevel(new Vector3(-1f, 0.2f), () => rookie = Guard(new Vector3(0, 0)));
		// One hit takes the guard from 5 to 4 health and sets the shared attackMode.
		rookie.Damage(1);
		Assert.Equal(4, rookie.curHealth);
		Assert.True(RookieBehavior.attackMode);
		// Stunned for 1.5 s, then the alert for 2 s, then the chase.
		Host.Run(3.8f);
		// At 3.8 s, 0.3 s past the stun and alert, AILerp is on and targets the hero at x -1.
		// After 0.3 s more, the guard has moved past x -0.2.
		Assert.True(rookie.attentionSprite.activeSelf == false);
		Assert.True(rookie.GetComponent<AILerp>().enabled);
		Assert.Same(hero.transform, rookie.GetComponent<AILerp>().target);
		Host.Run(0.3f);
		Assert.True(rookie.transform.position.x < -0.2f);
		Host.Run(1.5f);
		// Within shooting range it fires at the hero.
		rookie.transform.position = hero.transform.position + new Vector3(0.4f, 0);
		Host.Frame();
		Assert.NotEmpty(rookie.sourceGunshot.played);
		Assert.True(Find<RookieBullet>().GetComponent<Rigidbody2D>().velocity.x < 0);
		// At 0.1 units the guard switches to melee (isMAtt), and the hero drops below 12 health.
		rookie.transform.position = hero.transform.position + new Vector3(0.1f, 0);
		Host.Run(1f);
		Assert.True(rookie.isMAtt);
		Assert.True(hero.curHealth < 12);

		// Four more hits, 2.5 s apart, make five in all. The guard is farted but still counted
		// until it is destroyed 7.1 s later and RookieCount drops to 0.
		for (int i = 0; i < 4; i++) { rookie.Damage(1); Host.Run(2.5f); }
		Assert.True(rookie.farted);
		Assert.Equal(1, AlarmMGF.RookieCount);
		Host.Run(7.1f);
		Assert.True(rookie == null);
		Assert.Equal(0, AlarmMGF.RookieCount);
	}

	[Fact]
	public void LasersCycleAndTheLaserCheckRaisesTheAlarm()
	{
		MainLevel(new Vector3(0, 0));
		LaserScript lasers = null;
		Host.Build(() => lasers = Wire(Make("Lasers").AddComponent<LaserScript>()));
		// Laser 1 is off at 0.5 s, on at 2.5 s and off again at 6.5 s.
		Host.Run(0.5f);
		Assert.False(lasers.laser1.activeSelf);
		Host.Run(2f);
		Assert.True(lasers.laser1.activeSelf);
		Host.Run(4f);
		Assert.False(lasers.laser1.activeSelf);

		GameObject beam = Make("Beam");
		beam.AddComponent<LaserAlarm>();
		Collider2D beamCollider = beam.AddComponent<BoxCollider2D>();
		beamCollider.isTrigger = true;
		// A LaserAlarm beam meeting the LaserCheck zone raises the alarm after two frames.
		Host.Touch(beamCollider, Zone("LaserCheck"));
		Host.Frame();
		Host.Frame();
		Assert.True(AlarmMGF.Alarm);
	}

	[Fact]
	public void GuardStepsSoundOnTheirSurfaceWhileTheyWalk()
	{
		MainLevel(new Vector3(-3, 3));
		RookieBehavior rookie = Guard(new Vector3(0, 0));
		rookieFootsteps_ground steps = null;
		Host.Build(() => {
			GameObject feet = Make("Feet", rookie.transform);
			steps = feet.AddComponent<rookieFootsteps_ground>();
			steps.audioSource = feet.AddComponent<AudioSource>();
			steps.FootSteps = new[] { new AudioClip("step") };
		});
		Collider2D ground = Zone("Ground");
		ground.tag = "Asphalt";
		// The footstep object rides on the guard and touches ground tagged Asphalt. After 5.2 s of
		// patrol the guard is moving and at least one step has played.
		Host.Touch(steps.gameObject.AddComponent<BoxCollider2D>(), ground);
		Host.Run(5.2f);
		Assert.True(rookie.moveSpd > 0);
		Assert.True(steps.audioSource.played.Count >= 1);
	}

	[Fact]
	public void CodecCallOnScreenTwoOffersItselfFor4SecondsAndSkipTakesIt()
	{
		TextBoxManager box = null;
		anim_mgf_1 talk = null;
		// visit rebuilds the scene with a fresh box and call each time, so the second visit is
		// offered the call again. Its hero at x 2 stands on screen 2.
		System.Action visit = () => MainLevel(new Vector3(2, 0), () => {
			box = Box<TextBoxManager>("Snake?\nColonel here.");
			talk = Wire(Make("Codec1").AddComponent<anim_mgf_1>());
		});
		visit();
		// The offer shows at 1 s and is gone, unanswered, by 4.1 s.
		Host.Run(1f);
		Assert.True(hero.codec.activeSelf);
		Host.Run(3.1f);
		Assert.False(hero.codec.activeSelf);

		// The call again, on a new visit to the scene.
		visit();
		Host.Run(1f);
		// Taking the call with Skip pauses the hero. The box opens 1.1 s later, and a held axis
		// leaves velocity at zero.
		TapBetweenSteps("Skip");
		Assert.True(HeroBehaviorMGF.Codec1On);
		Assert.True(HeroBehaviorMGF.OnPause);
		Host.Run(1.1f);
		Assert.True(box.textBox.activeSelf);
		Host.Axis("Horizontal", 1);
		Host.Frame();
		Assert.Equal(Vector2.zero, hero.GetComponent<Rigidbody2D>().velocity);
		Host.Axis("Horizontal", 0);
		Host.Run(1f);
		Assert.Equal("Snake?", box.theText.text);
		// With two lines, one Fire reaches the second line and the next closes the box and clears
		// OnPause.
		Tap("Fire");
		// The last line is the Colonel's too.
		Assert.True(talk.Text_Colonel.activeSelf);
		Assert.False(talk.Text_Skunk.activeSelf);
		Tap("Fire");
		Host.Frame();
		Assert.False(box.textBox.activeSelf);
		Assert.False(HeroBehaviorMGF.OnPause);
	}

	[Fact]
	public void ScreenFiveCallRunsTheSecondTalk()
	{
		TextBoxManager2 box = null;
		Host.Load("MGF");
		Host.Build(() => {
			// At x 12 the hero is on screen 5, where codec2 is offered. Skip takes it, and 2.1 s
			// later OnPause2 and the second box's talk flag are set. One Fire through the single
			// line clears OnPause2.
			Hero(new Vector3(12, 0));
			Make("Alarm").AddComponent<AlarmMGF>();
			box = Box<TextBoxManager2>("Second call.");
			Wire(Make("Codec2").AddComponent<anim_mgf_2>());
		});
		Host.Run(1f);
		Assert.True(hero.codec2.activeSelf);
		Tap("Skip");
		Host.Run(2.1f);
		Assert.True(HeroBehaviorMGF.OnPause2);
		Assert.True(TextBoxManager2.isTalk);
		Tap("Fire");
		Host.Frame();
		Assert.False(HeroBehaviorMGF.OnPause2);
	}

	[Fact]
	public void ElevatorTalkStartsAbout5SecondsInThenGuardsComeAndTheRideLoads()
	{
		Host.Load("MGF_EL_BEGIN");
		elevator_anim_sc elevator = null;
		TextBoxManager box = null;
		elevator_rookie_stealth rookieAnim = null;
		anim_mgf_3 talk = null;
		Host.Build(() => {
			box = Box<TextBoxManager>("Elevator talk.\nGo.\nUp.\nDown.\nLeft.\nRight.");
			elevator = Wire(Make("Elevator").AddComponent<elevator_anim_sc>());
			talk = Wire(Make("Codec3").AddComponent<anim_mgf_3>());
			rookieAnim = elevator.rook1.AddComponent<elevator_rookie_stealth>();
		});
		// The offer shows by 3.1 s and is taken on its own between 3.1 and 5.2 s, which hides the
		// codec. The box opens 1.1 s later.
		Host.Run(3.1f);
		Assert.True(elevator.codec.activeSelf);
		Assert.False(elevator_anim_sc.Codec3On);
		Host.Run(2.1f);
		Assert.True(elevator_anim_sc.Codec3On);
		Assert.False(elevator.codec.activeSelf);
		Host.Run(1.1f);
		Assert.True(box.textBox.activeSelf);
		Host.Run(1f);
		for (int i = 0; i < 5; i++) Tap("Fire");
		Assert.Equal("Right.", box.theText.text);
		Assert.True(talk.Text_Colonel.activeSelf);
		Tap("Fire");
		Host.Frame();
		Host.Frame();
		Assert.True(elevator_anim_sc.RookiesAnimGo);
		Assert.True(elevator.rook4.activeSelf);
		Assert.True(rookieAnim.GetComponent<Animator>().GetBool("Stealth"));
		Host.Run(3.9f);
		Assert.Equal("MGF_EL_BEGIN", SceneManager.GetActiveScene().name);
		Host.Run(0.2f);
		Assert.Equal("MGF_ELEVATOR", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheRideBackRunsItsCodecCallAndEnds()
	{
		ElevatorBackMove ride = RideBack();
		// The ride scene sets LevelMan.level. With no guard counted, the call is offered by 3.1 s
		// and taken by 5.2 s, which pauses the hero.
		Assert.Equal("MGF_Elevator", LevelMan.level);
		Host.Run(3.1f);
		Assert.True(hero.codec.activeSelf);
		Host.Run(2.1f);
		Assert.True(HeroBehaviorMGF.OnPause);
		Assert.True(HeroBehaviorMGF.Codec4On);
		Assert.False(hero.codec.activeSelf);

		// With a guard still standing there is no call, and bok2 goes 3 s after the ride's end.
		ride = RideBack();
		AlarmMGF.RookieCount = 1;
		// At speed 1, the 4-unit drop to y -4 takes 4 s, so the ride has ended by 4.1 s. bok2 is
		// on at 6.9 s and off by 7.3 s, and no codec shows.
		Host.Run(4.1f);
		Assert.True(ElevatorBackMove.EndOfElevator);
		Assert.Equal(-4f, ride.transform.position.y);
		Host.Run(2.8f);
		Assert.True(hero.bok2.activeSelf);
		Host.Run(0.4f);
		Assert.False(hero.bok2.activeSelf);
		Assert.False(hero.codec.activeSelf);
	}

	ElevatorBackMove RideBack()
	{
		// Each call reloads MGF_ELEVATOR and builds a hero, an alarm and an elevator whose end
		// point is 4 units below it. One frame lets the ride begin before the caller starts
		// timing.
		Host.Load("MGF_ELEVATOR");
		ElevatorBackMove ride = null;
		Host.Build(() => {
			Hero(new Vector3(0, 0));
			Make("Alarm").AddComponent<AlarmMGF>();
			ride = Make("Elevator").AddComponent<ElevatorBackMove>();
			ride.end = Make("End").transform;
			ride.end.position = new Vector3(0, -4);
			ride.speed = 1f;
		});
		Host.Frame();
		return ride;
	}

	[Fact]
	public void LiquidZoneStopsTheHeroRunsTheTalkAndLoadsTheBossAt9_2()
	{
		Host.Load("MGF_UNDER");
		anim_talking_mgf_1 talk = null;
		TextBoxManager3 box = null;
		cam_music_under music = null;
		TriggeredZoneMU zone = null;
		Host.Build(() => {
			Hero(new Vector3(5, 0));
			box = Box<TextBoxManager3>("Liquid here.\nBrother.\nWhy?\nYou know.\nI do.\nThen go.\nGo.");
			talk = Wire(Make("Talk").AddComponent<anim_talking_mgf_1>());
			music = Wire(Make("Music").AddComponent<cam_music_under>());
			zone = Zone("TriggeredZone").gameObject.AddComponent<TriggeredZoneMU>();
			zone.GG = hero.gameObject;
		});
		Host.Frame();
		// Touching the zone pauses the hero, saves its x of 5 as GGX and switches the music.
		Host.Touch(heroBody, zone.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(HeroBehaviorMGF.OnPause);
		Assert.True(TriggeredZoneMU.talking);
		Assert.Equal(5f, PlayerPrefs.GetFloat("GGX"));
		Assert.Equal("mg_on", music.audioSource.clip.name);
		Host.Run(1.1f);
		Assert.True(box.textBox.activeSelf);
		Assert.Equal("Liquid here.", box.theText.text);
		// Six Fires page the seven lines to "Go.", and the closing Fire sets liqJump. Then the
		// coat shows by 3.2 s, metalgear2 replaces liquid by 7.2 s, the music fades by 8.7 s, and
		// MGF_BOSS loads by 9.3 s (3.2 + 4 + 1.5 + 0.6) with OnPause cleared.
		for (int i = 0; i < 6; i++) Tap("Fire");
		Assert.Equal("Go.", box.theText.text);
		Assert.True(talk.Text_Colonel.activeSelf);
		Tap("Fire");
		Host.Frame();
		Assert.True(anim_talking_mgf_1.liqJump);
		Assert.True(music.audioSource.isPlaying);
		Host.Run(3.2f);
		Assert.True(talk.coat.activeSelf);
		Host.Run(4f);
		Assert.True(talk.metalgear2.activeSelf);
		Assert.False(talk.liquid.activeSelf);
		Host.Run(1.5f);
		Assert.True(music.audioSource.volume < 1f);
		Host.Run(0.6f);
		Assert.Equal("MGF_BOSS", SceneManager.GetActiveScene().name);
		Assert.False(HeroBehaviorMGF.OnPause);
	}
}
