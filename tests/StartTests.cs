/*
 * Follows a boot from the Start scene through Unloader to Menu with one lasting controller and
 * sound on. It then checks that the loading screen shows, cycles its textures and hides, and that
 * a portrait screen rotates and rescales the loading screen, the menu and the game camera.
 */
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
		Run("wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		// Assert.Same shows the instance survived both scene changes, and Single rules out a
		// second copy.
		Assert.Same(gc, Controller);
		Assert.Single(Engine.Objects().FindAll(go => go.GetComponent<GameController>()));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
		Assert.True(gc.SoundOn);
		Assert.False(gc.audio.mute || gc.KreluDzayn.mute);
		Assert.True(gc.audio.isPlaying);
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void LoadingScreenShowsCyclesItsTexturesAndHides() {
		Boot();
		Preloader preloader = Find<Preloader>("Preloader");
		Run("wait 0.1");
		Assert.True(preloader.renderer.enabled && preloader.cam.enabled && preloader.plane.enabled && preloader.col.enabled);
		// Expected size is 50 × (800/480) / (1024/576) = 50 × 1.6667 / 1.7778 ≈ 46.875.
		Assert.Equal(50 * (800f / 480) / (1024f / 576), preloader.cam.orthographicSize, 3);
		string first = Texture("Preloader");
		Run("wait 0.5");
		Assert.NotEqual(first, Texture("Preloader"));
		Run("wait 1");
		Assert.False(preloader.renderer.enabled || preloader.cam.enabled || preloader.plane.enabled || preloader.col.enabled);
		first = Texture("Preloader");
		Run("wait 1");
		Assert.Equal(first, Texture("Preloader"));
	}

	[Fact]
	public void PortraitScreenTurnsTheLoadingScreenTheMenuAndTheGameCamera() {
		Boot();
		Screen.width = 576;
		Screen.height = 1024;
		Run("wait 0.1");
		// With height 1024 over width 576 the ratio is 1.7778, so this size is 50 × 1.7778 ≈
		// 88.889, the GUI camera's is 16 × 1.7778 ≈ 28.444 and the field of view is 60 × 1.7778 ≈
		// 106.667.
		Assert.Equal(50 * 1024f / 576, Find<Preloader>("Preloader").cam.orthographicSize, 3);
		Assert.Equal(270, Find("Loading").transform.localRotation.eulerAngles.z, 1);
		Run("wait 1.5", "key Return");
		Assert.Equal(16 * 1024f / 576, Find<Camera>("GuiCamera").orthographicSize, 3);
		Assert.Equal(270, Find("GuiObjects").transform.localRotation.eulerAngles.z, 1);
		Run("click Play", "wait 2", "click Level1", "wait 3");
		Camera main = Camera.main;
		Assert.Equal(60 * 1024f / 576, main.fieldOfView, 3);
		Assert.Equal(90, main.transform.localRotation.eulerAngles.z, 1);
	}
}
