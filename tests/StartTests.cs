using UnityEngine;
using Xunit;

public class StartTests : Play {
	[Fact]
	public void StartMakesOneControllerAndGoesToTheMenuThroughTheUnloader() {
		Boot();
		GameController gc = Controller;
		Assert.Equal("Start", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Unloader", Application.loadedLevelName);
		Assert.True(Find("Preloader").GetComponent<Renderer>().enabled);
		Run("wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(Find("Preloader").GetComponent<Renderer>().enabled);
		Assert.Same(gc, Controller);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
		Assert.False(gc.audio.mute);
		Assert.True(Screen.fullScreen);
	}
}
