using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ButtonTests : Play {
	Button3D play;
	Recorder recorder;
	List<string> raised = new List<string>();

	void ToPlayButton(ButtonOption option) {
		ToMenu();
		play = Find<Button3D>("Play");
		recorder = play.gameObject.AddComponent<Recorder>();
		play.MessageObject = recorder;
		play.Message = "Hit";
		play.DefaultOption = option;
	}

	[Fact]
	public void DownSendsAfterSendTimeShowsThePressedLookPlaysItsSoundAndRaisesItsEvents() {
		ToPlayButton(ButtonOption.Down);
		play.ButtonDown += (action, button) => raised.Add("down " + button.ButtonName);
		play.ButtonClick += (action, button) => raised.Add("click");
		play.ButtonUp += (action, button) => raised.Add("up");
		Run("down Play");
		Assert.Equal(0, recorder.calls);
		Assert.Equal("PlayPressed", Texture("Play"));
		Assert.Equal(7 * 1.1f, play.transform.localScale.x, 3);
		Assert.True(play.audio.isPlaying);
		Run("up", "wait 0.3");
		Assert.Equal(1, recorder.calls);
		raised.Sort();
		Assert.Equal(new[] { "click", "down Play", "up" }, raised);
		Assert.Equal("Play", Texture("Play"));
		Assert.Equal(7, play.transform.localScale.x, 3);
	}

	[Fact]
	public void UpSendsOnTheReleaseAndPressedWhileHeld() {
		ToPlayButton(ButtonOption.Up);
		Run("down Play", "wait 0.5");
		Assert.Equal(0, recorder.calls);
		Run("up", "wait 0.4");
		Assert.Equal(1, recorder.calls);
		play.DefaultOption = ButtonOption.Pressed;
		play.ButtonPressed += (action, button) => raised.Add("pressed");
		Run("down Play", "wait 0.31");
		Assert.True(recorder.calls == 2 && raised.Count == 1);
		Assert.Equal("PlayPressed", Texture("Play"));
		Run("wait 0.31");
		Assert.True(recorder.calls == 3 && raised.Count == 2);
		Run("up", "wait 0.5");
		Assert.Equal("Play", Texture("Play"));
		int calls = recorder.calls;
		Run("wait 1");
		Assert.Equal(calls, recorder.calls);
	}

	[Fact]
	public void ClickSendsAfterAPressAndAReleaseOverTheButtonOnly() {
		ToPlayButton(ButtonOption.Click);
		Run("down Play", "wait 0.5");
		Assert.Equal(0, recorder.calls);
		Run("up", "wait 0.4");
		Assert.Equal(1, recorder.calls);
		Run("down Play", "move 10 10", "up", "wait 0.4");
		Assert.Equal(1, recorder.calls);
	}

	[Fact]
	public void ANearerColliderBlocksTheButton() {
		ToPlayButton(ButtonOption.Down);
		Run("key Escape", "wait 0.1");
		Find<Collider>("Quit").transform.position = play.transform.position - Vector3.forward;
		Run("click Play", "wait 0.4");
		Assert.Equal(0, recorder.calls);
	}
}
