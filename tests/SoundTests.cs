/*
 * Mutes sound from the pause table on level 1 and checks the flag, the saved preference, the
 * button texture and each named audio source. It then reloads and reboots to show that the muted
 * state lasts, and finally unmutes from a fresh level.
 */
using UnityEngine;
using Xunit;

public class SoundTests : Play {
	[Fact]
	public void SoundSwitchFlipsAndSavesTheSettingAndEveryAudioSourceFollowsIt() {
		ToLevel(1);
		Assert.Equal("SoundOn", Texture("Sound"));
		Run("click Pause", "wait 1", "click Sound", "wait 0.5");
		Assert.False(Controller.SoundOn);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		Assert.Equal("SoundOff", Texture("Sound"));
		Assert.True(Controller.audio.mute && Controller.KreluDzayn.mute && Find<AudioSource>("Ambience").mute && Find<AudioSource>("Sound").mute);
		Run("click Reload", "wait 2.5");
		Assert.All(Controller.shooter.spider.GetComponents<AudioSource>(), a => Assert.True(a.mute));
		// Boot starts over, so the muted checks below rely on the saved 0 surviving the restart.
		Boot();
		Run("wait 1.5");
		Assert.False(Controller.SoundOn);
		Assert.True(Controller.audio.mute && Find<AudioSource>("Play").mute);
		Run("key Return", "click Play", "wait 2", "click Level1", "wait 3", "click Pause", "wait 1", "click Sound", "wait 0.5");
		Assert.True(Controller.SoundOn);
		Assert.Equal("SoundOn", Texture("Sound"));
		Assert.False(Controller.audio.mute || Find<AudioSource>("Ambience").mute || Find<AudioSource>("Sound").mute);
	}
}
