/*
 * Exercises the later zombie scenes through ZombieWorld's Level, which loads a scene and builds
 * the hero, pause menu and zombie prefab, then runs an optional callback for the scene's own
 * objects. Controllers is that callback for level 2 and the final: it adds the tagged notice,
 * blackout, lightout and controller objects, and keeps the two fade animators and the symbol
 * dictionary in fields for the asserts. Smaller helpers each build one room, talker or cutscene.
 * Events that animation clips would raise are fired by name with SendMessage. Time moves only
 * through Host.Frame and Host.Run, so each expected state is tied to a stated number of seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Zombie stage: the level 2 maze and traps, the final boss, the cutscenes and the credits.
public class ZombieFinalTests : ZombieWorld
{
	/// <summary>
	/// Set by each Controllers call, so after a reload it refers to the new scene's controller; the
	/// two animators below are read for their Move and Black flags.
	/// </summary>
	ZombieDictionaryZnaks dictionary;
	Animator blackout, lightout;

	// What level 2 and the final hold for the maze, the fades and the notices.
	void Controllers()
	{
		GameObject notice = Make("Notice");
		notice.tag = "ZombieNotification";
		Label("Text", notice.transform);
		GameObject b = Make("Blackout");
		b.tag = "ZombieBlackout";
		blackout = b.AddComponent<Animator>();
		GameObject l = Make("Lightout");
		l.tag = "ZombieLightout";
		lightout = l.AddComponent<Animator>();
		GameObject c = Make("GameController");
		c.tag = "GameController";
		// Wire fills the controller's unset GameObject fields with new active objects, among them
		// lukeOpened and lukeClosed; pref1 is then pointed at the fail room prefab.
		dictionary = Wire(c.AddComponent<ZombieDictionaryZnaks>());
		dictionary.pref1 = Host.Prefab("FailMaze");
		Make("Astar").AddComponent<AstarPath>();
	}

	/// <summary>
	/// Builds a room with two symbols to follow, four symbol sprites and three doors that each hold
	/// a LabirintSpawn. The doors' sprites and numOrder are not set here, so they come from the
	/// scripts once the frame below runs; the tests expect orders 0 and 1 on the right doors and
	/// 100 on the wrong one.
	/// </summary>
	LabirintScript Maze(GameObject newLab, GameObject failLab)
	{
		LabirintScript maze = null;
		Host.Build(() => {
			GameObject room = Make("Maze");
			room.AddComponent<AudioSource>();
			room.AddComponent<Zombie2SuccessSound>();
			maze = Wire(room.AddComponent<LabirintScript>());
			maze.numberOfZnak = 2;
			maze.newLab = newLab;
			maze.failLab = failLab;
			maze.playerTeleportSpot.position = new Vector3(0, -2);
			maze.znaks = new[] { "ClockZnak", "TreeZnak", "MagicZnak", "CowZnak" }.Select(n => new Sprite(n)).ToArray();
			maze.spotsForZnaks = Enumerable.Range(0, 3).Select(i => {
				Collider2D door = Zone("Door" + i);
				door.transform.SetParent(room.transform);
				door.gameObject.AddComponent<SpriteRenderer>();
				door.gameObject.AddComponent<LabirintSpawn>();
				return door.gameObject;
			}).ToArray();
		});
		// The caller reads door orders and lastLine straight after this returns, so the frame has
		// to run first.
		Host.Frame();
		return maze;
	}

	LabirintSpawn Door(LabirintScript maze, int order)
	{
		// First throws InvalidOperationException when no door has the asked order, so a test stops
		// at once on a missing order.
		return maze.spotsForZnaks.Select(d => d.GetComponent<LabirintSpawn>()).First(d => d.numOrder == order);
	}

	[Fact]
	public void AMazeRoomTellsItsSymbolOrderAndTheRightDoorsLeadOn()
	{
		Level("ZombieOutside2new", Controllers);
		GameObject next = Host.Prefab("NextMaze");
		LabirintScript maze = Maze(next, Host.Prefab("FailMaze"));
		// Takes the doors with an order below 100, sorts them by numOrder, maps each door's sprite
		// name through the static dictionary and uppercases it; with words A and B the room's
		// lastLine must read "A then B".
		string[] words = maze.spotsForZnaks.Select(d => d.GetComponent<LabirintSpawn>()).Where(d => d.numOrder < 100).OrderBy(d => d.numOrder)
			.Select(d => ZombieDictionaryZnaks.dictionary[d.GetComponent<SpriteRenderer>().sprite.name].ToUpper()).ToArray();
		Assert.Equal(words[0] + " then " + words[1], maze.lastLine);
		Host.Run(0.3f);

		AudioSource sound = maze.GetComponent<AudioSource>();
		// The first right door plays one success sound and raises lightout's Move; 1.2 s later the
		// hero stands on playerTeleportSpot at (0, -2), as set in Maze.
		Host.Touch(heroBody, Door(maze, 0).GetComponent<Collider2D>());
		Host.Frame();
		Assert.Single(sound.played);
		Assert.True(lightout.GetBool("Move"));
		Host.Run(1.2f);
		Assert.Equal(new Vector2(0, -2), (Vector2)hero.transform.position);
		// The second right door ends the room: after 1.6 s the maze is gone and a copy of newLab
		// exists, named with Unity's (Clone) suffix.
		Host.Touch(heroBody, Door(maze, 1).GetComponent<Collider2D>());
		Host.Frame();
		Host.Run(1.6f);
		// A destroyed component compares equal to null under UnityEngine.Object's equality.
		Assert.True(maze == null);
		Assert.Contains(Host.Objects, g => g.name == "NextMaze(Clone)");
	}

	[Fact]
	public void AWrongDoorLeadsToTheFailRoom()
	{
		Level("ZombieOutside2new", Controllers);
		LabirintScript maze = Maze(Host.Prefab("NextMaze"), Host.Prefab("FailMaze"));
		AudioSource sound = maze.GetComponent<AudioSource>();
		// Order 100 is the wrong door: it raises blackout instead of lightout, and 1.6 s later
		// only the failLab prefab has been copied into the scene.
		Host.Touch(heroBody, Door(maze, 100).GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(blackout.GetBool("Move"));
		Host.Run(1.6f);
		Assert.Contains(Host.Objects, g => g.name == "FailMaze(Clone)");
		Assert.DoesNotContain(Host.Objects, g => g.name == "NextMaze(Clone)");
	}

	[Fact]
	public void TheMazeRoomsSpeakerShowsTheSymbolOrderAsTheQuest()
	{
		Level("ZombieOutside2new", Controllers);
		LabirintScript maze = Maze(Host.Prefab("NextMaze"), Host.Prefab("FailMaze"));
		NewMessageActivateZombie speaker = Loudspeaker("MazeSpeaker", "Remember the symbols.", TextBox());
		// With the speaker linked to the maze, touching it must copy lastLine into the
		// controller's questText and show that text.
		speaker.labirint = maze;
		Host.Frame();
		Host.Touch(heroBody, speaker.GetComponent<Collider2D>());
		Host.Frame();
		Assert.Equal(maze.lastLine, dictionary.questText.text);
		Assert.True(dictionary.questText.gameObject.activeSelf);
	}

	[Fact]
	public void ARestartMidMazeFillsTheTableAgainAndStartsTheDoorCountOver()
	{
		Level("ZombieOutside2new", Controllers);
		LabirintScript maze = Maze(Host.Prefab("NextMaze"), Host.Prefab("FailMaze"));
		// The restart comes right after the first right door, while the lightout fade from that
		// door is under way.
		Host.Touch(heroBody, Door(maze, 0).GetComponent<Collider2D>());
		Host.Frame();
		// Level loads the scene again and reruns Controllers, but static fields are reset only in
		// World's constructor, so the static dictionary is filled a second time over its earlier
		// contents; it must end with exactly 12 entries and no script error.
		Level("ZombieOutside2new", Controllers);
		Assert.Empty(Host.Errors);
		Assert.Equal(12, ZombieDictionaryZnaks.dictionary.Count);
		// In the new room door 0 counts as the first right door again: lightout rises and blackout
		// does not, so no door count carries over the reload.
		maze = Maze(Host.Prefab("NextMaze"), Host.Prefab("FailMaze"));
		Host.Touch(heroBody, Door(maze, 0).GetComponent<Collider2D>());
		Host.Frame();
		Assert.True(lightout.GetBool("Move"));
		Assert.False(blackout.GetBool("Move"));
	}

	[Fact]
	public void TheLeverOpensTheHatch()
	{
		ZombieOpenSecretOn2Level lever = null;
		Level("ZombieOutside2new", () => {
			Controllers();
			Collider2D c = Zone("Lever");
			c.gameObject.AddComponent<AudioSource>();
			lever = Wire(c.gameObject.AddComponent<ZombieOpenSecretOn2Level>());
		});
		// The touch and a frame put the hero in the lever's zone before Fire; because Wire made
		// lukeClosed active, its inactive state afterwards shows the lever hid it.
		Host.Touch(heroBody, lever.GetComponent<Collider2D>());
		Host.Frame();
		Tap("Fire");
		Assert.True(dictionary.lukeOpened.activeSelf);
		Assert.False(dictionary.lukeClosed.activeSelf);
		Assert.True(lever.armOn.activeSelf);
	}

	[Fact]
	public void TeleportsMoveTheHeroBetweenRoofAndFloor()
	{
		ZombieTeleport ladder = null;
		Host.Build(() => {
			// Wire creates roofTransform, floorTransform and the zombie object, which start at the
			// origin and active.
			ladder = Wire(Zone("Hatch").gameObject.AddComponent<ZombieTeleport>());
			ladder.playerTransform = hero.transform;
			ladder.roofTransform.position = new Vector3(0, 5);
			ladder.floorTransform.position = new Vector3(0, -5);
		});
		Collider2D hatch = ladder.GetComponent<Collider2D>();
		Host.Touch(heroBody, hatch);
		Host.Frame();
		// The first press lands on a frame with no physics step and must still count: the hero
		// goes up to the roof's y of 5 and the zombie is hidden.
		TapBetweenSteps("Fire");
		Assert.Equal(5f, hero.transform.position.y);
		Assert.False(ladder.zombie.activeSelf);
		// A second press without leaving the hatch leaves the hero on the roof; only after
		// stepping out and back in does Fire take the hero down to y -5 and show the zombie again.
		Tap("Fire");
		Assert.Equal(5f, hero.transform.position.y);
		Host.Untouch(heroBody, hatch);
		Host.Frame();
		Host.Touch(heroBody, hatch);
		Host.Frame();
		Tap("Fire");
		Assert.Equal(-5f, hero.transform.position.y);
		Assert.True(ladder.zombie.activeSelf);
	}

	[Fact]
	public void TheTrapSendsAWaveAndReturnsTheHeroWhenAllAreDead()
	{
		ZombieTeleportInTrap door = null;
		ZombieTeleportIfKillAll trap = null;
		Host.Build(() => {
			trap = Wire(Make("Trap").AddComponent<ZombieTeleportIfKillAll>());
			// The trap starts disabled and is expected to run only once the door turns it on.
			trap.enabled = false;
			trap.player = hero.transform;
			trap.notificationText = Label("TrapNotice", null).gameObject;
			trap.killAllText = "Kill them all!";
			trap.youGoingBackText = "You are going back";
			// parent is where the wave appears; the door sends the hero to trapTransform at (20,
			// 2) and the trap later returns the hero to teleportPoint at (1, 1).
			trap.parent.position = new Vector3(20, 0);
			trap.zombies = new[] { zombiePrefab };
			door = Wire(Zone("TrapDoor").gameObject.AddComponent<ZombieTeleportInTrap>());
			door.playerTransform = hero.transform;
			door.trapTransform.position = new Vector3(20, 2);
			door.teleportPoint.position = new Vector3(1, 1);
			door.trapScript = trap;
		});
		Host.Touch(heroBody, door.GetComponent<Collider2D>());
		Host.Frame();
		// One Fire on a frame with no physics step moves the hero into the trap, shows
		// standartDialog, hides the door's zombie, enables the trap with its kill-all text and
		// spawns zombiePrefab under parent.
		TapBetweenSteps("Fire");
		Assert.True(door.standartDialog.activeSelf);
		Assert.False(door.zombie.activeSelf);
		Assert.Equal(new Vector2(20, 2), (Vector2)hero.transform.position);
		Assert.True(trap.enabled);
		Assert.Equal("Kill them all!", trap.notificationText.GetComponent<Text>().text);
		zombieBehavior wave = trap.parent.GetComponentInChildren<zombieBehavior>();
		Assert.NotNull(wave);
		// While the spawned zombie lives, the hero stays in the trap.
		Host.Run(2f);
		Assert.Equal(new Vector2(20, 2), (Vector2)hero.transform.position);
		// Once the wave is destroyed the trap shows its going-back text within 2.2 s, and 1.1 s
		// after that it returns the hero to (1, 1), disables itself and shows the door's zombie
		// again.
		Object.Destroy(wave.gameObject);
		Host.Run(2.2f);
		Assert.Equal("You are going back", trap.notificationText.GetComponent<Text>().text);
		Host.Run(1.1f);
		Assert.Equal(new Vector2(1, 1), (Vector2)hero.transform.position);
		Assert.False(trap.enabled);
		Assert.True(door.zombie.activeSelf);
	}

	[Fact]
	public void EasyModeLoadsTheEasyLevel()
	{
		// Starting from timeScale 0 shows that loadEasyMode itself sets time back to 1 as it loads
		// the easy scene.
		Time.timeScale = 0;
		Make("Easy").AddComponent<ZombieEasyModeChange>().loadEasyMode();
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("ZombieOutside2(easy)", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheBossWalksAtTheHeroAndStrikesNearIt()
	{
		// With the hero at x 3, the boss at the origin and moveSpd 1, the boss passes x 0.8 within
		// a second and flips its localScale.x to -1 as it heads right.
		hero.transform.position = new Vector3(3, 0);
		ZombieBossScript boss = Boss();
		Host.Run(1f);
		Assert.True(boss.transform.position.x > 0.8f);
		Assert.Equal(-1f, boss.transform.localScale.x);
		// Two more seconds cover the rest of the 3 units, and Attack is set.
		Host.Run(2f);
		Animator anim = boss.GetComponent<Animator>();
		Assert.True(anim.GetBool("Attack"));
		// With the hero touching the bossAttack zone, damagePlayer deals its dmg of 1, taking
		// health from 3 to 2.
		Host.Touch(heroBody, boss.bossAttack.GetComponent<Collider2D>());
		Host.Frame();
		// The strike clip calls damagePlayer, then setAnimWalk.
		boss.SendMessage("damagePlayer");
		Assert.Equal(2, hero.curHealth);
		boss.SendMessage("setAnimWalk");
		Assert.True(anim.GetBool("Walk"));

		// Each strike's Attack lasts its 0.2 s, whatever the strikes before it.
		Animator strike = boss.bossAttack.GetComponent<Animator>();
		// Worked numbers: at 0.3 s the first strike's flag is down, past its 0.2 s; the second
		// strike's flag is still up at 0.15 s, inside its own 0.2 s.
		Host.Run(0.3f);
		Assert.False(strike.GetBool("Attack"));
		boss.SendMessage("damagePlayer");
		Host.Run(0.15f);
		Assert.True(strike.GetBool("Attack"));
	}

	[Fact]
	public void OnItsTimerTheBossJumpsAndSlamsOrCallsZombies()
	{
		// At x 30 the hero is far outside attack range, so only the special attack's timer changes
		// the animation.
		hero.transform.position = new Vector3(30, 0);
		ZombieBossScript boss = Boss();
		boss.isSpecialAttackOn = true;
		Animator anim = boss.GetComponent<Animator>();
		// The timer fires between 6.9 s and 7.1 s; the test accepts either attack and follows
		// whichever flag was set.
		Host.Run(6.9f);
		Assert.True(anim.GetBool("Walk"));
		Host.Run(0.2f);
		Assert.True(anim.GetBool("Jump") || anim.GetBool("Born"));
		if (anim.GetBool("Born")) {
			// bornZombie brings in one zombie, built from the boss's zombie field, the zombie
			// prefab's Rigidbody2D.
			boss.SendMessage("bornZombie");
			Assert.Single(Object.FindObjectsOfType<zombieBehavior>());
			return;
		}
		// The jump clip calls fly: the boss rises, hangs over the hero and slams down.
		hero.transform.position = boss.transform.position + new Vector3(1, 0);
		// The hero stands one unit right of the boss and touches the fall trace before fly runs,
		// so the slam can land on it.
		Host.Touch(heroBody, boss.fallAttackTrace.GetComponent<Collider2D>());
		boss.SendMessage("fly");
		Host.Run(0.3f);
		// 0.3 s into fly the boss is above y 1; 2.5 s later Land is set, its x matches the hero's
		// to one decimal place, and the slam's dmg of 1 has left the hero at 2.
		Assert.True(boss.transform.position.y > 1f);
		Host.Run(2.5f);
		Assert.True(anim.GetBool("Land"));
		Assert.Equal(hero.transform.position.x, boss.transform.position.x, 1);
		Assert.Equal(2, hero.curHealth);
	}

	[Fact]
	public void HitsShrinkTheBarAndTheDeadBossSpeaksThenExplodes()
	{
		hero.transform.position = new Vector3(30, 0);
		ZombieBossScript boss = Boss();
		// Each hit takes a quarter of the starting health of 4: the bar scales to 3/4 = 0.75, then
		// 2/4 = 0.5.
		boss.damage();
		Assert.Equal(0.75f, boss.healthUI.localScale.x, 3);
		boss.damage();
		Assert.Equal(0.5f, boss.healthUI.localScale.x, 3);
		// Hits three and four empty the health; the frame after shows the dying text box.
		for (int i = 0; i < 2; i++) boss.damage();
		Host.Frame();
		Assert.True(boss.isDie);
		Assert.True(boss.textBox.activeSelf);
		// Once dead, each hit shows the next line of dyingTexts, and the hit after the last line
		// closes the box and spawns the explode prefab.
		boss.damage();
		Assert.Equal("Argh...", boss.dyingText.text);
		boss.damage();
		Assert.Equal("Why...", boss.dyingText.text);
		boss.damage();
		Host.Frame();
		Assert.False(boss.textBox.activeSelf);
		Assert.Contains(Host.Objects, g => g.name == "Explosion(Clone)");
	}

	[Fact]
	public void TheBossExplosionStartsTheSecondCutscene()
	{
		ZombieFinalController final = null;
		ExplodeZombieBossScript explosion = null;
		GameObject canvas = null;
		ZombieBossScript boss = null;
		Level("Final", () => {
			Controllers();
			boss = Boss();
			// Wire gives the controller a cinematic2 object, hidden at once so that its later
			// showing is visible.
			final = Wire(Make("FinalController").AddComponent<ZombieFinalController>());
			final.cinematic2.SetActive(false);
			canvas = Make("GameCanvas");
			canvas.tag = "Canvas";
			explosion = Wire(Make("BossExplosion").AddComponent<ExplodeZombieBossScript>());
			// The trace starts hidden, so it is destroyBoss that must show it.
			explosion.trace.SetActive(false);
		});
		// The explosion clip calls destroyBoss.
		explosion.SendMessage("destroyBoss");
		// After destroyBoss and a frame the boss is gone, the trace shows and the object tagged
		// Canvas is hidden; the blackout turns Black by 1.3 s and clears by 2 s, when cinematic2
		// appears.
		Host.Frame();
		Assert.True(boss == null);
		Assert.True(explosion.trace.activeSelf);
		Assert.False(canvas.activeSelf);
		Host.Run(1.3f);
		Assert.True(blackout.GetBool("Black"));
		Host.Run(0.7f);
		Assert.True(final.cinematic2.activeSelf);
		Assert.False(blackout.GetBool("Black"));
	}

	// A talking head's box: SceneTextControl with its own text box.
	static SceneTextControl Talker(string name)
	{
		// Each talker gets its own AudioSource, a box with a Text child and a type speed of 0.02
		// s, so each person's lines appear in that person's box.
		GameObject g = Make(name);
		g.AddComponent<AudioSource>();
		SceneTextControl talk = g.AddComponent<SceneTextControl>();
		talk.textBox = Make(name + "Box", g.transform);
		Label("Text", talk.textBox.transform);
		talk.typeSpeed = 0.02f;
		return talk;
	}

	static TextAsset[] Lines(string who, int n)
	{
		return Enumerable.Range(0, n).Select(i => new TextAsset(who + " line " + i)).ToArray();
	}

	[Fact]
	public void TheOpeningCutsceneWalksTalksAndHandsOverToPlay()
	{
		ZombieCinematic1Script scene = null;
		Level("Final", () => {
			Controllers();
			GameObject g = Make("Cinematic1");
			g.AddComponent<AudioSource>();
			scene = Wire(g.AddComponent<ZombieCinematic1Script>());
			// Wire makes hero and mystery as bare transforms; the Animators are added here for
			// their walks.
			scene.hero.gameObject.AddComponent<Animator>();
			scene.mystery.gameObject.AddComponent<Animator>();
			scene.mysteryTextControl = Talker("Mystery");
			scene.heroTextControl = Talker("HeroTalk");
			scene.mysteryWithHelTextControl = Talker("MysteryHel");
			scene.helicopterTextControl = Talker("Helicopter");
			scene.mysteryDamageTextControl = Talker("MysteryDamaged");
			scene.texts = Lines("talk", 8);
			scene.textsHel = Lines("radio", 2);
			scene.textDamageMys = new TextAsset("I'll be back");
			// Hero points sit at (1, 1) to (4, 1), camera points at x 0 to 4 with y 2 and z -10,
			// and mystery points at (-1, 1) to (-3, 1).
			scene.heroPoints = Enumerable.Range(0, 4).Select(i => { Transform t = Make("HeroPoint" + i).transform; t.position = new Vector3(i + 1, 1); return t; }).ToArray();
			scene.camPoints = Enumerable.Range(0, 5).Select(i => { Transform t = Make("CamPoint" + i).transform; t.position = new Vector3(i, 2, -10); return t; }).ToArray();
			scene.mysteryPoints = Enumerable.Range(0, 3).Select(i => { Transform t = Make("MysteryPoint" + i).transform; t.position = new Vector3(-i - 1, 1); return t; }).ToArray();
			scene.zombieAssPoint.position = new Vector3(5, 5);
			// Both are hidden here so that their showing at the end of the scene is visible.
			scene.gamePersons.SetActive(false);
			scene.gamePause.SetActive(false);
		});
		// The hero climbs the stairs.
		Host.Run(1f);
		// A second of climbing leaves the hero between x 0.3 and 1, short of the first point at x
		// 1.
		Assert.InRange(scene.hero.position.x, 0.3f, 1f);
		// Skip jumps to the talk on the roof.
		Tap("Skip");
		Host.Frame();
		// Skip puts the hero straight on heroPoints[1], which is (2, 1), and opens the mystery
		// person's box.
		Assert.Equal(new Vector3(2, 1), scene.hero.position);
		Assert.True(scene.mysteryTextControl.isActiveTextBox);
		Tap("Fire");
		Host.Frame();
		Assert.Equal("talk line 0", scene.mysteryTextControl.textBox.GetComponentInChildren<Text>().text);
		Tap("Fire");
		Host.Frame();
		Assert.Equal(1, scene.textPoint);
		Host.Frame();
		Assert.True(scene.heroTextControl.isActiveTextBox);
		// Skip ends the talk, then the radio call and its talk.
		Tap("Skip");
		Host.Run(2.5f);
		Assert.True(scene.mysteryWithHelTextControl.isActiveTextBox);
		Tap("Skip");
		// Skipping the radio talk sets textPoint to 20.
		Assert.Equal(20, scene.textPoint);
		Host.Run(4f);
		Assert.True(scene.mysteryDamaged.activeSelf);
		Tap("Skip");
		// The last Skip ends the scene: within 3 s the script's object is destroyed and the pause
		// and persons objects hidden in setup are shown.
		Host.Run(3f);
		Assert.True(scene == null);
		// scene compares equal to null once destroyed, yet its fields stay readable, so the
		// objects it held can still be checked.
		Assert.True(scene.gamePause.activeSelf);
		Assert.True(scene.gamePersons.activeSelf);
	}

	[Fact]
	public void ARestartAfterDeathSkipsTheOpeningCutscene()
	{
		// finalRestart 1 is what a death in the final stores; the controller must then skip the
		// cutscene, hiding cinematic1 and cinemCam, showing persons and mainCam, and setting the
		// flag back to 0.
		PlayerPrefs.SetInt("finalRestart", 1);
		ZombieFinalController final = null;
		Level("Final", () => {
			final = Wire(Make("FinalController").AddComponent<ZombieFinalController>());
			// Wire made every GameObject field active, so persons and mainCam are hidden here to
			// make their showing the controller's doing.
			final.persons.SetActive(false);
			final.mainCam.SetActive(false);
		});
		Assert.False(final.cinematic1.activeSelf);
		Assert.False(final.cinemCam.activeSelf);
		Assert.True(final.persons.activeSelf);
		Assert.True(final.mainCam.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("finalRestart"));
	}

	ZombieCinematic2Script Closing()
	{
		ZombieCinematic2Script scene = null;
		Level("Final", () => {
			GameObject g = Make("Cinematic2");
			g.AddComponent<Animator>();
			scene = Wire(g.AddComponent<ZombieCinematic2Script>());
			scene.textControl = Talker("ClosingTalk");
			scene.textControl.theText = new TextAsset("Helicopter: we are coming.");
			Label("Text", scene.heroTextBox.transform);
			Label("Text", scene.mysteryTextBox.transform);
			// Both speeches have 7 lines, the count TalkThrough waits for.
			scene.averageSpeech = Lines("plain", 7);
			scene.secretSpeech = Lines("sock", 7);
			// All four start hidden, so the ending that shows one of them can be told apart.
			scene.sock.SetActive(false);
			scene.sockMystery.SetActive(false);
			scene.music.SetActive(false);
			scene.credits.SetActive(false);
		});
		return scene;
	}

	void TalkThrough(ZombieCinematic2Script scene)
	{
		// Taps Fire, with a frame after each, until textPoint reaches 7, the length of either
		// speech; the cap of 40 taps ends the loop if it never gets there.
		for (int i = 0; i < 40 && scene.textPoint < 7; i++) { Tap("Fire"); Host.Frame(); }
	}

	[Fact]
	public void TheClosingCutsceneTalksAndRollsTheCredits()
	{
		ZombieCinematic2Script scene = Closing();
		// The helicopter clip opens the radio box; when it closes the persons talk.
		scene.SendMessage("activateHelicopterTextBox");
		Host.Frame();
		Assert.True(scene.textControl.isActiveTextBox);
		Tap("Skip");
		Host.Frame();
		Assert.True(scene.GetComponent<Animator>().GetBool("ToPersonDialog"));
		scene.SendMessage("activateHeroTextBox");
		TalkThrough(scene);
		Host.Frame();
		Host.Frame();
		Assert.True(scene.GetComponent<Animator>().GetBool("ToHelicopter"));
		Assert.True(scene.music.activeSelf);
		Assert.False(scene.sock.activeSelf);
		// blackoutBlack shows the credits at once, with no frame between.
		scene.SendMessage("blackoutBlack");
		Assert.True(scene.credits.activeSelf);
	}

	[Fact]
	public void WithTheSockTheClosingTalkTakesTheSockEnding()
	{
		// Sock 1 set before the scene loads gives HasSock from the start; after the talk the sock
		// shows with Fly set, the next frame goes Black, sockMystery appears by 0.8 s with
		// damagedMystery hidden, and ToHelicopter follows by 1.2 s.
		PlayerPrefs.SetInt("Sock", 1);
		ZombieCinematic2Script scene = Closing();
		Assert.True(scene.GetComponent<Animator>().GetBool("HasSock"));
		scene.SendMessage("activateHeroTextBox");
		TalkThrough(scene);
		Assert.True(scene.sock.activeSelf);
		Assert.True(scene.sock.GetComponent<Animator>().GetBool("Fly"));
		Host.Frame();
		Assert.True(scene.blackout.GetBool("Black"));
		Host.Run(0.8f);
		Assert.True(scene.sockMystery.activeSelf);
		Assert.False(scene.damagedMystery.activeSelf);
		Host.Run(0.4f);
		Assert.True(scene.GetComponent<Animator>().GetBool("ToHelicopter"));
	}

	ZombieTitles Titles(out Collider2D finish)
	{
		ZombieTitles titles = null;
		// C# lambdas cannot use an out parameter, so the callback fills this local and it is
		// copied to finish afterwards.
		Collider2D end = null;
		Level("Final", () => {
			GameObject g = Make("Titles");
			// The titles carry a Rigidbody2D and trigger collider of their own because they, not
			// the hero, touch the Finish zone.
			g.AddComponent<Rigidbody2D>();
			g.AddComponent<BoxCollider2D>().isTrigger = true;
			titles = Wire(g.AddComponent<ZombieTitles>());
			titles.speed = 1;
			titles.newBoost.SetActive(false);
			end = Zone("TitlesEnd", "Finish");
		});
		finish = end;
		return titles;
	}

	[Fact]
	public void CreditsEndWithTheEndingAchievementTheBerserkBoostOnceAndTheMenu()
	{
		// The first run has Sock: within a second the titles rise past y 0.5 at speed 1, the
		// good-ending achievement is granted and the Sock key is deleted.
		PlayerPrefs.SetInt("Sock", 1);
		ZombieTitles titles = Titles(out Collider2D finish);
		Host.Run(1f);
		Assert.True(titles.transform.position.y > 0.5f);
		Assert.Contains("ACH_ZOMBIE_GOOD", Host.Achievements);
		Assert.False(PlayerPrefs.HasKey("Sock"));
		// Reaching Finish shows newBoost and stores BerserkBoost as 1; Fire and 1.1 s then load
		// Menu.
		Host.Touch(titles.GetComponent<Collider2D>(), finish);
		Host.Frame();
		Assert.True(titles.newBoost.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("BerserkBoost"));
		Tap("Fire");
		Host.Run(1.1f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);

		// The second run starts with Sock gone, so the bad-ending achievement comes instead,
		// newBoost stays hidden at Finish, and Menu loads after 1.1 s with no Fire press.
		titles = Titles(out finish);
		Host.Frame();
		Assert.Contains("ACH_ZOMBIE_BAD", Host.Achievements);
		Host.Touch(titles.GetComponent<Collider2D>(), finish);
		Host.Frame();
		Assert.False(titles.newBoost.activeSelf);
		Host.Run(1.1f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}
}
