/*
 * Builds the zombie levels and tests their pieces one at a time. ZombieWorld's Level loads a scene
 * and, in one build callback, makes the pause menu, a hero with 3 health, a bullet prefab and a
 * zombie prefab that chases the hero and wakes through a child trigger, then runs the caller's
 * extra setup. The constructor does this for ZombieOutside1, so each test begins with a hero in
 * place, and further helpers add text boxes, loudspeakers, zombies, trigger zones, the boss and
 * taps. ZombieTests covers movement, shooting, health, the camera, zombies, bullets, dialogs,
 * notices, achievements, exits, keys and doors, much of it through the PlayerPrefs counters the
 * game keeps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Zombie stage: scenes "ZombieOutside1", "ZombieOutside2new", "ZombieOutside3" and "Final".
public abstract class ZombieWorld : World
{
	/// <summary>
	/// Filled by each Level call, so after a second Level in one test these refer to the newly
	/// built hero, pause menu and prefab.
	/// </summary>
	protected playerZombieBehavior hero;
	protected Collider2D heroBody;
	protected ZombieMain2Pause pause;
	protected GameObject zombiePrefab;

	/// <summary>
	/// C# runs World's constructor first, so the static fields and the host are reset before this
	/// first level loads.
	/// </summary>
	protected ZombieWorld()
	{
		Level("ZombieOutside1");
	}

	protected void Level(string scene, System.Action more = null)
	{
		Host.Load(scene);
		Host.Build(() => {
			pause = BuildPauseMenu();
			GameObject h = Make("Hero");
			h.tag = "Player";
			h.AddComponent<Rigidbody2D>();
			h.AddComponent<Animator>();
			// heroBody is the hero's side of every Host.Touch that puts the hero in a zone.
			heroBody = h.AddComponent<BoxCollider2D>();
			// Wire runs before the lines below because they use gunPoint and afterDieNotification,
			// which exist only once Wire has made them.
			hero = Wire(h.AddComponent<playerZombieBehavior>());
			hero.audioSource = h.AddComponent<AudioSource>();
			// Health 3 matches the four heart sprites below, indexed by remaining health: the
			// tests expect hearts2 at 2 and hearts0 at death.
			hero.maxHealth = 3;
			hero.canMove = true;
			hero.bullSpeed = 300;
			hero.fartUI = Make("FartUI").AddComponent<RectTransform>();
			hero.healthCounterImg = Make("Hearts").AddComponent<Image>();
			hero.HeartSprites = Enumerable.Range(0, 4).Select(i => new Sprite("hearts" + i)).ToArray();
			hero.gunPoint.SetParent(h.transform);
			hero.afterDieNotification.SetActive(false);
			// The bullet prefab's Rigidbody2D is what the hero fires; its trigger collider and
			// Animator are what the bullet tests touch and read.
			GameObject bullet = Host.Prefab("FartBullet");
			bullet.AddComponent<Animator>();
			bullet.AddComponent<BoxCollider2D>().isTrigger = true;
			hero.bullet = bullet.AddComponent<Rigidbody2D>();
			bullet.AddComponent<playerZombieBullet>();

			// The zombie prefab is tagged NPC, gets a path follower aimed at the hero, and has a
			// child named WakeTrigger through which a waiting zombie is woken.
			zombiePrefab = Host.Prefab("Zombie");
			zombiePrefab.tag = "NPC";
			zombiePrefab.AddComponent<Rigidbody2D>();
			zombiePrefab.AddComponent<Animator>();
			zombiePrefab.AddComponent<AudioSource>();
			zombiePrefab.AddComponent<BoxCollider2D>().isTrigger = true;
			zombiePrefab.AddComponent<AILerpZombie1>().target = h.transform;
			zombiePrefab.AddComponent<zombieBehavior>();
			GameObject wake = Make("WakeTrigger", zombiePrefab.transform);
			wake.AddComponent<BoxCollider2D>().isTrigger = true;
			wake.AddComponent<zombieTrigger>();
			// The caller's setup runs last inside the same callback, so it can use hero, heroBody
			// and zombiePrefab.
			more?.Invoke();
		});
		Host.Frame();
	}

	// A loudspeaker talking through the level's text box.
	protected ZombieTextBox TextBox()
	{
		ZombieTextBox box = null;
		Host.Build(() => {
			GameObject g = Make("TextBox");
			g.AddComponent<AudioSource>();
			box = g.AddComponent<ZombieTextBox>();
			box.textBox = Make("Box", g.transform);
			box.textUI = Label("Text", box.textBox.transform);
			box.player = hero;
			box.typeSpeed = 0.05f;
			// With stopPlayerMovement on, the tests expect the hero to be held while the box is
			// open.
			box.stopPlayerMovement = true;
		});
		Host.Frame();
		return box;
	}

	protected NewMessageActivateZombie Loudspeaker(string name, string lines, ZombieTextBox box, bool active = true)
	{
		NewMessageActivateZombie speaker = null;
		Host.Build(() => {
			Collider2D c = Zone(name);
			// A speaker can start inactive, to be shown later through another speaker's
			// ChangeMessage.
			c.gameObject.SetActive(active);
			speaker = c.gameObject.AddComponent<NewMessageActivateZombie>();
			speaker.theText = new TextAsset(lines);
			speaker.nameText = Label("Name", null);
			speaker.destroyAfterPlayed = true;
		});
		return speaker;
	}

	protected zombieBehavior Zombie(Vector3 at, bool waiting = false)
	{
		GameObject z = (GameObject)Object.Instantiate(zombiePrefab, at, Quaternion.identity);
		// isWaiting is set before any frame runs on the new zombie.
		z.GetComponent<zombieBehavior>().isWaiting = waiting;
		Host.Frame();
		return z.GetComponent<zombieBehavior>();
	}

	protected static Collider2D Zone(string name, string tag = "Untagged")
	{
		GameObject g = Make(name);
		// The default is Unity's built-in "Untagged"; tests pass Snake, Finish or NPCDestroy where
		// the tag matters.
		g.tag = tag;
		Collider2D c = g.AddComponent<BoxCollider2D>();
		c.isTrigger = true;
		return c;
	}

	protected void Tap(string button)
	{
		Host.Tap(button);
		Host.Frame();
	}

	// The final boss with its attack zones, health bar and dying lines.
	protected ZombieBossScript Boss(Vector3 at = new Vector3())
	{
		ZombieBossScript boss = null;
		Host.Build(() => {
			GameObject b = Make("Boss");
			b.tag = "NPC";
			b.transform.position = at;
			b.AddComponent<Animator>();
			b.AddComponent<Rigidbody2D>();
			b.AddComponent<AudioSource>();
			b.AddComponent<BoxCollider2D>().isTrigger = true;
			boss = Wire(b.AddComponent<ZombieBossScript>());
			// Health 4, speed 1 and attack distance 0.3 are the numbers the boss tests reckon
			// with, such as a bar at 0.75 after one hit.
			boss.health = 4;
			boss.moveSpd = 1;
			boss.attackDist = 0.3f;
			boss.healthUI = Make("BossHealth").AddComponent<RectTransform>();
			boss.dyingTexts = new[] { "Argh...", "Why..." };
			boss.textBox.SetActive(false);
			// Both attack areas are trigger zones with ZombieFallAttackTrace and a dmg of 1:
			// fallAttackTrace for the slam, bossAttack for the strike, which also gets an Animator
			// for its Attack flag.
			boss.fallAttackTrace = Zone("FallTrace").gameObject.AddComponent<ZombieFallAttackTrace>();
			boss.bossAttack = Zone("BossAttack").gameObject.AddComponent<ZombieFallAttackTrace>();
			boss.bossAttack.gameObject.AddComponent<Animator>();
			boss.fallAttackTrace.dmg = boss.bossAttack.dmg = 1;
			// The zombie the boss calls up is made from this body, the zombie prefab's
			// Rigidbody2D.
			boss.zombie = zombiePrefab.GetComponent<Rigidbody2D>();
			boss.explode = Host.Prefab("Explosion");
		});
		Host.Frame();
		return boss;
	}
}

public class ZombieTests : ZombieWorld
{
	[Fact]
	public void AxesMoveTheHeroAndFireShootsTheWayItFacesAtAnEnergyCost()
	{
		// Axis -1 gives a velocity of (-5, 0) and leaves the hero facing left, so the shot fired
		// after the axis returns to 0 still flies left.
		Host.Axis("Horizontal", -1);
		Host.Frame();
		Assert.Equal(new Vector2(-5, 0), hero.GetComponent<Rigidbody2D>().velocity);
		Host.Axis("Horizontal", 0);
		Host.Frame();
		// A 0.1 s press and a release fire one bullet and lower the fartUI bar below 1; 3.5 s
		// later the bar has refilled past that level and the bullet is gone.
		Host.Press("Fire");
		Host.Run(0.1f);
		Host.Release("Fire");
		Host.Frame();
		playerZombieBullet bullet = Find<playerZombieBullet>();
		Assert.NotNull(bullet);
		Assert.True(bullet.GetComponent<Rigidbody2D>().velocity.x < 0);
		Assert.True(hero.fartUI.localScale.x < 1);
		float spent = hero.fartUI.localScale.x;
		Host.Run(3.5f);
		Assert.True(hero.fartUI.localScale.x > spent);
		Assert.True(bullet == null);
	}

	[Fact]
	public void HoldingFireEmptiesTheBarAndThenOnlyTheRefillAllowsShots()
	{
		Host.Press("Fire");
		Host.Run(6f);
		// Shots are counted by the clips played on the hero's audio source.
		int burst = hero.audioSource.played.Count;
		Host.Run(2f);
		// Each shot costs 0.08 of the bar and the bar refills 0.1 a second while shooting.
		Assert.InRange(burst, 16, 19);
		Assert.True(hero.fartUI.localScale.x < 0.1f);
		// Over the next 2 s the refill adds about 0.2, worth 2.5 shots at 0.08, hence 1 to 3 more
		// shots while the bar stays under 0.1.
		Assert.InRange(hero.audioSource.played.Count - burst, 1, 3);
	}

	[Fact]
	public void DamageTakesAHeartWithBlinkingAndDeathWaitsForFireToRestart()
	{
		// Each hit costs one heart and the sprite follows: health 3 to 2 shows hearts2.
		hero.Damage(1);
		Assert.Equal(2, hero.curHealth);
		Assert.Equal("hearts2", hero.healthCounterImg.sprite.name);
		// A hit during the blink after the last one is ignored; waiting 1.6 s each time lets the
		// next hits land, taking health 2 to 1 and then to 0.
		hero.Damage(1);
		Assert.Equal(2, hero.curHealth);
		Host.Run(1.6f);
		hero.Damage(1);
		Host.Run(1.6f);
		// A level count of 4 kills is set just before death so the restart can be seen to clear
		// it.
		PlayerPrefs.SetInt("LevelDeadZombies", 4);
		hero.Damage(1);
		Host.Frame();
		// Died is static; World's constructor resets it for each test.
		Assert.True(playerZombieBehavior.Died);
		Assert.Equal("hearts0", hero.healthCounterImg.sprite.name);
		// The restart notice appears between 0.9 s and 1.1 s after death; Fire then loads
		// ZombieOutside1 a second time after the constructor's load and sets LevelDeadZombies back
		// to 0.
		Host.Run(0.9f);
		Assert.False(hero.afterDieNotification.activeSelf);
		Host.Run(0.2f);
		Assert.True(hero.afterDieNotification.activeSelf);
		Tap("Fire");
		Assert.Equal(new[] { "ZombieOutside1", "ZombieOutside1" }, Host.Loaded.ToArray());
		Assert.Equal(0, PlayerPrefs.GetInt("LevelDeadZombies"));
	}

	[Fact]
	public void DeathInTheFinalRestartsWithTheFinalParameter()
	{
		Level("Final");
		// With isMyRestart on, the Fire restart in the final stores finalRestart 1, which the
		// final controller reads to skip its opening cutscene.
		hero.isMyRestart = true;
		hero.Damage(3);
		Host.Run(1.1f);
		Tap("Fire");
		Assert.Equal(1, PlayerPrefs.GetInt("finalRestart"));
		Assert.Equal("Final", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void FireAtTheMedicalStationHeals()
	{
		MedicalAssScript station = null;
		Host.Build(() => {
			Collider2D z = Zone("Medical");
			z.gameObject.AddComponent<Animator>();
			station = Wire(z.gameObject.AddComponent<MedicalAssScript>());
		});
		// Damage 2 leaves one heart; after the 1.6 s blink, Fire in the station's zone on a frame
		// without a physics step heals to the full 3 and raises animFart's Fart for under 0.6 s.
		hero.Damage(2);
		Host.Run(1.6f);
		Host.Touch(heroBody, station.GetComponent<Collider2D>());
		Host.Frame();
		TapBetweenSteps("Fire");
		Assert.Equal(3, hero.curHealth);
		Assert.True(station.animFart.GetBool("Fart"));
		Host.Run(0.6f);
		Assert.False(station.animFart.GetBool("Fart"));
	}

	[Fact]
	public void CameraFollowsTheHeroWithinItsBounds()
	{
		zombieMainCam cam = null;
		Host.Build(() => {
			cam = Make("Main Camera").AddComponent<zombieMainCam>();
			cam.person = hero.gameObject;
			// axisZee is the camera's z in both expected positions, and the bounds x1, y1, x2 and
			// y2 are all 1.
			cam.axisZee = -10;
			cam.x1 = cam.y1 = cam.x2 = cam.y2 = 1;
		});
		hero.transform.position = new Vector3(5, 2);
		Host.Frame();
		// With the hero at (5, 2) the camera sits at (5, 2.1); with the hero at (20, 9) it stays
		// at x 5 and reaches y 8.38, so in x it does not follow past 5.
		Assert.Equal(new Vector3(5, 2.1f, -10), cam.transform.position);
		hero.transform.position = new Vector3(20, 9);
		Host.Frame();
		Assert.Equal(new Vector3(5, 8.38f, -10), cam.transform.position);
	}

	[Fact]
	public void AWaitingZombieWakesInItsTriggerChasesAndStrikes()
	{
		hero.transform.position = new Vector3(3, 0);
		// A waiting zombie stays at x 0 for 0.5 s; only the hero touching its WakeTrigger child
		// clears isWaiting.
		zombieBehavior zombie = Zombie(new Vector3(0, 0), waiting: true);
		Host.Run(0.5f);
		Assert.Equal(0f, zombie.transform.position.x);
		Host.Touch(heroBody, zombie.transform.Find("WakeTrigger").GetComponent<Collider2D>());
		Host.Frame();
		Assert.False(zombie.isWaiting);
		Host.Run(1f);
		// Once woken it covers more than 2 of the 3 units to the hero in a second.
		Assert.True(zombie.transform.position.x > 2f);
		// Touching the zombie's body starts its attack and stops its path follower; leaving ends
		// both.
		Host.Touch(heroBody, zombie.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(zombie.isAttacking);
		Assert.False(zombie.GetComponent<AILerpZombie1>().canMove);
		// The strike clip calls damagePlayer.
		zombie.SendMessage("damagePlayer");
		Assert.Equal(2, hero.curHealth);
		Host.Untouch(heroBody, zombie.GetComponent<Collider2D>());
		Host.Frame();
		Assert.False(zombie.isAttacking);
		Assert.True(zombie.GetComponent<AILerpZombie1>().canMove);
	}

	[Fact]
	public void ThreeBulletHitsKillAZombie()
	{
		// 49 stored kills plus this one make 50, the count behind ACH_ZOMBIE_50; the kill also
		// adds 1 to the level's counter.
		PlayerPrefs.SetInt("DeadZombies", 49);
		zombieBehavior zombie = Zombie(new Vector3(0, 0));
		// Zombie health is 3, so the third damage call kills; 0.6 s pass after each.
		for (int i = 0; i < 3; i++) {
			zombie.damage();
			Host.Run(0.6f);
		}
		Assert.True(zombie.isDie);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelDeadZombies"));
		Assert.Contains("ACH_ZOMBIE_50", Host.Achievements);
		// A dead zombie loses its path follower and its collider.
		Assert.Null(zombie.GetComponent<AILerpZombie1>());
		Assert.Null(zombie.GetComponent<Collider2D>());
	}

	[Fact]
	public void BulletsPassSnakeHitZombiesAndDieOnAnythingElse()
	{
		zombieBehavior zombie = Zombie(new Vector3(0, 0));
		GameObject b = (GameObject)Object.Instantiate(hero.bullet.gameObject, new Vector3(-1, 0), Quaternion.identity);
		Host.Frame();
		// A bullet passes through a Snake-tagged zone with its collider intact.
		Host.Touch(b.GetComponent<Collider2D>(), Zone("Snake", "Snake"));
		Host.Frame();
		Assert.NotNull(b.GetComponent<Collider2D>());
		// On a zombie it takes 1 of the 3 health and sets its Destroy flag, and the bullet is gone
		// 0.35 s later.
		Host.Touch(b.GetComponent<Collider2D>(), zombie.GetComponent<Collider2D>());
		Host.Frame();
		Assert.Equal(2, zombie.health);
		Assert.True(b.GetComponent<Animator>().GetBool("Destroy"));
		Host.Run(0.35f);
		Assert.True(b == null);

		GameObject wall = (GameObject)Object.Instantiate(hero.bullet.gameObject, new Vector3(-1, 0), Quaternion.identity);
		Host.Frame();
		// On an untagged zone the bullet loses its collider in the same frame.
		Host.Touch(wall.GetComponent<Collider2D>(), Zone("Wall"));
		Host.Frame();
		Assert.Null(wall.GetComponent<Collider2D>());
	}

	[Fact]
	public void FireWallsFlyInAndBurnTheHero()
	{
		HellWallSpawn spawn = null;
		Host.Build(() => {
			spawn = Make("HellSpawn").AddComponent<HellWallSpawn>();
			GameObject wall = Host.Prefab("HellWall");
			wall.AddComponent<BoxCollider2D>().isTrigger = true;
			wall.AddComponent<HellWall>();
			spawn.hellFire = wall.AddComponent<Rigidbody2D>();
			spawn.wallSpawns = new[] { Make("S1").transform, Make("S2").transform, Make("S3").transform };
			// With spawnTime 1 the first wall appears by 1.1 s; 0.5 s later it has moved past x
			// 0.5, and touching the hero takes a heart and removes the wall.
			spawn.wallSpeed = 100;
			spawn.spawnTime = 1;
		});
		Host.Run(1.1f);
		HellWall fire = Find<HellWall>();
		Assert.NotNull(fire);
		Host.Run(0.5f);
		Assert.True(fire.transform.position.x > 0.5f);
		Host.Touch(fire.GetComponent<Collider2D>(), heroBody);
		Host.Frame();
		Assert.Equal(2, hero.curHealth);
		Assert.True(fire == null);

		// By 2.2 s another wall exists; touching a Finish-tagged zone removes it within 1.1 s.
		Host.Run(0.6f);
		HellWall other = Object.FindObjectsOfType<HellWall>().First();
		Host.Touch(other.GetComponent<Collider2D>(), Zone("End", "Finish"));
		Host.Frame();
		Host.Run(1.1f);
		Assert.True(other == null);
	}

	[Fact]
	public void MinionsDieWithTheBoss()
	{
		ZombieBossScript boss = Boss(new Vector3(5, 0));
		zombieBehavior minion = Zombie(new Vector3(0, 0));
		// ZombieDieAfterBoss ties the minion to the boss: with boss health set to 0 the minion is
		// dead within 0.1 s.
		minion.gameObject.AddComponent<ZombieDieAfterBoss>();
		Host.Frame();
		boss.health = 0;
		Host.Run(0.1f);
		Assert.True(minion.isDie);
	}

	[Fact]
	public void DestroyingBulletsZoneRemovesNPCDestroyObjects()
	{
		// The zone and the NPCDestroy-tagged object are made directly; one touch and a frame must
		// destroy the object.
		Collider2D zone = Zone("BulletEater");
		zone.gameObject.AddComponent<ZombieDestroyBulletsScript>();
		Collider2D junk = Zone("Junk", "NPCDestroy");
		Host.Touch(zone, junk);
		Host.Frame();
		Assert.True(junk == null);
	}

	[Fact]
	public void ALoudspeakerStopsTheHeroTypesItsLinesAndFreesTheHeroAtTheEnd()
	{
		ZombieTextBox box = TextBox();
		// The follow-up speaker starts inactive; ChangeMessage on the first speaker shows it once
		// the hero leaves after the talk.
		NewMessageActivateZombie next = Loudspeaker("Next", "Next one.", box, false);
		// The text splits at the newline into "Hello there." and "Go on.".
		NewMessageActivateZombie speaker = Loudspeaker("Speaker", "Hello there.\nGo on.", box);
		// isThatAnonimus makes the name read "Anonimus:".
		speaker.isThatAnonimus = true;
		speaker.gameObject.AddComponent<ChangeMessage>().newMessage = next.gameObject;
		Host.Frame();
		Host.Touch(heroBody, speaker.GetComponent<Collider2D>());
		Host.Frame();
		Assert.False(hero.canMove);
		Assert.Equal("Anonimus:", speaker.nameText.text);
		// At 0.05 s a character, one frame shows only part of the 12-character first line; Fire
		// completes it, and the next Fire starts "Go on.", whose 6 characters need 0.3 s, well
		// inside the 1 s run.
		Assert.True(box.textUI.text.Length < "Hello there.".Length);
		Tap("Fire");
		Host.Frame();
		Assert.Equal("Hello there.", box.textUI.text);
		Tap("Fire");
		Host.Run(1f);
		Assert.Equal("Go on.", box.textUI.text);
		// Fire after the last line closes the box and gives the hero movement back.
		Tap("Fire");
		Assert.False(box.isActiveTextBox);
		Assert.True(hero.canMove);

		// Leaving the zone afterwards hides the speaker and shows next.
		Host.Untouch(heroBody, speaker.GetComponent<Collider2D>());
		Host.Frame();
		Assert.False(speaker.gameObject.activeSelf);
		Assert.True(next.gameObject.activeSelf);
	}

	[Fact]
	public void SkipClosesTheBoxAndRussianNamesTheSpeaker()
	{
		// Rus 1 changes the name to "FartMan:", and Skip closes the box at once, freeing the hero.
		PlayerPrefs.SetInt("Rus", 1);
		ZombieTextBox box = TextBox();
		NewMessageActivateZombie speaker = Loudspeaker("Speaker", "Line.", box);
		MyTextClass rus = speaker;
		Host.Frame();
		Host.Touch(heroBody, speaker.GetComponent<Collider2D>());
		Host.Frame();
		Assert.Equal("FartMan:", speaker.nameText.text);
		Tap("Skip");
		Assert.False(box.isActiveTextBox);
		Assert.True(hero.canMove);
	}

	[Fact]
	public void NoticesAndPointersShowWhileTheHeroIsNear()
	{
		NotificationText notice = null;
		ZombiePointerScript pointer = null;
		Host.Build(() => {
			// The canvas tagged ZombieNotification with a Text child is where the notice's text is
			// expected to appear, hidden until the hero enters the notice's zone.
			GameObject canvas = Make("NoticeCanvas");
			canvas.tag = "ZombieNotification";
			Label("Text", canvas.transform);
			notice = Zone("Notice").gameObject.AddComponent<NotificationText>();
			notice.text = "Press \"Fire\" to restart";
			pointer = Zone("Pointer").gameObject.AddComponent<ZombiePointerScript>();
			pointer.information = Make("Info", null, false);
		});
		Host.Frame();
		Assert.False(notice.canvasText.activeSelf);
		Host.Touch(heroBody, notice.GetComponent<Collider2D>());
		Host.Touch(heroBody, pointer.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(notice.canvasText.activeSelf);
		Assert.Equal("Press \"Fire\" to restart", notice.canvasText.GetComponentInChildren<Text>().text);
		Assert.True(pointer.information.activeSelf);
		// Fire hides the notice while the hero is still in its zone; the pointer's information
		// hides only when the hero leaves.
		Tap("Fire");
		Assert.False(notice.canvasText.activeSelf);
		Host.Untouch(heroBody, pointer.GetComponent<Collider2D>());
		Host.Frame();
		Assert.False(pointer.information.activeSelf);
	}

	[Fact]
	public void TheDeadEndTalksGrantsItsAchievementAndShowsItsSecretAfterFourRounds()
	{
		DeadEndScript deadEnd = null;
		Host.Build(() => {
			Collider2D c = Zone("DeadEnd");
			c.gameObject.AddComponent<Animator>();
			deadEnd = c.gameObject.AddComponent<DeadEndScript>();
			deadEnd.textBox = Make("DeadEndBox");
			Label("Text", deadEnd.textBox.transform);
			deadEnd.texts = new[] { "Dead end.", "Really." };
			deadEnd.secretText = "The secret.";
		});
		Host.Frame();
		Host.Touch(heroBody, deadEnd.GetComponent<Collider2D>());
		Host.Frame();
		Text text = deadEnd.textBox.GetComponentInChildren<Text>();
		// Entering grants ACH_DEADEND and shows the first line.
		Assert.Contains("ACH_DEADEND", Host.Achievements);
		Assert.Equal("Dead end.", text.text);
		// Each Fire shows the other line, so taps 1 to 7 alternate and end on "Really."; tap 8
		// completes four rounds of the two lines and shows secretText instead.
		for (int i = 0; i < 7; i++) Tap("Fire");
		Assert.Equal("Really.", text.text);
		Tap("Fire");
		Assert.Equal("The secret.", text.text);
		// Leaving the zone hides the box.
		Host.Untouch(heroBody, deadEnd.GetComponent<Collider2D>());
		Host.Frame();
		Assert.False(deadEnd.textBox.activeSelf);
	}

	[Fact]
	public void AchievementZonesLightsAndSoundsDoTheirPart()
	{
		TurnOnAchievementTrigger zone = null;
		LightBlinkedScript light = null;
		soundOff off = null;
		zombiePlaySound sound = null;
		Host.Build(() => {
			zone = Zone("Achievement").gameObject.AddComponent<TurnOnAchievementTrigger>();
			zone.achievement = "ACH_SECRET";
			light = Make("Lamp").AddComponent<LightBlinkedScript>();
			light.gameObject.AddComponent<Animator>();
			off = Make("SoundOff").AddComponent<soundOff>();
			off.source = Make("Siren");
			sound = Wire(Make("Sound").AddComponent<zombiePlaySound>());
		});
		// The zone grants ACH_SECRET on touch and destroys itself.
		Host.Touch(heroBody, zone.GetComponent<Collider2D>());
		Host.Frame();
		Assert.Contains("ACH_SECRET", Host.Achievements);
		Assert.True(zone == null);
		// By 8.1 s soundOff has hidden its source.
		Host.Run(8.1f);
		Assert.False(off.source.activeSelf);
		bool blinked = false;
		// The lamp's Move flag is sampled over 1100 frames and need only be up on one of them.
		for (int i = 0; i < 1100; i++) { Host.Frame(); blinked |= light.GetComponent<Animator>().GetBool("Move"); }
		Assert.True(blinked);
		// Wire made both the clip and the audio source, so playClip must play that very clip on
		// that source.
		sound.playClip();
		Assert.Contains(sound.clip, sound.audioSource.played);
	}

	[Fact]
	public void FireAtTheExitCarriesTheKillsOnAndLoadsTheNextLevel()
	{
		// Leaving the first level with 5 level kills moves them into DeadZombies, clears
		// LevelDeadZombies, counts one finished level and loads ZombieOutside2new.
		GoToNextLevel exit = Exit(toSecond: true);
		PlayerPrefs.SetInt("LevelDeadZombies", 5);
		Tap("Fire");
		Assert.Equal(5, PlayerPrefs.GetInt("DeadZombies"));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelDeadZombies"));
		Assert.Equal(1, PlayerPrefs.GetInt("ZombieLevels"));
		Assert.Equal("ZombieOutside2new", SceneManager.GetActiveScene().name);

		// The second exit adds 2 more: 5 + 2 = 7 kills in total, 2 levels, and ZombieOutside3.
		Level("ZombieOutside2new");
		exit = Exit(toThird: true);
		PlayerPrefs.SetInt("LevelDeadZombies", 2);
		Tap("Fire");
		Assert.Equal(7, PlayerPrefs.GetInt("DeadZombies"));
		Assert.Equal(2, PlayerPrefs.GetInt("ZombieLevels"));
		Assert.Equal("ZombieOutside3", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AOneKillRunGrantsItsAchievementOnTheWayToTheFinal()
	{
		// With neither flag set, NextZombieLevel 3 sends the exit to Final; one stored kill earns
		// ACH_ZOMBIE_1 and ZombieLevels becomes 3.
		PlayerPrefs.SetInt("NextZombieLevel", 3);
		PlayerPrefs.SetInt("DeadZombies", 1);
		Exit();
		Tap("Fire");
		Assert.Contains("ACH_ZOMBIE_1", Host.Achievements);
		Assert.Equal(3, PlayerPrefs.GetInt("ZombieLevels"));
		Assert.Equal("Final", SceneManager.GetActiveScene().name);
	}

	GoToNextLevel Exit(bool toSecond = false, bool toThird = false)
	{
		// Builds an exit zone with a hidden load screen and puts the hero in it, leaving the Fire
		// press to the caller.
		GoToNextLevel exit = null;
		Host.Build(() => {
			exit = Zone("Exit").gameObject.AddComponent<GoToNextLevel>();
			exit.toSecondLevel = toSecond;
			exit.toThirdLevel = toThird;
			exit.loadscreen = Make("LoadScreen", null, false);
		});
		Host.Touch(heroBody, exit.GetComponent<Collider2D>());
		Host.Frame();
		return exit;
	}

	[Fact]
	public void KeysAreTakenWithFireAndSaved()
	{
		// Sock is set before the key is built and is deleted one frame later, while BananaKey
		// still reads 0.
		PlayerPrefs.SetInt("Sock", 1);
		takeSecretKey key = null;
		Host.Build(() => {
			key = Zone("Banana").gameObject.AddComponent<takeSecretKey>();
			key.keyName = "BananaKey";
			key.level = 1;
		});
		Host.Frame();
		Assert.False(PlayerPrefs.HasKey("Sock"));
		Assert.Equal(0, PlayerPrefs.GetInt("BananaKey"));
		// Fire in the zone stores BananaKey as 1 and removes the key object.
		Host.Touch(heroBody, key.GetComponent<Collider2D>());
		Host.Frame();
		Tap("Fire");
		Assert.Equal(1, PlayerPrefs.GetInt("BananaKey"));
		Assert.True(key == null);
	}

	[Fact]
	public void TheGateOpensWithTheKeyThatDropsWhenItsCarrierDies()
	{
		TakeKeyZombie key = null;
		OpenGateAndMakeNewGromkogovor gate = null;
		DoYouHaveKey drop = null;
		// The carrier is a waiting zombie at (2, 1), so it stays where the key is expected to
		// drop.
		zombieBehavior carrier = Zombie(new Vector3(2, 1), waiting: true);
		Host.Build(() => {
			key = Zone("Key").gameObject.AddComponent<TakeKeyZombie>();
			key.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite("key");
			// The key starts hidden and is shown only once its carrier is gone.
			key.gameObject.SetActive(false);
			key.player = hero;
			key.notification = Label("KeyNotice", null).gameObject;
			key.text = "You've got a key";
			gate = Zone("Gate").gameObject.AddComponent<OpenGateAndMakeNewGromkogovor>();
			gate.player = hero;
			gate.newGromk = Make("NewLoudspeaker", null, false);
			drop = Make("Drop").AddComponent<DoYouHaveKey>();
			drop.target = carrier.gameObject;
			drop.key = key.gameObject;
			drop.keyNotification = Make("KeyDropped", null, false);
		});
		Host.Frame();
		// Without the key the gate stays.
		Host.Touch(heroBody, gate.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(gate != null);
		Host.Untouch(heroBody, gate.GetComponent<Collider2D>());
		Host.Frame();

		// Object.Destroy completes only after the current frame's updates, which is why two frames
		// run before the key is checked at the carrier's (2, 1).
		Object.Destroy(carrier.gameObject);
		Host.Frame();
		Host.Frame();
		Assert.True(key.gameObject.activeSelf);
		Assert.Equal(new Vector3(2, 1), key.transform.position);
		Assert.True(drop.keyNotification.activeSelf);
		// Taking the key sets haveKey; the key object is gone 1.6 s later, and touching the gate
		// then removes it and shows newGromk.
		Host.Touch(heroBody, key.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(hero.haveKey);
		Host.Run(1.6f);
		Assert.True(key == null);
		Host.Touch(heroBody, gate.GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(gate == null);
		// gate compares equal to null once destroyed, yet its newGromk field is still readable.
		Assert.True(gate.newGromk.activeSelf);
	}

	[Fact]
	public void TheSecretDoorOpensOneLockPerFireThenLoadsTheSecretRoom()
	{
		// With all three keys stored, each Fire opens one lock in the order Banana, Sword, Pig and
		// names it in notifications.
		PlayerPrefs.SetInt("BananaKey", 1);
		PlayerPrefs.SetInt("SwordKey", 1);
		PlayerPrefs.SetInt("PigKey", 1);
		SecretDoorScript door = null;
		Host.Build(() => {
			GameObject canvas = Make("NoticeCanvas");
			canvas.tag = "ZombieNotification";
			Label("Text", canvas.transform);
			Collider2D c = Zone("SecretDoor");
			c.gameObject.AddComponent<Animator>();
			c.gameObject.AddComponent<AudioSource>();
			c.gameObject.AddComponent<NotificationText>();
			door = c.gameObject.AddComponent<SecretDoorScript>();
			door.bananOpen = "Banana lock opened";
			door.swordOpen = "Sword lock opened";
			door.pigOpen = "Pig lock opened";
			door.haventKey = "You haven't got a key";
			door.notifications = Label("DoorNotice", null);
			door.loadscreen = Make("LoadScreen", null, false);
		});
		Host.Frame();
		Host.Touch(heroBody, door.GetComponent<Collider2D>());
		Host.Frame();
		Animator anim = door.GetComponent<Animator>();
		Tap("Fire");
		Assert.True(anim.GetBool("Banana"));
		Assert.False(anim.GetBool("Sword"));
		Assert.Equal("Banana lock opened", door.notifications.text);
		Tap("Fire");
		Tap("Fire");
		Assert.True(anim.GetBool("Pig"));
		// A fourth Fire, with every lock open, shows haventKey.
		Tap("Fire");
		Assert.Equal("You haven't got a key", door.notifications.text);
		// The opening clip's events.
		door.SendMessage("finishOpen");
		door.SendMessage("doorOpened");
		// After the two clip events and a frame, Fire sets SecretZombie to 1 and loads SecretRoom.
		Host.Frame();
		Tap("Fire");
		Assert.Equal(1, PlayerPrefs.GetInt("SecretZombie"));
		Assert.Equal("SecretRoom", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LevelThreeStartsWhereTheSockSays()
	{
		// Runs the start twice in one test, with Sock 0 and Sock 1, loading the level anew each
		// time.
		foreach (int sock in new[] { 0, 1 }) {
			PlayerPrefs.SetInt("Sock", sock);
			StartZombieThird start = null;
			Level("ZombieOutside3", () => {
				start = Wire(Zone("Start").gameObject.AddComponent<StartZombieThird>());
				start.sockTransform.position = new Vector3(10, 2);
				start.startTransform.position = new Vector3(-3, 0);
				start.source.enabled = false;
			});
			// Sock 1 puts the hero at sockTransform (10, 2) and keeps textBox hidden; Sock 0 uses
			// startTransform (-3, 0) and shows it.
			Assert.Equal(sock == 1 ? new Vector2(10, 2) : new Vector2(-3, 0), (Vector2)hero.transform.position);
			Assert.Equal(sock == 0, start.textBox.activeSelf);
		}
	}
}
