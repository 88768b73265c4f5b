/*
 * Tests for the boss scene and what follows it. Each test loads a scene by name through Host,
 * builds its objects inside a Build callback, then feeds contacts, Fire taps and simulated frames
 * or seconds, and asserts on component fields and static flags. BossScene builds the hero, the
 * arena, the walker with its rocket and gas prefabs, the control panel, four machines and the
 * camera. It then puts the hero inside the arena and steps one frame, so the fight is already
 * running when a test starts. FartAt is how every test uses a machine or the panel. AfterBoss
 * builds the post-fight scene on its own, and TalkOverTheBoss plays its first talk so later tests
 * start from that talk's end.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Mission Gone Serious: the boss fight and what follows it (scene "MGF_BOSS").
public class MissionBossTests : MissionWorld
{
	mg_ai walker;
	ctrl_panel_boss panel;
	BossFightArea arena;
	/// <summary>
	/// Typed as MonoBehaviour because each machine uses a different script type; index n-1 holds
	/// machine n.
	/// </summary>
	MonoBehaviour[] machines;
	Camera_boss cam;

	/// <summary>
	/// Each machine is a zone named "vitejka_" plus its number, given a SpriteRenderer on the same
	/// object as its collider.
	/// </summary>
	static GameObject Machine(int n)
	{
		Collider2D c = Zone("vitejka_" + n);
		c.gameObject.AddComponent<SpriteRenderer>();
		return c.gameObject;
	}

	/// <summary>
	/// Where the hero and walker start chooses the attack under test. Three units apart the walker
	/// walks in, half a unit apart it gasses, and with the hero at y 5 it is out of reach while the
	/// panel and machines are worked.
	/// </summary>
	void BossScene(Vector3 heroAt, Vector3 walkerAt)
	{
		Host.Load("MGF_BOSS");
		Host.Build(() => {
			Hero(heroAt);
			arena = Wire(Zone("Arena").gameObject.AddComponent<BossFightArea>());
			foreach (string n in new[] { "explosion", "explosion2", "explosion3", "propeller_1", "propeller_2" })
				Make(n).AddComponent<Animator>();

			GameObject mg = Make("MetalGear");
			mg.transform.position = walkerAt;
			mg.AddComponent<Animator>();
			walker = Wire(mg.AddComponent<mg_ai>());
			// Four health points match the four panel blows in the machine test, each blow taking
			// one point (4 to 3 on the first, 0 after the fourth).
			walker.maxHealth = 4;
			walker.maxSpeed = 0.5f;
			// The hero is both the chase target and gg, so every attack aims at the one hero
			// object.
			walker.target = walker.gg = hero.transform;
			// Parenting both shoot points to the walker makes them move with it.
			walker.RocketShootPoint.SetParent(mg.transform);
			walker.GasShootPoint.SetParent(mg.transform);
			// Short intervals and a slow rocket let each attack show up within a few simulated
			// seconds.
			walker.shootInterval = 0.1f;
			walker.GasShootInterval = 0.1f;
			walker.RocketBulletSpeed = 2;
			// Eight laser points spaced 0.1 apart along x from the walker's start; with the walker
			// at (0,0) they sit at x 0, 0.1, up to 0.7.
			walker.Points = Enumerable.Range(0, 8).Select(i => { Transform t = Make("LaserPoint" + i).transform; t.position = walkerAt + new Vector3(i * 0.1f, 0); return t; }).ToArray();
			GameObject rocket = Host.Prefab("Rocket");
			// The "Rocket" tag is also what the wall-zone test gives its stand-alone rocket
			// collider.
			rocket.tag = "Rocket";
			rocket.AddComponent<Rigidbody2D>();
			rocket.AddComponent<BoxCollider2D>().isTrigger = true;
			GameObject blast = Host.Prefab("RocketExplosion");
			blast.AddComponent<BoxCollider2D>().isTrigger = true;
			blast.AddComponent<rocketExplosion_script>();
			rocket.AddComponent<RocketBullet>().rocketExplosion = blast;
			walker.RocketBullet = rocket;
			GameObject gas = Host.Prefab("Gas");
			gas.AddComponent<Rigidbody2D>();
			GameObject cloud = Host.Prefab("GasCloud");
			cloud.AddComponent<BoxCollider2D>().isTrigger = true;
			cloud.AddComponent<gasCloud_script>();
			gas.AddComponent<GasBullet>().gasCloud = cloud;
			walker.GasBullet = gas;
			// A trigger collider with footsAttack makes contact with the feet a hit, as the feet
			// test checks.
			walker.foots.AddComponent<BoxCollider2D>().isTrigger = true;
			walker.foots.AddComponent<footsAttack>();

			GameObject p = Make("panel_upr");
			p.AddComponent<SpriteRenderer>();
			p.AddComponent<BoxCollider2D>().isTrigger = true;
			panel = Wire(p.AddComponent<ctrl_panel_boss>());
			GameObject m1 = Machine(1), m2 = Machine(2), m3 = Machine(3), m4 = Machine(4);
			machines = new MonoBehaviour[] {
				Wire(m1.AddComponent<vitejka1_script>()), Wire(m2.AddComponent<vitejka2_script>()),
				Wire(m3.AddComponent<vitejka3_script>()), Wire(m4.AddComponent<vitejka4_script>()) };
			cam = Make("Main Camera").AddComponent<Camera_boss>();
			cam.target = hero.transform;
		});
		// Entering the arena clears BossFightArea.isPaused, as the first test shows, so the walker
		// acts from the first frame.
		Host.Touch(heroBody, arena.GetComponent<Collider2D>());
		Host.Frame();
	}

	/// <summary>
	/// Read through dynamic because the four script types share no declared type here; n counts
	/// from 1.
	/// </summary>
	bool Farted(int n) { return ((dynamic)machines[n - 1]).Farted; }

	/// <summary>
	/// The frame after Touch lets the contact register before Fire is tapped. Untouch and the
	/// second frame leave the zone, so the next call starts from outside.
	/// </summary>
	void FartAt(Collider2D thing)
	{
		Host.Touch(heroBody, thing);
		Host.Frame();
		Tap("Fire");
		Host.Untouch(heroBody, thing);
		Host.Frame();
	}

	[Fact]
	public void TheFightWaitsUntilTheHeroEntersTheArena()
	{
		Host.Load("MGF_BOSS");
		BossFightArea area = null;
		Host.Build(() => {
			Hero(new Vector3(0, 0));
			area = Wire(Zone("Arena").gameObject.AddComponent<BossFightArea>());
		});
		Host.Frame();
		Assert.True(BossFightArea.isPaused);
		Host.Touch(heroBody, area.GetComponent<Collider2D>());
		Host.Frame();
		Assert.False(BossFightArea.isPaused);
	}

	[Fact]
	public void TheWalkerClosesInAndFiresRocketsAtMiddleRange()
	{
		// The walker starts 3 units away and must have moved left within a second. It is then
		// placed 1.5 away, where a rocket flies toward the hero at x 0 with negative x velocity.
		BossScene(new Vector3(0, 0), new Vector3(3, 0));
		Host.Run(1f);
		Assert.True(walker.transform.position.x < 2.9f);
		walker.transform.position = new Vector3(1.5f, 0);
		Host.Run(4.2f);
		RocketBullet rocket = Find<RocketBullet>();
		Assert.NotNull(rocket);
		Assert.True(rocket.GetComponent<Rigidbody2D>().velocity.x < 0);
		// A rocket that reaches the hero explodes and the blast hurts.
		rocket.transform.position = hero.transform.position + new Vector3(0.1f, 0);
		Host.Frame();
		rocketExplosion_script blast = Find<rocketExplosion_script>();
		Host.Touch(blast.GetComponent<Collider2D>(), heroBody);
		Host.Frame();
		Assert.Equal(10, hero.curHealth);
		// The explosion is gone within 2.1 seconds.
		Host.Run(2.1f);
		Assert.Null(Find<rocketExplosion_script>());
	}

	[Fact]
	public void NearTheWalkerGassesAndTheCloudSlowsAndHurts()
	{
		// At half a unit the walker fires gas, with isBombed set. The cloud appears about a second
		// later, and standing in it for 1.1 seconds gasses the hero and leaves 11 health.
		BossScene(new Vector3(0, 0), new Vector3(0.5f, 0));
		Host.Run(4.2f);
		Assert.NotNull(Find<GasBullet>());
		Assert.True(mg_ai.isBombed);
		Host.Run(1.1f);
		gasCloud_script cloud = Find<gasCloud_script>();
		Assert.NotNull(cloud);
		Host.Touch(cloud.GetComponent<Collider2D>(), heroBody);
		Host.Run(1.1f);
		Assert.True(HeroBehaviorMGF.isGased);
		Assert.Equal(11, hero.curHealth);
	}

	[Fact]
	public void FeetAndTheKrioBlastHurt()
	{
		BossScene(new Vector3(0, 0), new Vector3(3, 0));
		Host.Touch(walker.foots.GetComponent<Collider2D>(), heroBody);
		Host.Frame();
		Assert.Equal(10, hero.curHealth);

		// The long gas shell is built by hand and placed 0.1 right of the hero. Its krio blast
		// takes health from 10, after the feet, to 8 and gasses the hero.
		Host.Run(2.1f);
		GameObject krio = Host.Prefab("Krio");
		krio.AddComponent<BoxCollider2D>().isTrigger = true;
		krio.AddComponent<krioExplosion_script>();
		GameObject shell = Make("LongGas");
		shell.AddComponent<GasBulletLong>().krioExplosion = krio;
		shell.transform.position = new Vector3(0.1f, 0);
		Host.Frame();
		krioExplosion_script blast = Find<krioExplosion_script>();
		Assert.NotNull(blast);
		Host.Touch(blast.GetComponent<Collider2D>(), heroBody);
		Host.Frame();
		Assert.Equal(8, hero.curHealth);
		Assert.True(HeroBehaviorMGF.isGased);
		// Forcing isBombed shows that it clears by itself within 2.1 seconds.
		mg_ai.isBombed = true;
		Host.Run(2.1f);
		Assert.False(mg_ai.isBombed);
	}

	[Fact]
	public void TheLaserSweepsOnItsTimer()
	{
		BossScene(new Vector3(0, 5), new Vector3(0, 0));
		// With speed 0 the walker stays put. The laser starts by 29.1 seconds and the right
		// trigger is on 3.2 seconds later. Once speed is restored, the sweep is over and the left
		// trigger off within 3 more seconds.
		walker.maxSpeed = 0;
		Host.Run(29.1f);
		Assert.True(walker.isLaserAttack);
		Host.Run(3.2f);
		Assert.True(walker.LaserTriggerR.activeSelf);
		walker.maxSpeed = 1;
		Host.Run(3f);
		Assert.False(walker.isLaserAttack);
		Assert.False(walker.LaserTriggerL.activeSelf);
	}

	[Fact]
	public void FartedMachinesReadyThePanelWhoseBlowsBreakTheWalker()
	{
		BossScene(new Vector3(0, 5), new Vector3(3, 0));
		walker.maxSpeed = 0;
		Collider2D panelZone = panel.GetComponent<Collider2D>();
		// The first blow needs only machine 1 farted. It costs one health, shows the titan door,
		// sets the quake and resets machine 1.
		FartAt(machines[0].GetComponent<Collider2D>());
		Assert.True(Farted(1));
		Host.Frame();
		Assert.True(panel.Ready);
		FartAt(panelZone);
		Assert.Equal(3, walker.curHealth);
		Assert.True(arena.titanDoor.activeSelf);
		Assert.True(ctrl_panel_boss.isAttacked);
		Assert.True(Camera_boss.isQuake);
		Assert.False(Farted(1));
		Assert.False(((vitejka2_script)machines[1]).off);

		// Before each later blow the loop farts machines 1 through blow, e.g. blow 3 uses machines
		// 1, 2 and 3. After blow 4 health is 0.
		for (int blow = 2; blow <= 4; blow++) {
			for (int n = 1; n <= blow; n++) FartAt(machines[n - 1].GetComponent<Collider2D>());
			Host.Frame();
			Assert.True(panel.Ready);
			FartAt(panelZone);
		}
		Assert.Equal(0, walker.curHealth);
		// Death is read one frame after health reaches 0.
		Host.Frame();
		Assert.True(mg_ai.isDied);
		Assert.Contains("ACH_DESTROY_MG", Host.Achievements);
		Assert.True(walker.TriggeredZone.activeSelf);
	}

	[Fact]
	public void AMachineStaysFartedFor30Seconds()
	{
		BossScene(new Vector3(0, 5), new Vector3(3, 0));
		walker.maxSpeed = 0;
		FartAt(machines[0].GetComponent<Collider2D>());
		// A farted machine is still farted at 29.8 seconds and reset by 30.1.
		Host.Run(29.8f);
		Assert.True(Farted(1));
		Host.Run(0.3f);
		Assert.False(Farted(1));
	}

	[Fact]
	public void ARocketInTheWallZoneBreaksTheWall()
	{
		BossScene(new Vector3(0, 5), new Vector3(3, 0));
		Collider2D zone = Zone("WallZone");
		zone.gameObject.AddComponent<wallBreakZone>();
		Collider2D rocket = Zone("Rocket", false);
		rocket.tag = "Rocket";
		Host.Touch(zone, rocket);
		// Two frames pass before the wall flag and broken wall are checked.
		Host.Frame();
		Host.Frame();
		Assert.True(BossFightArea.wallIsBreak);
		Assert.True(arena.brokenWall.activeSelf);
	}

	[Fact]
	public void TheWalkersStepsQuickenAsItWeakens()
	{
		// Thirty units away the walker does not reach the hero, so only step sounds change. At
		// health 1 more clanks play in the same 2.2 seconds than at full health.
		BossScene(new Vector3(0, 0), new Vector3(30, 0));
		metalGear_walk steps = Wire(Make("Steps").AddComponent<metalGear_walk>());
		steps.FootSteps = new[] { new AudioClip("clank") };
		Host.Run(2.2f);
		int slow = steps.audioSource.played.Count;
		walker.curHealth = 1;
		steps.audioSource.played.Clear();
		Host.Run(2.2f);
		Assert.True(steps.audioSource.played.Count > slow);
	}

	[Fact]
	public void CameraFollowsTheHeroWithinBounds()
	{
		BossScene(new Vector3(0, 0), new Vector3(3, 0));
		// xMax is private, so reflection sets it to 1. A hero at x 5 then leaves the camera
		// clamped at x 1.
		typeof(Camera_boss).GetField("xMax", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(cam, 1f);
		hero.transform.position = new Vector3(5, 0);
		Host.Frame();
		Assert.Equal(1f, cam.transform.position.x);
	}

	// After the walker: the Liquid talk, the escape timer and the way out.
	anim_talking_mgf_3 AfterBoss(out Timer_For_EXP timer, out liquid_after_boss liquid, out cam_music_boss music)
	{
		Host.Load("MGF_BOSS");
		anim_talking_mgf_3 talk3 = null;
		Timer_For_EXP t = null;
		liquid_after_boss l = null;
		cam_music_boss m = null;
		Host.Build(() => {
			Hero(new Vector3(0, 0));
			Make("liquid").AddComponent<Animator>();
			Zone("BossZone").gameObject.AddComponent<TriggeredZoneBoss>();
			Box<TextBoxManager2>("Liquid: so you won.\nSkunk: yes.");
			// Eight lines, which the escape-timer test walks past with eight Fire taps.
			Box<TextBoxManager4>("Colonel: run.\nSkunk: where?\nColonel: out.\nSkunk: ok.\nColonel: go.\nSkunk: going.\nColonel: too late.\nEnd.");
			Box<TextBoxManager3>("Colonel: you did it.\nEnd.");
			Wire(Make("Talk2").AddComponent<anim_talking_mgf_2>()).tmrexp.AddComponent<Text>();
			talk3 = Wire(Make("Talk3").AddComponent<anim_talking_mgf_3>());
			Wire(Make("Talk3Dop").AddComponent<anim_talking_mgf_3_dop>());
			t = Make("ExpTimer").AddComponent<Timer_For_EXP>();
			t.gameObject.AddComponent<Text>();
			l = Wire(Zone("LiquidZone").gameObject.AddComponent<liquid_after_boss>());
			m = Wire(Make("Music").AddComponent<cam_music_boss>());
		});
		// A lambda cannot capture out parameters, so Build fills locals that are copied out here
		// after the first frame.
		Host.Frame();
		timer = t; liquid = l; music = m;
		return talk3;
	}

	void TalkOverTheBoss()
	{
		// The death flag is set directly instead of fighting. After 1.1 seconds in the boss zone
		// the two-line talk runs and pauses the hero, and two Fire taps end it.
		mg_ai.isDied = true;
		Host.Touch(heroBody, Object.FindObjectsOfType<TriggeredZoneBoss>().First().GetComponent<Collider2D>());
		Host.Run(1.1f);
		Assert.True(HeroBehaviorMGF.OnPause);
		Assert.True(TextBoxManager2.isTalk);
		Tap("Fire");
		Tap("Fire");
		Host.Frame();
		Assert.True(anim_talking_mgf_2.endOfTalk2);
		Assert.False(HeroBehaviorMGF.OnPause);
	}

	[Fact]
	public void FartingInTheLiquidZoneStopsTheEscapeTimerAndOpensTheWay()
	{
		anim_talking_mgf_3 talk3 = AfterBoss(out Timer_For_EXP timer, out liquid_after_boss liquid, out cam_music_boss music);
		TalkOverTheBoss();
		// After the first talk the music clip is "timer", and ExpTmr has fallen below 300 a second
		// later.
		Assert.Equal("timer", music.audioSource.clip.name);
		Host.Run(1f);
		Assert.True(timer.ExpTmr < 300f);
		// Firing in the liquid zone hides the way and freezes ExpTmr, which is unchanged half a
		// second later.
		Host.Touch(heroBody, liquid.GetComponent<Collider2D>());
		Host.Frame();
		Tap("Fire");
		Host.Frame();
		Assert.True(liquid_after_boss.farted);
		Assert.False(liquid.way.activeSelf);
		float stopped = timer.ExpTmr;
		Host.Run(0.5f);
		Assert.Equal(stopped, timer.ExpTmr);
		Assert.True(anim_talking_mgf_3.Perdsay);
		// The follow-up line plays.
		Host.Run(2.1f);
		Assert.True(TextBoxManager3.isTalk);
		Tap("Fire");
		Tap("Fire");
		Host.Frame();
		Assert.False(TextBoxManager3.isTalk);
	}

	[Fact]
	public void AfterTheLiquidFartTheAlertMusicStartsOnceAndKeepsPlaying()
	{
		AfterBoss(out Timer_For_EXP timer, out liquid_after_boss liquid, out cam_music_boss music);
		TalkOverTheBoss();
		Host.Touch(heroBody, liquid.GetComponent<Collider2D>());
		Host.Frame();
		Tap("Fire");
		// Two frames let the music switch to "alert". No new Play call happens in the next half
		// second, yet it is still playing.
		Host.Frame();
		Host.Frame();
		Assert.Equal("alert", music.audioSource.clip.name);
		music.audioSource.played.Clear();
		Host.Run(0.5f);
		Assert.Empty(music.audioSource.played);
		Assert.Equal("alert", music.audioSource.clip.name);
		Assert.True(music.audioSource.isPlaying);
	}

	[Fact]
	public void WhenTheEscapeTimerEndsTheWayOpensTheOtherWay()
	{
		anim_talking_mgf_3 talk3 = AfterBoss(out Timer_For_EXP timer, out liquid_after_boss liquid, out cam_music_boss music);
		TalkOverTheBoss();
		// The colonel's talk starts 2.1 seconds after the first talk. Thirty seconds on, the timer
		// has ended and shows "0.0", and the next frames pause the hero and open the way.
		Host.Run(2.1f);
		Assert.True(TextBoxManager4.isTalk);
		Host.Run(30f);
		Assert.True(Timer_For_EXP.endOfTimer);
		Assert.Equal("0.0", timer.GetComponent<Text>().text);
		Host.Frame();
		Assert.True(HeroBehaviorMGF.OnPause);
		Assert.True(liquid_after_boss.OpenWay);
		Host.Frame();
		Assert.False(liquid.way.activeSelf);
		Assert.Equal("alert", music.audioSource.clip.name);

		// The voiced lines from 6 on play out, and past the last the box closes.
		TextBoxManager4 box = Find<TextBoxManager4>();
		// Eight taps half a second apart step past the box's last line. An empty Host.Errors shows
		// that stepping past it raised nothing.
		for (int i = 0; i < 8; i++) {
			Tap("Fire");
			Host.Run(0.5f);
		}
		Assert.Empty(Host.Errors);
		Assert.False(box.textBox.activeSelf);
		Assert.False(HeroBehaviorMGF.OnPause);
	}

	[Fact]
	public void TheNextLevelTriggersLoadThePreLadderTheLadderAndTheEnd()
	{
		// from and to pair by index, e.g. MGF_BOSS leads to MGF_PRE_LADDER. After all three loads
		// MGFLevels reads 3.
		string[] from = { "MGF_BOSS", "MGF_PRE_LADDER", "MGF_LADDER" };
		string[] to = { "MGF_PRE_LADDER", "MGF_LADDER", "MGF_END" };
		for (int i = 0; i < from.Length; i++) {
			Host.Load(from[i]);
			Collider2D exit = null;
			Host.Build(() => {
				Hero(new Vector3(0, 0));
				exit = Zone("NextLevel");
				exit.gameObject.AddComponent<NextLevelTrigger>();
			});
			Host.Touch(heroBody, exit);
			Host.Frame();
			Assert.Equal(to[i], SceneManager.GetActiveScene().name);
		}
		Assert.Equal(3, PlayerPrefs.GetInt("MGFLevels"));
	}
}
