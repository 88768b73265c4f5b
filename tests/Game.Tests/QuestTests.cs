/*
 * Exercises the item-hunt scene. xUnit makes a fresh instance per test, and its constructor loads
 * Zombie_Quest and builds the hero, the pause menu and an inventory whose item slots start
 * inactive. Messages are triggers holding a text asset and a line range, and TextBox builds the
 * text box after them. Touch, Press and the axes then drive the hero through paging, take
 * questions and the inventory, read back through canMove and objectsInHashInventory.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene "Zombie_Quest": the hero, messages, items and the inventory.
public class QuestTests : World
{
	HeroBehaviorZombieQuest hero;
	Collider2D heroBody;
	TextInZombie box;
	zombieInventory inventory;
	ZombieMain2Pause pause;

	/// <summary>
	/// Four lines, indices 0 to 3, so the default range 0–3 takes four Fire presses to page through
	/// and close.
	/// </summary>
	const string Lines = "A broom.\nAn old broom.\nIt could sweep.\nThe end.";

	public QuestTests()
	{
		Host.Load("Zombie_Quest");
		Host.Build(() => {
			pause = BuildPauseMenu();
			GameObject h = Make("Hero");
			h.tag = "Player";
			h.AddComponent<Rigidbody2D>();
			h.AddComponent<Animator>();
			heroBody = h.AddComponent<BoxCollider2D>();
			hero = h.AddComponent<HeroBehaviorZombieQuest>();

			GameObject inv = Make("Inventory");
			inventory = inv.AddComponent<zombieInventory>();
			inventory.pause = pause;
			// These slot objects start inactive.
			inventory.inventoryBox = Make("InventoryBox", inv.transform, false);
			inventory.broomInv = Make("broomInv", inventory.inventoryBox.transform, false);
			inventory.scoopInv = Make("scoopInv", inventory.inventoryBox.transform, false);
			inventory.bloodInv = Make("bloodInv", inventory.inventoryBox.transform, false);
			inventory.knifeInv = Make("knifeInv", inventory.inventoryBox.transform, false);
			inventory.hammerInv = Make("hammerInv", inventory.inventoryBox.transform, false);
			inventory.noteInv = Make("noteInv", inventory.inventoryBox.transform, false);
			inventory.drawingInv = Make("drawingInv", inventory.inventoryBox.transform, false);
		});
	}

	// A message in the scene; the scene holds the messages before the text box.
	ZombieMessage Message(string name, string text = Lines, int start = 0, int end = 3, bool active = true)
	{
		ZombieMessage message = null;
		Host.Build(() => {
			// A message made inactive stays hidden until something activates it, as ChangeMessage
			// does in the take test.
			GameObject g = Make(name, null, active);
			g.AddComponent<BoxCollider2D>().isTrigger = true;
			message = g.AddComponent<ZombieMessage>();
			message.theText = new TextAsset(text);
			message.startLine = start;
			message.endLine = end;
		});
		return message;
	}

	void TextBox()
	{
		Host.Build(() => {
			GameObject g = Make("TextBox");
			box = g.AddComponent<TextInZombie>();
			box.textBox = Make("Box", g.transform);
			box.textUI = Label("Text", box.textBox.transform);
			box.questionBox = Make("Question", g.transform, false);
			box.questionAboutTakeText = Label("QuestionText", box.questionBox.transform);
			box.cantTakeBox = Make("CantTake", g.transform, false);
			box.cantTakeText = Label("CantTakeText", box.cantTakeBox.transform);
		});
		Host.Frame();
	}

	void Touch(ZombieMessage message)
	{
		Host.Touch(heroBody, message.GetComponent<Collider2D>());
		Host.Frame();
	}

	void Press(string button)
	{
		Host.Tap(button);
		Host.Frame();
	}

	[Fact]
	public void AxesMoveTheHeroUnlessABoxOrTheInventoryIsOpen()
	{
		ZombieMessage message = Message("sign");
		TextBox();
		Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
		// Speed is 5, so left gives (-5, 0) and flips localScale.x to -1. Adding up gives 5/√2 ≈
		// 3.5355 on each axis.
		Host.Axis("Horizontal", -1);
		Host.Frame();
		Assert.Equal(new Vector2(-5, 0), body.velocity);
		Assert.Equal(-1f, hero.transform.localScale.x);
		Host.Axis("Vertical", 1);
		Host.Frame();
		Assert.Equal(new Vector2(-3.5355f, 3.5355f), body.velocity);
		Touch(message);
		Host.Frame();
		Assert.Equal(Vector2.zero, body.velocity);
		Host.Axis("Horizontal", 0);
		Host.Axis("Vertical", 0);
		for (int i = 0; i < 4; i++) Press("Fire");
		Assert.False(box.isActiveTextBox);
		Assert.True(hero.canMove);
		Press("Inventory");
		Host.Axis("Horizontal", 1);
		Host.Frame();
		Assert.Equal(Vector2.zero, body.velocity);
	}

	[Fact]
	public void TouchingAMessageShowsItsLinesAndFirePagesToTheEnd()
	{
		ZombieMessage message = Message("sign", Lines, 1, 2);
		message.destroyAfterPlayed = true;
		TextBox();
		// Only the hero plays a message that goes once played.
		Host.Touch(Make("Stone").AddComponent<BoxCollider2D>(), message.GetComponent<Collider2D>());
		Host.Frame();
		Touch(message);
		Assert.True(box.textBox.activeSelf);
		Assert.Equal("An old broom.", box.textUI.text);
		Assert.False(hero.canMove);
		Press("Fire");
		Assert.Equal("It could sweep.", box.textUI.text);
		Press("Fire");
		Assert.False(box.textBox.activeSelf);
		Assert.True(hero.canMove);
	}

	[Fact]
	public void AMessageThatAsksForAPressWaitsForSpace()
	{
		ZombieMessage message = Message("door", Lines, 0, 0);
		message.requireButtonPress = true;
		TextBox();
		// With requireButtonPress the touch alone opens nothing; space does. An end line of 0 is
		// widened to 3, the last index of the four lines.
		Touch(message);
		Assert.False(box.isActiveTextBox);
		Press("space");
		Assert.True(box.isActiveTextBox);
		Assert.Equal("A broom.", box.textUI.text);
		Assert.Equal(3, message.endLine);
	}

	[Fact]
	public void YesTakesTheItemIntoTheInventoryAndBringsOnTheNextMessage()
	{
		ZombieMessage next = Message("nextSign", "Now find the scoop.", 0, 0, false);
		ZombieMessage broom = Message("broom", Lines, 0, 1);
		broom.requireButtonPress = true;
		broom.questionOfTake = true;
		broom.gameObject.AddComponent<ChangeMessage>().newMessage = next.gameObject;
		TextBox();
		// After space, the broom's two lines take two Fires to close. "e" then asks the take
		// question and freezes the hero.
		Touch(broom);
		Press("space");
		Press("Fire");
		Press("Fire");
		Assert.False(box.isActiveTextBox);
		Press("e");
		Assert.True(box.questionBox.activeSelf);
		Assert.Equal("Do you want take broom?", box.questionAboutTakeText.text);
		Assert.False(hero.canMove);
		// takeObject adds "broom" to the inventory, destroys the message, activates the hidden
		// next message and frees the hero.
		box.takeObject();
		Host.Frame();
		Assert.Contains("broom", inventory.objectsInHashInventory);
		Assert.True(broom == null);
		Assert.True(next.gameObject.activeSelf);
		Assert.False(box.questionBox.activeSelf);
		Assert.True(hero.canMove);
	}

	[Fact]
	public void NoClosesTheQuestionAndLeavesTheItem()
	{
		ZombieMessage scoop = Message("scoop", "A scoop.", 0, 0);
		scoop.requireButtonPress = true;
		scoop.questionOfTake = true;
		TextBox();
		Touch(scoop);
		Press("space");
		Press("Fire");
		Press("e");
		// cancelTake closes the question and frees the hero, while the message stays and the
		// inventory stays empty.
		box.cancelTake();
		Host.Frame();
		Assert.False(box.questionBox.activeSelf);
		Assert.True(hero.canMove);
		Assert.True(scoop != null);
		Assert.Empty(inventory.objectsInHashInventory);
	}

	[Fact]
	public void AnItemThatNeedsAnotherCantBeTakenUntilThatOneIsHeld()
	{
		ZombieMessage knife = Message("knife", "A knife in the wall.", 0, 0);
		knife.requireButtonPress = true;
		knife.cantTakeWithoutObj = true;
		knife.needObj = "broom";
		TextBox();
		Touch(knife);
		Press("space");
		Press("Fire");
		Press("e");
		// Without a broom, "e" shows the can't-take box naming the item, and Fire closes it.
		Assert.True(box.cantTakeBox.activeSelf);
		Assert.Equal("I can't take knife with bare hands.", box.cantTakeText.text);
		Assert.False(hero.canMove);
		Press("Fire");
		Assert.False(box.cantTakeBox.activeSelf);
		Assert.True(hero.canMove);

		// Leaving and re-touching gives a fresh contact. With "broom" held, the question box then
		// offers the knife.
		Host.Untouch(heroBody, knife.GetComponent<Collider2D>());
		Host.Frame();
		inventory.objectsInHashInventory.Add("broom");
		Touch(knife);
		Press("space");
		Press("Fire");
		Press("e");
		Press("e");
		Assert.True(box.questionBox.activeSelf);
		Assert.Equal("Do you want take knife?", box.questionAboutTakeText.text);
	}

	[Fact]
	public void AnItemToUseShowsItsOwnTexts()
	{
		ZombieMessage wall = Message("wall", "A cracked wall.", 0, 0);
		wall.requireButtonPress = true;
		wall.questionOfTake = true;
		wall.useSomeItem = true;
		wall.useItemText = "Break the wall with the hammer?";
		TextBox();
		Touch(wall);
		Press("space");
		Press("Fire");
		Press("e");
		// useItemText replaces the default take question.
		Assert.Equal("Break the wall with the hammer?", box.questionAboutTakeText.text);
	}

	[Fact]
	public void InventoryShowsTheItemsHeldAndClosesOnPauseOrSkip()
	{
		TextBox();
		inventory.objectsInHashInventory.Add("broom");
		// With a broom held, opening the inventory shows only its slot, freezes the hero and
		// disables pausing.
		Press("Inventory");
		Assert.True(inventory.inventoryBox.activeSelf);
		Assert.True(inventory.broomInv.activeSelf);
		Assert.False(inventory.knifeInv.activeSelf);
		Assert.False(hero.canMove);
		Assert.False(pause.isPauseEnable);
		// Skip closes the inventory without pausing, and pausing is enabled again by 0.12 s. Pause
		// pressed over an open inventory then closes it instead of pausing.
		Press("Skip");
		Assert.False(inventory.inventoryBox.activeSelf);
		Assert.True(hero.canMove);
		Assert.False(ZombieMain2Pause.isPause);
		Host.Run(0.12f);
		Assert.True(pause.isPauseEnable);
		Press("Inventory");
		Press("Pause");
		Assert.False(inventory.inventoryBox.activeSelf);
		Assert.False(ZombieMain2Pause.isPause);
	}

	[Fact]
	public void InventoryStaysShutWhileATextBoxIsOpenOrPaused()
	{
		ZombieMessage sign = Message("sign");
		TextBox();
		Touch(sign);
		// While the sign's box is open the inventory stays shut. After four Fires close the box,
		// Pause takes effect and the paused scene keeps the inventory shut as well.
		Press("Inventory");
		Assert.False(inventory.inventoryBox.activeSelf);
		for (int i = 0; i < 4; i++) Press("Fire");
		Press("Pause");
		Assert.True(ZombieMain2Pause.isPause);
		Press("Inventory");
		Assert.False(inventory.inventoryBox.activeSelf);
	}
}
