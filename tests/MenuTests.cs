/*
 * Exercises the Menu scene: the GUI layout on a screen of another aspect, navigation with Play,
 * Escape, Reload and GoMenu, the quit window, the drop-down list, the slider and the first-run
 * tutorial. Each test starts from Boot or ToMenu, so prefs are empty.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void MenuPullsTheGuiInOnANarrowerScreen() {
		Boot();
		Screen.width = 800;
		Screen.height = 600;
		Run("wait 1.5");
		// At 800 by 600 the aspect is 1.333 against 1024 by 576 at 1.778, so ListOpen moves from x
		// = -20 to -20 * 1.333 / 1.778 = -15.
		Assert.Equal(16, Find<Camera>("GuiCamera").orthographicSize, 3);
		Assert.Equal(-20 * (800f / 600) / (1024f / 576), Find("ListOpen").transform.localPosition.x, 3);
	}

	[Fact]
	public void PlayOpensLevelsEscapeGoesBackOneSceneGoMenuAndReload() {
		ToMenu();
		Menu menu = Find<Menu>("Menu");
		// button() returns the Button with that name, or null with a printed message when no
		// button has it.
		Assert.Same(Find<Button>("Play"), menu.button("Play"));
		Assert.Null(menu.button("Nothing"));
		Assert.Contains("there is no button named Nothing", Printed);
		Run("click Play", "wait 2");
		Assert.Equal("Levels", Application.loadedLevelName);
		// Escape goes back one scene, from Levels to Menu.
		Run("key Escape", "wait 2");
		Assert.Equal("Menu", Application.loadedLevelName);
		Run("wait 1.5", "key Return", "click Play", "wait 2", "click Level1", "wait 2.5");
		Assert.Equal("Game", Application.loadedLevelName);
		Shooter shooter = Controller.shooter;
		Run("click Reload", "wait 2.5");
		Assert.Equal("Game", Application.loadedLevelName);
		// Reload makes a new shooter instead of keeping the old one.
		Assert.True(Controller.shooter && Controller.shooter != shooter);
		// From Game, Escape leads back to Levels, and GoMenu leads to Menu.
		Run("key Escape", "wait 2.5");
		Assert.Equal("Levels", Application.loadedLevelName);
		Run("click Level1", "wait 2.5", "click GoMenu", "wait 2.5");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void QuitWindowOpensOnEscapeClosesAndQuitsOnlyOnceOpenHalfASecond() {
		ToMenu();
		Window window = Find<Window>("Window");
		Assert.False(Find<Renderer>("WindowPanel").enabled || Find<Collider>("Quit").enabled);
		// A Quit click in the same step as Escape does nothing; the button quits only once the
		// window has been open for half a second.
		Run("key Escape", "click Quit", "wait 0.4");
		Assert.True(Find<Renderer>("WindowPanel").enabled && Find<Collider>("Quit").enabled);
		Assert.False(Engine.quit);
		Run("click Close", "wait 1");
		Assert.False(Find<Renderer>("WindowPanel").enabled || Find<Collider>("Quit").enabled || window.isOpen);
		// Moving the pointer away between down and up cancels the Quit press.
		Run("key Escape", "wait 0.6", "down Quit", "move 10 10", "up", "wait 0.4");
		Assert.False(Engine.quit);
		Run("click Quit", "wait 0.4");
		Assert.True(Engine.quit);
		ToMenu();
		// A second Escape while the window is open quits.
		Run("key Escape", "wait 0.6", "key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ListOpensItsItemsOneByOneAndClosesOnASecondPressOrAChoice() {
		ToMenu();
		Transform[] items = { Find("Item1").transform, Find("Item2").transform, Find("Item3").transform };
		Vector3 scale = new Vector3(7, 3, 0.2f);
		// Items grow one at a time: 0.2 s after opening only Item1 has the full scale 7, 3, 0.2.
		Assert.True(items[0].localScale == Vector3.zero && Find("ListSlider").transform.localScale.y == 0);
		Run("click ListOpen", "wait 0.2");
		Assert.True(items[0].localScale == scale && items[1].localScale == Vector3.zero);
		// A second click while the list is still opening does not stop it, and by 0.7 s all three
		// items are out with Item3 at y = 12 - 2.5 * 3 = 4.5.
		Run("click ListOpen", "wait 0.5");
		Assert.True(items[2].localScale == scale && Find("ListSlider").transform.localScale.y == 1);
		Assert.Equal(12 - 2.5f * 3, items[2].localPosition.y, 3);
		// Choosing Item2 closes the list, and the items shrink to zero and slide back to y = 12.
		Run("click Item2", "wait 1");
		Assert.True(items[0].localScale == Vector3.zero && items[2].localPosition.y == 12);
		// Opening the list and pressing ListOpen again closes it.
		Run("click ListOpen", "wait 1", "click ListOpen", "wait 1");
		Assert.True(items[0].localScale == Vector3.zero);
	}

	[Fact]
	public void SliderKnobDragsAlongItsTrackAndShowsTheValue() {
		ToMenu();
		Transform knob = Find("SliderKnob").transform;
		Assert.Equal("50", Find<TextMesh>("SliderValue").text);
		// Dragging to screen x 600 puts the knob at 10 - 92 / 512 * 16 * 1.778 = 4.89 on its
		// track, and the label shows x * 5 rounded, here 24.
		Run("down SliderKnob", "wait 0.4", "move 600 100", "wait 0.1");
		Assert.Equal(10 - 92 / 512f * 16 * 1024 / 576, knob.localPosition.x, 1);
		Assert.Equal(-10, knob.localPosition.y, 3);
		Assert.Equal((knob.localPosition.x * 5).ToString("0"), Find<TextMesh>("SliderValue").text);
		// Past the end of the track the knob stops at x = 20, and the label shows 100.
		Run("move 1000 100", "wait 0.1");
		Assert.Equal(20, knob.localPosition.x, 3);
		Assert.Equal("100", Find<TextMesh>("SliderValue").text);
		// Once the knob is released, moves no longer drag it.
		Run("up", "move 300 100", "wait 0.1");
		Assert.Equal(20, knob.localPosition.x, 3);
	}

	[Fact]
	public void MenuTutorialShowsEachTextureThenGoesAwayAndShowsItsTexts() {
		Boot();
		Run("wait 1.5");
		// On first boot the tutorial shows Splash and hides Title, and Play moves it on to
		// Tutorial1.
		Assert.Equal("Splash", Texture("Tutorial"));
		Assert.False(Find<Renderer>("Title").enabled);
		Run("click Play", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("Tutorial1", Texture("Tutorial"));
		// Each texture stays about 5 s; after Tutorial2 the tutorial is destroyed and Title and
		// Subtitle show.
		Run("wait 5");
		Assert.Equal("Tutorial2", Texture("Tutorial"));
		Run("wait 5");
		Assert.Null(Find("Tutorial"));
		Assert.True(Find<Renderer>("Title").enabled && Find<Renderer>("Subtitle").enabled);
		Boot();
		// On a later boot, Return removes the tutorial at once.
		Run("wait 2", "key Return");
		Assert.Null(Find("Tutorial"));
		Assert.True(Find<Renderer>("Title").enabled);
	}
}
