/*
 * Runs the game's scripts for the "test" scene on the UnityEngine stubs. The constructor builds
 * the hero, the score and unlock screens, the pause and restart objects, an officer spawner and
 * the prefabs, then runs one frame; xUnit builds a fresh instance for each test. Tests drive play
 * only through Host: axes, taps, contacts between colliders, single frames and timed runs, with
 * SendMessage in place of animation-clip events. Helpers spawn officers or butches, or drop a
 * tagged pickup on the hero, and run a frame before returning. Assertions read component fields,
 * static counters on MainGameScore and MentBehavior, and PlayerPrefs keys, so each test expects
 * these to start from their defaults.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Scene "test": the hero, the score, unlocks, police, butches and pedestrians.
public class FartificationTests : World
{
	HeroBehavior hero;
	playerAttack attack;
	attackTrigger trigger;
	/// <summary>
	/// heroBody is the hero's solid box that pickups, tablets and butches touch; fartReach is the
	/// trigger on the AttackTrigger child, the one a fart switches on and whose contacts take the
	/// damage.
	/// </summary>
	Collider2D heroBody, fartReach;
	MainGameScore score;
	openBoostersStageMainScript unlocks;
	pauseScript restart;
	ZombieMain2Pause pauseMenu;
	/// <summary>
	/// Parent of every spawned officer, butch and pedestrian; the spawner test checks it as the
	/// parent, and restart must leave it with no children.
	/// </summary>
	GameObject persons, npcDestroy;
	Transform pharos;
	/// <summary>
	/// Patrol points at x = -1 and x = 1, handed to every officer through the prefab.
	/// </summary>
	Transform[] points;
	GameObject mentPrefab, pedestrianPrefab;
	/// <summary>
	/// Booster prefabs in boosterTags order, so index 1 is GodMode, the one the GodBoost unlock
	/// test expects in openBoosters.
	/// </summary>
	List<GameObject> boosters = new List<GameObject>();

	static readonly string[] boosterTags = { "DamagePeas", "GodMode", "GreenPeas", "Medkit", "Snake", "SpeedUp", "WeakFart", "Multiply", "BlueTablet" };

	/// <summary>
	/// xUnit calls this once per test, so every test starts from a newly loaded scene with all
	/// objects built and one frame already run.
	/// </summary>
	public FartificationTests()
	{
		Host.Load("test");
		Host.Build(() => {
			pharos = Make("Pharos").transform;
			pharos.tag = "Pharos";
			persons = Make("Persons");
			npcDestroy = Make("NPCDestroy");
			npcDestroy.tag = "NPCDestroy";
			npcDestroy.AddComponent<BoxCollider2D>().isTrigger = true;
			points = new[] { Make("Point1").transform, Make("Point2").transform };
			points[0].position = new Vector3(-1, 0);
			points[1].position = new Vector3(1, 0);

			GameObject h = Make("Hero");
			h.tag = "Player";
			h.AddComponent<Rigidbody2D>();
			h.AddComponent<Animator>();
			h.AddComponent<SpriteRenderer>();
			heroBody = h.AddComponent<BoxCollider2D>();
			hero = h.AddComponent<HeroBehavior>();
			attack = h.AddComponent<playerAttack>();
			hero.audioSource = h.AddComponent<AudioSource>();
			// Three hearts: the damage tests count down from 3, and restart must bring curHealth
			// back to 3.
			hero.maxHealth = 3;
			GameObject reach = Make("AttackTrigger", h.transform);
			fartReach = reach.AddComponent<BoxCollider2D>();
			fartReach.isTrigger = true;
			trigger = reach.AddComponent<attackTrigger>();
			hero.assPoint = Make("Ass", h.transform).transform;
			hero.fartTracePrefab = Host.Prefab("FartTrace");
			hero.massAttack = Make("MassAttack", h.transform, false);
			hero.fartFog = Make("FartFog").AddComponent<Image>();
			hero.tmrUI = Make("TimerBar").transform;
			hero.tmrUI.gameObject.AddComponent<Image>();
			// The label that every boost overwrites and that must come back once the boost ends.
			hero.tmrTextUI = Label("TimerText", null, "Fart Timer");
			GameObject sounds = Make("BoostSounds", h.transform);
			hero.boostersSound = sounds.AddComponent<BoostersSoundsScript>();
			hero.boostersSound.audioSource = sounds.AddComponent<AudioSource>();
			hero.boostersSound.speedSound = new AudioClip("speed");
			hero.boostersSound.sneakySound = new AudioClip("sneaky");
			hero.boostersSound.berserkSound = new AudioClip("berserk");
			hero.boostersSound.godSound = new AudioClip("god");
			hero.boostersSound.weakFartSound = new AudioClip("weak");
			hero.boostersSound.multiplySound = new AudioClip("multiply");
			hero.boostersSound.flySound = new AudioClip("fly");
			hero.busted = Make("Busted", null, false);
			hero.reduce = Make("Reduce", null, false);

			GameObject s = Make("Score");
			s.AddComponent<AudioSource>();
			score = s.AddComponent<MainGameScore>();
			unlocks = s.AddComponent<openBoostersStageMainScript>();
			// Base points per kill kind (pedestrian 100, officer 200, butch 300), which the score
			// tests multiply by the factors.
			score.ScoreForNPC = 100;
			score.ScoreForMent = 200;
			score.ScoreForFitman = 300;
			// Multi-hit captions: three hits in one fart show the second text and seven hits the
			// third, read from the MultiplyFart child's Text.
			score.multiplyFartTexts = new[] { "Double fart", "Triple fart", "Fart rampage" };
			score.multiplyFartTextsRus = new[] { "Двойной пук", "Тройной пук", "Пердёжное буйство" };
			score.newRecord = Make("NewRecord", null, false);
			score.multiplyFart = Make("MultiplyFart");
			Label("Text", score.multiplyFart.transform);
			score.text = Label("ScoreText", null);
			score.factorText = Label("FactorText", null);
			score.sneakyFactorText = Label("SneakyFactorText", null);
			score.totalScore = Label("TotalScore", null);
			score.TopScore = Label("TopScore", null);
			score.Civilians = Label("Civilians", null);
			score.Police = Label("Police", null);
			score.Butch = Label("Butch", null);
			score.noise = Make("Noise", null, false);
			// Each prefab's sprite is named after its tag, which is how the unlock test recognises
			// a spawned GodMode booster.
			foreach (string tag in boosterTags) {
				GameObject b = Host.Prefab(tag);
				b.tag = tag;
				b.AddComponent<SpriteRenderer>().sprite = new Sprite(tag);
				b.AddComponent<BoxCollider2D>().isTrigger = true;
				boosters.Add(b);
			}
			score.boosters = boosters.ToArray();
			// Starts empty; addOpenBoosters fills it from the unlock keys in PlayerPrefs.
			score.openBoosters = new List<GameObject>();
			unlocks.openBoost = Make("OpenBoost", null, false);
			unlocks.openStage = Make("OpenStage", null, false);
			unlocks.boostSprite = Make("BoostSprite").AddComponent<Image>();
			unlocks.stageTexts = Make("StageTexts");
			Label("StageName", unlocks.stageTexts.transform);
			unlocks.babyBoost = new Sprite("baby");
			unlocks.godBoost = new Sprite("god");
			unlocks.multyBoost = new Sprite("multy");
			unlocks.speedBoost = new Sprite("speed");

			pauseMenu = BuildPauseMenu();
			restart = Make("Restart").AddComponent<pauseScript>();
			restart.pharos = pharos;
			restart.persons = persons;
			restart.player = hero;
			restart.restartNotification = Make("RestartNotice", null, false);

			mentPrefab = Host.Prefab("Ment");
			mentPrefab.AddComponent<Rigidbody2D>();
			mentPrefab.AddComponent<Animator>();
			mentPrefab.AddComponent<AudioSource>();
			mentPrefab.AddComponent<BoxCollider2D>();
			MentBehavior ment = mentPrefab.AddComponent<MentBehavior>();
			// Two hearts, so Damage(2) knocks an officer out at once; speed 1 lets a patrol cover
			// the 1 unit to a point well within the 4 seconds of OfficersPatrolTheirPoints.
			ment.maxHealth = 2;
			ment.normSpeed = 1;
			ment.maxSpeed = 1;
			ment.Distance = 0.05f;
			ment.Points = points;
			ment.trigger = Make("WatchTrigger", mentPrefab.transform);
			MentSpawner spawner = Make("MentSpawner").AddComponent<MentSpawner>();
			spawner.spawnPoints = new[] { Make("MentSpawnPoint").transform };
			// The spawner's only spawn point, at x = 3.
			spawner.spawnPoints[0].position = new Vector3(3, 0);
			spawner.mentSneakyPrefab = mentPrefab;
			spawner.persons = persons.transform;

			pedestrianPrefab = Host.Prefab("Pedestrian");
			// Tagged NPC; pedestrians come from this prefab, through NPCSpawn or through direct
			// Instantiate calls in the tests.
			pedestrianPrefab.tag = "NPC";
			pedestrianPrefab.AddComponent<BoxCollider2D>();
		});
		// Runs the first frame, so the built scripts are running before any test acts.
		Host.Frame();
	}

	/// <summary>
	/// Copies the officer prefab under persons at the given place and runs one frame, so the copy
	/// is live before the caller acts on it.
	/// </summary>
	MentBehavior SpawnMent(Vector3 at)
	{
		MentBehavior ment = Object.Instantiate(mentPrefab, at, Quaternion.identity, persons.transform).GetComponent<MentBehavior>();
		Host.Frame();
		return ment;
	}

	/// <summary>
	/// Builds a butch by hand under persons, with two hearts, top speed 1 and move speed 0.5, then
	/// runs one frame.
	/// </summary>
	FitmanBeh SpawnButch(Vector3 at)
	{
		FitmanBeh butch = null;
		Host.Build(() => {
			GameObject b = Make("Butch", persons.transform);
			b.transform.position = at;
			b.AddComponent<Rigidbody2D>();
			b.AddComponent<Animator>();
			b.AddComponent<AudioSource>();
			b.AddComponent<BoxCollider2D>();
			butch = b.AddComponent<FitmanBeh>();
			butch.maxHealth = 2;
			butch.maxSpeed = 1;
			butch.moveSpd = 0.5f;
		});
		Host.Frame();
		return butch;
	}

	/// <summary>
	/// Presses Fire and runs that frame; the same tap also closes the unlock notices and confirms a
	/// restart in the tests below.
	/// </summary>
	void Fart()
	{
		Host.Tap("Fire");
		Host.Frame();
	}

	/// <summary>
	/// Drops a trigger carrying the given tag onto the hero's body and runs the frame that takes
	/// it; only the tag decides which boost applies.
	/// </summary>
	void Pick(string tag)
	{
		GameObject pickup = Make(tag);
		pickup.tag = tag;
		BoxCollider2D c = pickup.AddComponent<BoxCollider2D>();
		c.isTrigger = true;
		Host.Touch(heroBody, c);
		Host.Frame();
	}

	[Fact]
	public void AxesMoveTheHeroEvenlyOnDiagonalsAndFlipIt()
	{
		Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
		Host.Axis("Horizontal", 1);
		Host.Frame();
		Assert.Equal(new Vector2(5, 0), body.velocity);
		Assert.True(hero.GetComponent<Animator>().GetBool("Move"));
		Host.Axis("Vertical", 1);
		Host.Frame();
		// Both axes at 1 spread speed 5 over the diagonal: 5 / √2 ≈ 3.5355 on each axis, not 5 on
		// each.
		Assert.Equal(new Vector2(3.5355f, 3.5355f), body.velocity);
		Host.Axis("Horizontal", -1);
		Host.Axis("Vertical", 0);
		Host.Frame();
		Assert.Equal(new Vector2(-5, 0), body.velocity);
		// Moving left mirrors the hero with localScale.x = -1.
		Assert.Equal(-1f, hero.transform.localScale.x);
		Host.Axis("Horizontal", 0);
		// The Move flag must clear within half a second after input stops.
		Host.Run(0.5f);
		Assert.False(hero.GetComponent<Animator>().GetBool("Move"));
	}

	[Fact]
	public void FartHoldsTheHeroAndHurtsWhoTouchesItsReach()
	{
		// The officer is in reach before the fart, and the touch alone must not raise the alarm.
		MentBehavior ment = SpawnMent(new Vector3(0.5f, 0));
		Host.Touch(fartReach, ment.GetComponent<Collider2D>());
		Host.Frame();
		Assert.False(MentBehavior.isAlarm);
		Host.Axis("Horizontal", 1);
		// Fart while pushing right: one frame later the hero's x velocity must be 0.
		Fart();
		Assert.True(attack.isAttack);
		Assert.True(fartReach.enabled);
		Host.Frame();
		Assert.Equal(0f, hero.GetComponent<Rigidbody2D>().velocity.x);
		// One hit of damage 1 takes the officer from 2 hearts to 1 and raises the alarm.
		Assert.Equal(1, ment.curHealth);
		Assert.True(MentBehavior.isAlarm);
		// The reach stays open for less than 0.6 seconds.
		Host.Run(0.6f);
		Assert.False(attack.isAttack);
		Assert.False(fartReach.enabled);
	}

	[Fact]
	public void TimerRunningOutBlowsTheHeroUp()
	{
		// The fart timer must run out between 9.5 and 10.1 seconds after the start.
		Host.Run(9.5f);
		Assert.False(hero.isDied);
		Host.Run(0.6f);
		Assert.True(hero.isDied);
		Assert.True(hero.reduce.activeSelf);
		Assert.True(hero.GetComponent<Animator>().GetBool("ExplodeDie"));
		Assert.Equal(1, PlayerPrefs.GetInt("MainDeathCount"));
	}

	[Fact]
	public void DamageBlinksFor1_5SecondsAndTheLastHeartBustsTheHero()
	{
		// Trace: the hit at t = 0 takes 3 hearts to 2 and starts 1.5 s of cover; at 0.3 s
		// blinkFloat is back to 0, yet a hit is still ignored; at 1.6 s a hit counts (2 to 1); at
		// 3.2 s the last heart goes and the hero is busted.
		hero.Damage(1);
		Assert.Equal(2, hero.curHealth);
		Host.Run(0.1f);
		// While blinking, the hero's z sits 50 above its y; the Zaxis check below shows z equal to
		// y otherwise.
		Assert.Equal(50f, hero.transform.position.z - hero.transform.position.y, 3);
		Host.Run(0.2f);
		Assert.Equal(0f, hero.blinkFloat);
		hero.Damage(1);
		Assert.Equal(2, hero.curHealth);
		Host.Run(1.3f);
		Assert.Equal(0f, hero.blinkFloat);
		hero.Damage(1);
		Host.Run(1.6f);
		hero.Damage(1);
		Host.Frame();
		Assert.True(hero.isDied);
		Assert.True(hero.busted.activeSelf);
		Assert.True(hero.GetComponent<Animator>().GetBool("Die"));
	}

	[Fact]
	public void HealthPickupAddsOneUpToTheMaximum()
	{
		// Healing must play the burp clip on the hero's AudioSource and remove the medkit script;
		// a second medkit at full health leaves 3.
		hero.burpBoostSound = new AudioClip("burp");
		hero.Damage(1);
		GameObject medkit = Make("Medkit");
		medkit.AddComponent<PlusHPToHeroScript>();
		Collider2D c = medkit.AddComponent<BoxCollider2D>();
		c.isTrigger = true;
		Host.Touch(heroBody, c);
		Host.Frame();
		Assert.Equal(3, hero.curHealth);
		Assert.Null(Find<PlusHPToHeroScript>());
		Assert.Contains(hero.burpBoostSound, hero.audioSource.played);

		GameObject second = Make("Medkit");
		second.AddComponent<PlusHPToHeroScript>();
		c = second.AddComponent<BoxCollider2D>();
		c.isTrigger = true;
		Host.Touch(heroBody, c);
		Host.Run(0.1f);
		Assert.Equal(3, hero.curHealth);
	}

	[Theory]
	[InlineData("SpeedUp", "Snikers \"Where is toilet\" Speed", "speed")]
	[InlineData("Snake", "Invisibility of Sneaky Fart", "sneaky")]
	[InlineData("DamagePeas", "Fart of Berserk", "berserk")]
	[InlineData("GodMode", "Unfartable", "god")]
	[InlineData("WeakFart", "Baby Fart", "weak")]
	[InlineData("Multiply", "What is your fart price? X2", "multiply")]
	public void EachBoostLasts10SecondsWithItsLabelAndSound(string tag, string label, string sound)
	{
		// The boost must hold for at least 9.8 and at most 10.1 seconds, then restore the label
		// and stop the sound. The hero is still alive after these 10.1 seconds, whereas without a
		// boost the timer kills it by then.
		Pick(tag);
		Assert.Equal(label, hero.tmrTextUI.text);
		Assert.Equal(sound, hero.boostersSound.audioSource.clip.name);
		Assert.True(hero.isBooster);
		Host.Run(9.8f);
		Assert.True(hero.isBooster);
		Host.Run(0.3f);
		Assert.False(hero.isBooster);
		Assert.Equal("Fart Timer", hero.tmrTextUI.text);
		Assert.False(hero.boostersSound.audioSource.isPlaying);
		Assert.False(hero.isDied);
	}

	[Fact]
	public void BoostEffectsApplyAndEnd()
	{
		// Boosts run one after another, each given 10.1 s to end before the next pick. Damage is 1
		// normally, 5 with DamagePeas and 0 with WeakFart.
		Pick("DamagePeas");
		Assert.Equal(5, trigger.dmg);
		Host.Run(10.1f);
		Assert.Equal(1, trigger.dmg);

		Pick("Snake");
		Assert.Equal("Snake", hero.tag);
		Host.Run(10.1f);
		Assert.Equal("Player", hero.tag);

		Pick("Multiply");
		Assert.Equal(2, MainGameScore.boostFactor);
		Host.Run(10.1f);
		Assert.Equal(1, MainGameScore.boostFactor);

		Pick("GodMode");
		// Under GodMode a hit leaves all 3 hearts.
		hero.Damage(1);
		Assert.Equal(3, hero.curHealth);
		Host.Run(10.1f);

		Pick("WeakFart");
		Assert.Equal(0, trigger.dmg);
		// With WeakFart the fart never opens the reach.
		Fart();
		Assert.False(fartReach.enabled);
		Host.Run(10.1f);
		Assert.Equal(1, trigger.dmg);
		Assert.False(attack.isWeakFart);

		Pick("SpeedUp");
		Host.Axis("Horizontal", 1);
		Host.Frame();
		// SpeedUp raises speed 5 by half, to 7.5; a second SpeedUp while the first runs does not
		// stack.
		Assert.Equal(7.5f, hero.GetComponent<Rigidbody2D>().velocity.x, 3);
		Pick("SpeedUp");
		Assert.Equal(7.5f, hero.GetComponent<Rigidbody2D>().velocity.x, 3);
		Host.Run(10.1f);
		Assert.Equal(5f, hero.GetComponent<Rigidbody2D>().velocity.x, 3);
	}

	[Fact]
	public void BoostLabelsAreRussianWithRus()
	{
		// With the Rus key set to 1, the boost labels come from the Russian set.
		PlayerPrefs.SetInt("Rus", 1);
		Pick("GodMode");
		Assert.Equal("Незаперживаемый", hero.tmrTextUI.text);
	}

	[Fact]
	public void GreenPeasRunTheFlyAttackAndGrantTheAchievement()
	{
		// GreenPeas start the fly attack at once, grant ACH_BOOSTED and switch off the hero's body
		// collider until it lands.
		Pick("GreenPeas");
		Assert.True(hero.isFlyAttack);
		Assert.Contains("ACH_BOOSTED", Host.Achievements);
		Assert.False(heroBody.enabled);
		Assert.Equal("fly", hero.boostersSound.audioSource.clip.name);
		// The clip calls flyAway: the hero rises with the mass attack, then comes down.
		hero.SendMessage("flyAway");
		// One second after flyAway the hero must be above y = 0.5 with the mass attack shown;
		// three seconds later it has landed, the attack is hidden and the body collider is back.
		Host.Run(1f);
		Assert.True(hero.massAttack.activeSelf);
		Assert.True(hero.transform.position.y > 0.5f);
		Host.Run(3f);
		Assert.False(hero.isFlyAttack);
		Assert.False(hero.massAttack.activeSelf);
		Assert.True(heroBody.enabled);
	}

	[Fact]
	public void OfficersPatrolTheirPoints()
	{
		// Starting at x = 0, the officer is 1 unit from each point; after 4 seconds it must stand
		// within 0.1 of one of them.
		MentBehavior ment = SpawnMent(new Vector3(0, 0));
		Host.Run(4f);
		Assert.Contains(points, p => Vector2.Distance(p.position, ment.transform.position) < 0.1f);
	}

	[Fact]
	public void AlarmedOfficersChaseAndStrike()
	{
		// Hero placed at x = -2, to the officer's left. Hurting the officer must raise the alarm,
		// drop the stealth factor to 1 and hide its watch trigger.
		hero.transform.position = new Vector3(-2, 0);
		MentBehavior ment = SpawnMent(new Vector3(0, 0));
		ment.Damage(1);
		Assert.True(MentBehavior.isAlarm);
		Assert.Equal(1, MainGameScore.sneakFactor);
		Assert.False(ment.trigger.activeSelf);
		// By 2.6 s the officer must be chasing left, covering more than 0.3 units in the next half
		// second, and be attacking by 4.6 s; addDamage then costs the hero one heart.
		Host.Run(2.6f);
		float before = ment.transform.position.x;
		Host.Run(0.5f);
		Assert.True(ment.transform.position.x < before - 0.3f);
		Host.Run(1.5f);
		Assert.True(ment.GetComponent<Animator>().GetBool("Attacking"));
		// The strike clip calls addDamage.
		ment.addDamage();
		Assert.Equal(2, hero.curHealth);
	}

	[Fact]
	public void KnockedOutOfficerCountsWalksOffAndGoesAtNPCDestroy()
	{
		// Damage equal to maxHealth 2 knocks the officer out: NumMent counts 1, and within 2 s it
		// walks off to the right while still counted in PoliceCount.
		MentBehavior ment = SpawnMent(new Vector3(1, 0));
		ment.Damage(2);
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("NumMent"));
		Host.Run(2f);
		Assert.True(ment.GetComponent<Rigidbody2D>().velocity.x > 0);
		Assert.Equal(1, MentBehavior.PoliceCount);
		// Reaching NPCDestroy destroys it, shown by Unity-style == null, and PoliceCount drops
		// back to 0.
		Host.Touch(ment.GetComponent<Collider2D>(), npcDestroy.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(ment == null);
		Assert.Equal(0, MentBehavior.PoliceCount);
	}

	[Fact]
	public void SpawnerSendsGrowingWavesDuringTheAlarm()
	{
		// An alarm set by hand starts the waves: one officer by 4.1 s; then, with that one
		// destroyed and PoliceCount zeroed by hand, two more by the next 4.1 s, all under persons.
		MentBehavior.isAlarm = true;
		Host.Run(4.1f);
		Assert.Single(Object.FindObjectsOfType<MentBehavior>());
		foreach (MentBehavior m in Object.FindObjectsOfType<MentBehavior>()) Object.Destroy(m.gameObject);
		MentBehavior.PoliceCount = 0;
		Host.Run(4.1f);
		Assert.Equal(2, Object.FindObjectsOfType<MentBehavior>().Length);
		Assert.All(Object.FindObjectsOfType<MentBehavior>(), m => Assert.Same(persons.transform, m.transform.parent));
	}

	[Fact]
	public void SpawnerAddsAnOfficerAsTheScoreCountGrows()
	{
		// No officer appears while forMentCount is low; at 4, exactly one appears on the next
		// frame and no more follow within a second.
		Host.Frame();
		Assert.Empty(Object.FindObjectsOfType<MentBehavior>());
		MainGameScore.forMentCount = 4;
		Host.Frame();
		Assert.Single(Object.FindObjectsOfType<MentBehavior>());
		Host.Run(1f);
		Assert.Single(Object.FindObjectsOfType<MentBehavior>());
	}

	[Fact]
	public void ButchWalksToThePharosThenFightsAfterTouchingTheHero()
	{
		// Pharos at x = -3 and butch at 1: the butch must walk left and stay a trigger while it
		// walks.
		pharos.position = new Vector3(-3, 0);
		FitmanBeh butch = SpawnButch(new Vector3(1, 0));
		Host.Run(0.5f);
		Assert.True(butch.transform.position.x < 0.9f);
		Assert.True(butch.GetComponent<Collider2D>().isTrigger);

		// With the hero placed 1 unit to its right, the touch must turn the butch solid and set it
		// attacking. Its velocity is zeroed so that the next movement is its own, toward the hero.
		hero.transform.position = new Vector3(butch.transform.position.x + 1, 0);
		Host.Touch(butch.GetComponent<Collider2D>(), heroBody);
		Host.Frame();
		Assert.True(butch.isAttack);
		Assert.False(butch.GetComponent<Collider2D>().isTrigger);
		butch.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		float before = butch.transform.position.x;
		Host.Run(0.5f);
		Assert.True(butch.transform.position.x > before + 0.3f);
		Host.Run(1f);
		// The butch must be attacking within a further second; addDamage then costs the hero one
		// heart.
		Assert.True(butch.GetComponent<Animator>().GetBool("Attacking"));
		butch.addDamage();
		Assert.Equal(2, hero.curHealth);
	}

	[Fact]
	public void ButchTriggerChildEngagesItsButchOnTheFirstSolidContact()
	{
		// A ContactTrigger child points fitColl at the butch's collider. Its first touch with the
		// hero must engage the butch and destroy the child, not the butch.
		FitmanBeh butch = SpawnButch(new Vector3(1, 0));
		Collider2D contact = null;
		Host.Build(() => {
			GameObject t = Make("ContactTrigger", butch.transform);
			contact = t.AddComponent<BoxCollider2D>();
			t.AddComponent<FitmanCollisionTrigger>().fitColl = butch.GetComponent<Collider2D>();
		});
		Host.Frame();
		Assert.True(butch.GetComponent<Collider2D>().isTrigger);
		Host.Touch(contact, heroBody);
		Host.Frame();
		Assert.True(butch.isAttack);
		Assert.False(butch.GetComponent<Collider2D>().isTrigger);
		Assert.True(contact == null);
		Assert.True(butch != null);
	}

	[Fact]
	public void HitButchBlinksAndAtZeroCountsAndWalksOff()
	{
		// The first fart deals damage 1, leaving one heart and a blink with z at 50 or more. 2.6 s
		// later the second fart knocks the butch out: NumFitman becomes 1 and it moves off.
		FitmanBeh butch = SpawnButch(new Vector3(1, 0));
		Host.Touch(fartReach, butch.GetComponent<Collider2D>());
		Fart();
		Host.Run(0.1f);
		Assert.True(butch.transform.position.z >= 50f);
		Host.Run(2.5f);
		Fart();
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("NumFitman"));
		Host.Run(2f);
		Assert.NotEqual(0f, butch.GetComponent<Rigidbody2D>().velocity.x);
	}

	[Fact]
	public void PedestriansAppearUnderPersonsAndAFartedOneCountsOnce()
	{
		Host.Build(() => {
			NPCSpawn spawn = Make("NPCSpawn").AddComponent<NPCSpawn>();
			spawn.spawnPoints = new[] { Make("Street").transform };
			spawn.enemyPrefabs = new[] { pedestrianPrefab };
			spawn.yieldTimeMin = 2;
			spawn.yieldTimeMax = 3;
			spawn.persons = persons.transform;
		});
		// NPCSpawn waits 2 to 3 seconds: the first pedestrian must appear between 1.9 and 2.1 s,
		// and the second by 4.1 s.
		Host.Run(1.9f);
		Assert.Equal(0, persons.transform.childCount);
		Host.Run(0.2f);
		Assert.Equal(1, persons.transform.childCount);
		Host.Run(2f);
		Assert.Equal(2, persons.transform.childCount);

		Collider2D pedestrian = persons.transform.GetChild(0).GetComponent<Collider2D>();
		Host.Touch(fartReach, pedestrian);
		Fart();
		Host.Frame();
		// A farted pedestrian scores 100 at factor 1 and counts in NumNPC; hitting the same one
		// again a second later must add nothing.
		Assert.Equal(1, PlayerPrefs.GetInt("NumNPC"));
		Assert.Equal(100, MainGameScore.score);
		Assert.Equal("1", score.Civilians.text);
		Host.Untouch(fartReach, pedestrian);
		Host.Run(1f);
		Host.Touch(fartReach, pedestrian);
		Fart();
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("NumNPC"));
	}

	[Fact]
	public void EachHitScoresBaseTimesFactorsAndRaisesTheCombo()
	{
		// Kills are fed in by raising PlayerPrefs counters directly. The officer kill scores 200 ×
		// 1, raises the combo to 2 and adds 3 s to deadTmr; the check adds back the frame's
		// deltaTime because Time.time has moved on. Three pedestrians then score 100 × 3 × combo 2
		// × boostFactor 2 = 1200, and the combo becomes 5. At five pedestrians the combo is 6 and
		// sneakFactor is 2.
		hero.deadTmr = Time.time + 5;
		PlayerPrefs.SetInt("NumMent", 1);
		Host.Frame();
		Assert.Equal(200, MainGameScore.score);
		Assert.Equal(200, PlayerPrefs.GetInt("SumScore"));
		Assert.Equal(2, MainGameScore.factor);
		Assert.Equal(5f + 3f, hero.deadTmr - Time.time + Time.deltaTime, 1);
		MainGameScore.boostFactor = 2;
		PlayerPrefs.SetInt("NumNPC", 3);
		Host.Frame();
		Assert.Equal(200 + 100 * 2 * 3 * 2, MainGameScore.score);
		Assert.Equal(5, MainGameScore.factor);
		PlayerPrefs.SetInt("NumNPC", 5);
		Host.Frame();
		Assert.Equal(6, MainGameScore.factor);
		Assert.Equal(2, MainGameScore.sneakFactor);
		Assert.Equal(MainGameScore.score, PlayerPrefs.GetInt("TopScore"));
		Assert.True(score.newRecord.activeSelf);
		Assert.Equal("X6", score.factorText.text);
	}

	[Fact]
	public void StealthFactorFollowsTheStreakOnlyWithoutAlarm()
	{
		// The stealth factor follows the pedestrian streak: 3 at nine and 4 at seventeen. Under
		// the alarm it stays 1, though the streak achievements still come, and a hit on the hero
		// zeroes dontHurtCount and resets the combo to 1.
		PlayerPrefs.SetInt("NumNPC", 9);
		Host.Frame();
		Assert.Equal(3, MainGameScore.sneakFactor);
		PlayerPrefs.SetInt("NumNPC", 17);
		Host.Frame();
		Assert.Equal(4, MainGameScore.sneakFactor);
		Assert.Contains("ACH_FARTSTREAK_10", Host.Achievements);
		MainGameScore.sneakFactor = 1;
		MentBehavior.isAlarm = true;
		PlayerPrefs.SetInt("NumNPC", 31);
		Host.Frame();
		Assert.Equal(1, MainGameScore.sneakFactor);
		Assert.Contains("ACH_FARTSTREAK_30", Host.Achievements);
		hero.Damage(1);
		Assert.Equal(0, MainGameScore.dontHurtCount);
		Assert.Equal(1, MainGameScore.factor);
	}

	[Fact]
	public void SeveralHitsInOneFartGiveTheMultiHitBonus()
	{
		// Three pedestrians are in reach of one fart. fartCount reaches 3 and must clear within
		// 0.6 s, paying 100 each at combo 1 plus the 2000 triple bonus; the caption hides again
		// within 1.6 s. Seven hits give the third caption, +40000 and ACH_FARTLIKE.
		Collider2D[] people = Enumerable.Range(0, 3).Select(i => {
			GameObject p = (GameObject)Object.Instantiate(pedestrianPrefab, persons.transform);
			Host.Touch(fartReach, p.GetComponent<Collider2D>());
			return p.GetComponent<Collider2D>();
		}).ToArray();
		Fart();
		Host.Frame();
		Assert.Equal(3, MainGameScore.fartCount);
		Host.Run(0.6f);
		Assert.Equal(0, MainGameScore.fartCount);
		// The three hits of one frame score together at the combo of that moment.
		Assert.Equal(100 * 3 + 2000, MainGameScore.score);
		Assert.True(score.multiplyFart.activeSelf);
		Assert.Equal("Triple fart +2000", score.multiplyFart.GetComponentInChildren<Text>().text);
		Host.Run(1.6f);
		Assert.False(score.multiplyFart.activeSelf);

		MainGameScore.fartCount = 7;
		score.fartCountSum();
		Assert.Contains("ACH_FARTLIKE", Host.Achievements);
		Assert.Equal("Fart rampage +40000", score.multiplyFart.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void AnUnlockedBoosterAppearsAfterFourToNineKillsAndVanishes5SecondsLater()
	{
		// With GodBoost unlocked, the open list holds only boosters[1], GodMode. Kills are added
		// one per frame until its sprite shows, capped at 12 so the loop ends; the copy must last
		// past 4.9 s and be gone by 5.1 s.
		PlayerPrefs.SetInt("GodBoost", 1);
		score.addOpenBoosters();
		Assert.Equal(new[] { boosters[1] }, score.openBoosters);
		int kills = 0;
		while (Object.FindObjectsOfType<SpriteRenderer>().All(r => r.sprite == null || r.sprite.name != "GodMode") && kills < 12) {
			PlayerPrefs.SetInt("NumNPC", ++kills);
			Host.Frame();
		}
		Assert.InRange(kills, 5, 10);
		Host.Run(4.9f);
		Assert.Single(Object.FindObjectsOfType<Collider2D>(), c => c.CompareTag("GodMode"));
		Host.Run(0.2f);
		Assert.DoesNotContain(Object.FindObjectsOfType<Collider2D>(), c => c.CompareTag("GodMode"));
	}

	[Fact]
	public void ScoreAchievementsAreCheckedEvery3Seconds()
	{
		// Achievements must be checked on a 3 s rhythm: ten butch kills are not rewarded at 2 s
		// but are at 3.1 s.
		PlayerPrefs.SetInt("NumFitman", 10);
		Host.Run(2f);
		Assert.DoesNotContain("ACH_FITMAN_10", Host.Achievements);
		Host.Run(1.1f);
		Assert.Contains("ACH_FITMAN_10", Host.Achievements);
		PlayerPrefs.SetInt("NumMent", 50);
		Host.Run(3.1f);
		Assert.Contains("ACH_POLICE_50", Host.Achievements);
	}

	[Fact]
	public void TheFirstDueAwardShowsAfterADeathAndFireClosesIt()
	{
		// Enough total score and deaths for the first award. Each time isCheck is set, one award
		// shows: BabyBoost first, then, once Fire has closed it, FlyOpen with MedBoost and the
		// FartX stage notice.
		PlayerPrefs.SetInt("SumScore", 30001);
		PlayerPrefs.SetInt("MainDeathCount", 10);
		openBoostersStageMainScript.isCheck = true;
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("BabyBoost"));
		Assert.Contains("ACH_BOOST_BABY", Host.Achievements);
		Assert.True(unlocks.openBoost.activeSelf);
		Assert.Equal("baby", unlocks.boostSprite.sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("FlyOpen"));
		Fart();
		Assert.False(unlocks.openBoost.activeSelf);
		openBoostersStageMainScript.isCheck = true;
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("FlyOpen"));
		Assert.Equal(1, PlayerPrefs.GetInt("MedBoost"));
		Assert.True(unlocks.openStage.activeSelf);
		Assert.Equal("FartX", unlocks.stageTexts.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void LaterAwardsNeedTheirScoresAndTheGreenBoost()
	{
		// With the first awards taken and a large total, each check must grant the next of
		// GodBoost, MultyBoost and SpeedBoost. MGSOpen waits for GreenBoost and then shows the
		// Metal Smell Fart stage.
		PlayerPrefs.SetInt("FlyOpen", 1);
		PlayerPrefs.SetInt("BabyBoost", 1);
		PlayerPrefs.SetInt("SumScore", 260001);
		string[] expected = { "GodBoost", "MultyBoost", "SpeedBoost" };
		foreach (string key in expected) {
			openBoostersStageMainScript.isCheck = true;
			Host.Frame();
			Assert.Equal(1, PlayerPrefs.GetInt(key));
			Fart();
		}
		Assert.Equal(0, PlayerPrefs.GetInt("MGSOpen"));
		Assert.Contains("ACH_BOOST_SPEED", Host.Achievements);
		PlayerPrefs.SetInt("GreenBoost", 1);
		openBoostersStageMainScript.isCheck = true;
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("MGSOpen"));
		Assert.Equal("Metal Smell Fart", unlocks.stageTexts.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void ZKeyAddsNothingToTheTotalInAReleaseBuild()
	{
		// The z key must leave SumScore at 0.
		Host.Tap("z");
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("SumScore"));
	}

	[Fact]
	public void RestartNoticeAfterDeathAndFireBringsTheHeroBack()
	{
		// Sets up the state a restart must clear: an officer, a pedestrian, a
		// DestroyGameObjectScript object, the alarm, score 500 and a hero off the origin. The
		// notice must appear between 0.9 and 1.1 s after death, and Fire then resets all of it.
		MentBehavior ment = SpawnMent(new Vector3(2, 0));
		Object.Instantiate(pedestrianPrefab, persons.transform);
		Make("Incident").AddComponent<DestroyGameObjectScript>();
		MentBehavior.isAlarm = true;
		MainGameScore.score = 500;
		hero.transform.position = new Vector3(1, 1);
		hero.Damage(3);
		Host.Frame();
		Assert.True(hero.isDied);
		Host.Run(0.9f);
		Assert.False(restart.restartNotification.activeSelf);
		Host.Run(0.2f);
		Assert.True(restart.restartNotification.activeSelf);
		Fart();
		Host.Frame();
		Assert.False(hero.isDied);
		Assert.Equal(Vector2.zero, (Vector2)hero.transform.position);
		Assert.Equal(3, hero.curHealth);
		Assert.Equal(0, MainGameScore.score);
		Assert.False(MentBehavior.isAlarm);
		Assert.Equal(0, persons.transform.childCount);
		Assert.Null(Find<DestroyGameObjectScript>());
		Assert.False(restart.restartNotification.activeSelf);
	}

	[Fact]
	public void BlueTabletEndsTheStageInNoiseAndLoadsTheQuest()
	{
		AudioSource music = Make("Music").AddComponent<AudioSource>();
		NoiseWeirdScript noise = score.noise.AddComponent<NoiseWeirdScript>();
		score.noise.AddComponent<AudioSource>();
		noise.musicSource = music;
		noise.finishVolume = 0.8f;
		noise.turnOffSound = new AudioClip("turnOff");
		GameObject tablet = Make("BlueTablet");
		tablet.AddComponent<TabletBoostScript>();
		Collider2D c = tablet.AddComponent<BoxCollider2D>();
		c.isTrigger = true;
		Host.Frame();
		hero.transform.position = new Vector3(1, 0);
		Host.Touch(heroBody, c);
		Host.Frame();
		Host.Frame();
		// Two frames after the touch, the noise screen must be up, the tablet gone, pause off, the
		// hero disabled at the origin and the music muted. Within 2.1 s the noise reaches
		// finishVolume 0.8, and Pause is ignored.
		Assert.True(score.noise.activeSelf);
		Assert.Null(Find<TabletBoostScript>());
		Assert.False(pauseMenu.isPauseEnable);
		Assert.True(hero.isNotEnable);
		Assert.Equal(Vector2.zero, (Vector2)hero.transform.position);
		Assert.Equal(0f, music.volume);
		Host.Run(2.1f);
		Assert.Equal(0.8f, score.noise.GetComponent<AudioSource>().volume, 3);
		Host.Tap("Pause");
		Host.Frame();
		Assert.False(ZombieMain2Pause.isPause);

		// The noise clip's events.
		noise.SendMessage("playTurnOff");
		// playTurnOff must fade the noise to 0 within 1.1 s; loadNextLevel must make Zombie_Quest
		// the active scene after the next frame.
		Host.Run(1.1f);
		Assert.Equal(0f, score.noise.GetComponent<AudioSource>().volume);
		noise.SendMessage("loadNextLevel");
		Host.Frame();
		Assert.Equal("Zombie_Quest", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void CloudsScrollChainAtCheckAndGoAtCheckDel()
	{
		GameObject cloudPrefab = Host.Prefab("Clouds");
		cloudPrefab.AddComponent<Rigidbody2D>();
		cloudPrefab.AddComponent<BoxCollider2D>().isTrigger = true;
		clouds_go prefabScript = cloudPrefab.AddComponent<clouds_go>();
		// The cloud prefab moves at speed 1 and has an End child 10 units to its right. A copy
		// drifts to x ≈ -1 in one second; touching Check chains a second copy, and touching
		// CheckDel destroys the first.
		prefabScript.Spd = 1;
		prefabScript.clouds = cloudPrefab;
		prefabScript.endOfClouds = Make("End", cloudPrefab.transform).transform;
		prefabScript.endOfClouds.localPosition = new Vector3(10, 0);
		clouds_go first = Object.Instantiate(cloudPrefab).GetComponent<clouds_go>();
		Host.Run(1f);
		Assert.Equal(-1f, first.transform.position.x, 1);
		GameObject check = Make("Check");
		Collider2D checkCollider = check.AddComponent<BoxCollider2D>();
		Host.Touch(first.GetComponent<Collider2D>(), checkCollider);
		Host.Frame();
		Assert.Equal(2, Object.FindObjectsOfType<clouds_go>().Length);
		GameObject del = Make("CheckDel");
		Host.Touch(first.GetComponent<Collider2D>(), del.AddComponent<BoxCollider2D>());
		Host.Frame();
		Assert.Single(Object.FindObjectsOfType<clouds_go>());
	}

	[Fact]
	public void BackgroundFollowsTheHeroAndDepthFollowsHeight()
	{
		BackgroundMoving background = Make("Background").AddComponent<BackgroundMoving>();
		background.player = hero.transform;
		background.multSpeed = 0.5f;
		Zaxis depth = Make("Tree").AddComponent<Zaxis>();
		depth.transform.position = new Vector3(0, 2, 0);
		hero.transform.position = new Vector3(2, 0);
		Host.Frame();
		// The background must move half as far as the hero after the first frame: (6 - 2) × 0.5 =
		// 2. Zaxis sets the tree's z to its y, here 2.
		Assert.Equal(0f, background.transform.position.x, 3);
		hero.transform.position = new Vector3(6, 0);
		Host.Frame();
		Assert.Equal(2f, background.transform.position.x, 3);
		Assert.Equal(2f, depth.transform.position.z);

		GameObject puff = Host.Prefab("Puff");
		InstatiatePrefabScript maker = Make("Maker").AddComponent<InstatiatePrefabScript>();
		maker.prefab = puff;
		maker.parentGameObj = depth.gameObject;
		// The copy must sit at the parent's position with z 0.01 less: 2 becomes 1.99.
		maker.instatiatePrefab();
		GameObject copy = Host.Objects.Single(g => g.name == "Puff(Clone)");
		Assert.Equal(new Vector3(0, 2, 1.99f), copy.transform.position);
	}

	[Fact]
	public void SpawnedCarsMoveVerticallyAndTurnAtTheBand()
	{
		SpawnMove car = Make("Car").AddComponent<SpawnMove>();
		// After 3 s a SpawnMove car must have left y = 0 while staying between -1.2 and 0.8.
		Host.Run(3f);
		Assert.InRange(car.transform.position.y, -1.2f, 0.8f);
		Assert.NotEqual(0f, car.transform.position.y);
	}
}
