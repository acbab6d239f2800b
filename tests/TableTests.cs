/*
 * Drives the pause table and the level flow: pausing slides the table from x 60 to 0, Next depends
 * on the opened count, and finishing level 16 shows the game-complete panel. It also checks that
 * leaving with a loaded spider shoots it, that the rope joints track the sling, that the tutorial
 * blocks pausing, and that the machine door cycles with its drum.
 */
using UnityEngine;
using Xunit;

public class TableTests : Play {
	[Fact]
	public void PauseSlidesTheTableInWithItsHelpTextAndCloseOrGoToLevelsLeaveIt() {
		ToLevel(1);
		Assert.Equal(60, Find("Table").transform.localPosition.x, 1);
		Run("click Pause", "wait 2");
		Assert.True(Controller.isPaused);
		Assert.Equal(0, Find("Table").transform.localPosition.x, 1);
		Assert.False(Find<Renderer>("Next").enabled || Find<Button>("Next").enabled);
		Run("click Info", "wait 0.5");
		Assert.Contains("Leap Motion", Find<TextMesh>("HelpLines").text);
		Run("click HelpClose", "wait 0.5");
		Assert.Null(Find("HelpText(Clone)"));
		Run("click Close", "wait 2");
		Assert.False(Controller.isPaused);
		Assert.Equal(60, Find("Table").transform.localPosition.x, 1);
		Run("click Pause", "wait 1", "click Levels", "wait 2.5");
		Assert.Equal("Levels", Application.loadedLevelName);
		Assert.False(Controller.isPaused);
	}

	[Fact]
	public void NextLevelIsOfferedWhenOpenButNotAfterTheLast() {
		Boot();
		// Seeding 16 opened levels lets Level15 offer Next and lets Level16 be played.
		PlayerPrefs.SetInt("OpenedLevelCound", 16);
		ToLevels();
		Run("click Level15", "wait 3", "click Pause", "wait 1.5");
		Assert.True(Find<Renderer>("Next").enabled && Find<Button>("Next").enabled);
		Run("click Next", "wait 3");
		Assert.Equal(16, Controller.leveleNumber);
		Assert.NotNull(Find("Level_16(Clone)"));
		Run("click Pause", "wait 1.5");
		// Level 16 gets no Next, so the test treats 16 as the last level.
		Assert.False(Find<Renderer>("Next").enabled);
	}

	[Fact]
	public void PassingAllHolesOnTheLastLevelShowsTheGameCompleteWithAllStars() {
		Boot();
		PlayerPrefs.SetInt("OpenedLevelCound", 16);
		PlayerPrefs.SetInt("Stars_2", 2);
		ToLevels();
		Run("click Level16", "wait 6");
		// Each of the three pulls is shot at its hole, then a click and waits come before the next
		// shot.
		foreach (string pull in new[] { ToHole1, ToHole2, ToHole3 }) {
			Shoot(pull);
			Run("wait 1.5", "click 5 5", "wait 5");
		}
		Run("wait 0.1");
		GameObject complete = Find("GameComplite(Clone)");
		Assert.Equal("GuiObjects", complete.transform.parent.name);
		Assert.False(Controller.isPaused);
		Assert.False(Find<Renderer>("TableText").enabled);
		Assert.Equal(3, PlayerPrefs.GetInt("MaxThroughCountComplite"));
		Run("wait 1.5");
		// The expected 5 equals the 2 seeded under Stars_2 plus 3.
		Assert.EndsWith("total stars count is 5", Find<TextMesh>("CompliteText").text);
		Assert.Equal(5, Controller.TotalStarsCount);
		Run("click CompliteClose", "wait 2.5");
		Assert.Equal("Levels", Application.loadedLevelName);
		// Unlike the GoMenu test, finishing here must print nothing about a spider.
		Assert.DoesNotContain("spider", Printed);
	}

	[Fact]
	public void LeavingTheGameWithASpiderInTheSlingShootsItOffFirst() {
		ToLevel(1);
		Spider spider = Controller.shooter.spider;
		// After 0.63 seconds the spider must already be free of its kinematic hold while the game
		// scene is still loaded.
		Run("click GoMenu", "wait 0.63");
		Assert.Contains("spider", Printed);
		Assert.False(spider.rigidbody.isKinematic);
		Run("wait 2");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void RopeJointsFollowTheSling() {
		ToLevel(1);
		Transform joints = Find("RopeJoints").transform;
		Transform shooter = Controller.shooter.transform;
		// Joint child 4 must stay within 0.005 of the sling both at rest and when pulled back past
		// z -0.2, while child 8 sits exactly on PostRight.
		Assert.True(Vector3.Distance(joints.GetChild(4).position, shooter.position) < 0.005f);
		Run("down Sling", "move " + ToHole2, "wait 1");
		Assert.True(shooter.position.z < -0.2f);
		Assert.True(Vector3.Distance(joints.GetChild(4).position, shooter.position) < 0.005f);
		Assert.Equal(Find("PostRight").transform.position, joints.GetChild(8).position);
	}

	[Fact]
	public void InGameTutorialRunsFromItsButtonHidesTheTextsAndHoldsInputUntilItEnds() {
		ToLevel(1);
		Run("click Help", "wait 0.5");
		Assert.True(Controller.inHelp);
		Assert.Equal("Splash", Texture("Tutorial"));
		Assert.False(Find<Renderer>("Score").enabled || Find<Renderer>("Stars").enabled);
		// A pause click during the tutorial leaves the game unpaused, and by then the splash has
		// given way to Tutorial1.
		Run("click Pause", "wait 1.5");
		Assert.False(Controller.isPaused);
		Assert.Equal("Tutorial1", Texture("Tutorial"));
		Run("wait 10");
		Assert.False(Controller.inHelp || Find<Renderer>("Tutorial").enabled || Find<Collider>("Tutorial").enabled);
		Assert.True(Find<Renderer>("Score").enabled && Find<Renderer>("Stars").enabled);
		Run("click Help", "wait 1", "key Return");
		Assert.False(Controller.inHelp || Find<Renderer>("Tutorial").enabled);
		Assert.NotNull(Find("Tutorial"));
	}

	[Fact]
	public void MachineDoorOpensAndClosesAndItsDrumSpinsWithSoundWhenOpen() {
		ToLevel(1);
		Transform door = Find("Door").transform, drum = Find("Drum").transform;
		bool opened = false, closed = false;
		// Up to 400 steps of 0.1 s each, about 40 s; the drum rotation is kept before each step so
		// that movement within it can be checked.
		for (int i = 0; i < 400 && !(opened && closed); i++) {
			Quaternion turn = drum.localRotation;
			Run("wait 0.1");
			float angle = door.localRotation.eulerAngles.z;
			// Above 78 degrees counts as open and needs a turning drum and machine sound; below 2
			// after that counts as closed and needs a still drum.
			if (angle > 78) {
				opened = true;
				Assert.True(drum.localRotation != turn && Find<AudioSource>("Machine").isPlaying);
			} else if (opened && angle < 2) {
				closed = true;
				Assert.True(drum.localRotation == turn);
			}
		}
		Assert.True(opened && closed);
	}
}
