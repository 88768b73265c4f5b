/*
 * Plays a first launch: Menu sends the player to ChooseLanguage, and English returns to a Menu
 * that stays disabled through 15 s of intro and then stores Intro as 1. A right swap selects
 * Arrow1, the Fly button loads FlyStart, and Host.Loaded keeps every load in order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : World
{
	[Fact]
	public void LanguageIntroSlideAndFlyLoad()
	{
		MenuScene.Register();
		Host.Load("Menu");
		Host.Frame();
		Assert.Equal("ChooseLanguage", SceneManager.GetActiveScene().name);

		Assert.True(Program.Click("engLanguage", null));
		Host.Frame();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		MainMenuScript menu = Find<MainMenuScript>();
		Assert.False(menu.enabled);

		Host.Run(15);
		Assert.True(menu.enabled);
		Assert.Null(Find<MenuStart>());
		Assert.Equal(1, PlayerPrefs.GetInt("Intro"));

		menu.swapRight();
		Host.Run(2);
		Assert.Equal(-2.883f, menu.transform.position.x, 3);
		Assert.Equal("Arrow1", EventSystem.current.currentSelectedGameObject.name);

		menu.buttonFly();
		Host.Run(2);
		Assert.Equal(new[] { "Menu", "ChooseLanguage", "Menu", "FlyStart" }, Host.Loaded.ToArray());
		Assert.Empty(Host.Errors);
	}
}
