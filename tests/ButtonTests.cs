/*
 * Checks the game's Button on the menu and in a level: the pressed texture, the scale-up and sound
 * on press, the events it raises, when its action takes effect, and that its name is kept on
 * instantiation.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ButtonTests : Play {
	/// <summary>
	/// Collects the labels the event handlers add; the first test sorts it before comparing, so the
	/// order of the events is not checked.
	/// </summary>
	List<string> raised = new List<string>();

	[Fact]
	public void DownButtonSendsAfterSendTimeWithThePressedLookItsSoundAndItsEvents() {
		ToMenu();
		Button play = Find<Button>("Play");
		play.ButtonDown += (action, b) => raised.Add("down " + b.ButtonName);
		play.ButtonUp += (action, b) => raised.Add("up");
		play.ButtonClick += (action, b) => raised.Add("click");
		Run("down Play");
		Assert.Equal("PlayPressed", Texture("Play"));
		// Pressing scales the button to 1.1 times its resting x of 7, and release brings it back
		// to 7.
		Assert.Equal(7 * 1.1f, play.transform.localScale.x, 3);
		Assert.True(play.audio.isPlaying);
		Run("up");
		// The scene change from Play is delayed: right after release the level is still Menu, and
		// 0.3 seconds later it is Levels.
		Assert.Equal("Menu", Controller.LevName);
		Run("wait 0.3");
		Assert.Equal("Levels", Controller.LevName);
		raised.Sort();
		Assert.Equal(new[] { "click", "down Play", "up" }, raised);
		Assert.Equal("Play", Texture("Play"));
		Assert.Equal(7, play.transform.localScale.x, 3);
		play.ButtonName = "Start";
		// A clone made with Instantiate carries the changed ButtonName.
		Assert.Equal("Start", ((Button)Object.Instantiate(play)).ButtonName);
	}

	[Fact]
	public void UpButtonSendsOnTheReleaseAndPressedButtonWhileHeld() {
		ToMenu();
		// Close on the quit window acts on release: held for half a second, the panel stays shown
		// until up.
		Run("key Escape", "wait 0.6", "down Close", "wait 0.5");
		Assert.True(Find<Renderer>("WindowPanel").enabled);
		Run("up", "wait 0.4");
		Assert.False(Find<Renderer>("WindowPanel").enabled);
		ToLevel(1);
		Find<Button>("Hint").ButtonPressed += (action, b) => raised.Add("pressed");
		Run("down Hint", "wait 0.2");
		Assert.Equal("HintPressed", Texture("Hint"));
		// While Hint is held, HintCount reads 2 after 0.2 s and 1 after 0.4 s, and ButtonPressed
		// is raised just once.
		Assert.Equal("2", Find<TextMesh>("HintCount").text);
		Run("wait 0.2");
		Assert.Equal("1", Find<TextMesh>("HintCount").text);
		Assert.Equal(new[] { "pressed" }, raised);
		Run("up", "wait 0.5");
		Assert.Equal("Hint", Texture("Hint"));
	}
}
