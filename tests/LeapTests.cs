/*
 * Drives the game with finger commands instead of the mouse: pointing at a button for a while
 * presses it, the finger grabs and pulls the sling, a lost finger releases it, and the device
 * state and help gate the input. Each test boots with leap set through ToMenu(true).
 */
using UnityEngine;
using Xunit;

public class LeapTests : Play {
	/// <summary>Walks from the Menu to the first level with the finger alone.</summary>
	void ToLevelByFinger() {
		ToMenu(true);
		// Each point is held for its wait so the button under it gets pressed, and the last six
		// seconds match ToLevel's wait for the first spider.
		Run("finger 0 310", "wait 3", "finger -240 340", "wait 1.5", "finger 0 150", "wait 6");
	}

	[Fact]
	public void PointingAtAButtonForASecondPressesItOnceWhileTheMarkerAnimates() {
		ToMenu(true);
		// Booting with leap set leaves the controller out of mouse control.
		Assert.False(Controller.isMouseControll);
		Run("finger -200 370", "wait 0.5");
		Renderer marker = Find<Renderer>("LeapFinger(Clone)");
		// The marker's texture changes within 0.1 s, which shows it animates while the finger
		// rests on a button.
		string texture = marker.sharedMaterial.mainTexture.name;
		Run("wait 0.1");
		Assert.NotEqual(texture, marker.sharedMaterial.mainTexture.name);
		// Resting on the list button for 3.5 s opens the list only once, and leaving and pointing
		// again for 1.5 s presses it a second time, so Item1 shrinks back to zero.
		Assert.Equal(Vector3.zero, Find("Item1").transform.localScale);
		Run("wait 3");
		Assert.NotEqual(Vector3.zero, Find("Item1").transform.localScale);
		Run("finger 0 150", "wait 0.5", "finger -200 370", "wait 1.5");
		Assert.Equal(Vector3.zero, Find("Item1").transform.localScale);
		Run("finger 0 310", "wait 3");
		Assert.Equal("Levels", Application.loadedLevelName);
		// After the scene change there is still just one marker object.
		Assert.Single(Engine.Objects().FindAll(go => go.name == "LeapFinger(Clone)"));
	}

	[Fact]
	public void FingerTakesTheSlingTheRopeFollowsAndAfterAWhileAFastMotionShoots() {
		ToLevelByFinger();
		Shooter shooter = Controller.shooter;
		Run("finger 0 211 0.05");
		// The first finger point takes the sling, and the second pulls it back past z = -0.2 while
		// the spider is held kinematic.
		Assert.True(shooter.isCheck);
		Run("finger 0 179 1");
		Assert.True(shooter.transform.position.z < -0.2f);
		Assert.True(shooter.spider.rigidbody.isKinematic);
		Run("wait 0.5", "finger 0 400", "wait 0.5");
		// A fast move after the hold shoots, which the game reports by printing SpidersShel.
		Assert.Contains("SpidersShel", Printed);
	}

	[Fact]
	public void ALostFingerReleasesAHeldSlingAfterHalfASecond() {
		ToLevelByFinger();
		Spider spider = Controller.shooter.spider;
		Run("finger 0 211 0.05", "finger 0 179 1", "wait 0.6", "finger off", "wait 0.4");
		// When the finger is lost its marker goes at once, but the sling lets go only later: the
		// spider is still kinematic at 0.4 s and is released by 0.6 s.
		Assert.Null(Find("LeapFinger(Clone)"));
		Assert.True(spider.rigidbody.isKinematic);
		Run("wait 0.2");
		Assert.False(spider.rigidbody.isKinematic);
		Assert.Contains("ShootWhenOutside", Printed);
		Run("key Escape", "wait 2.5", "finger 0 150", "wait 0.1");
		// Going back a scene and pointing again makes exactly one new marker.
		Assert.Single(Engine.Objects().FindAll(go => go.name == "LeapFinger(Clone)"));
	}

	[Fact]
	public void NotConnectedMeshShowsWhileNoDeviceAndHelpPausesLeapInput() {
		ToLevelByFinger();
		Run("leap off", "wait 0.1");
		// With the device off, the NotConnected mesh and its collider are both enabled, and
		// turning the device on disables both.
		Assert.True(Find<Renderer>("NotConnected").enabled && Find<Collider>("NotConnected").enabled);
		Run("leap on", "wait 0.1");
		Assert.False(Find<Renderer>("NotConnected").enabled || Find<Collider>("NotConnected").enabled);
		Run("finger -240 260", "wait 1.5");
		// Pointing at help enters it and hides the marker, and the same grab that works outside
		// help does not take the sling until Return leaves help.
		Assert.True(Controller.inHelp);
		Assert.False(Find<Renderer>("LeapFinger(Clone)").enabled);
		Run("finger 0 211 0.05", "finger 0 179 1");
		Assert.False(Controller.shooter.isCheck);
		Run("key Return", "finger 0 211 0.05", "finger 0 179 1");
		Assert.True(Controller.shooter.isCheck);
		Spider spider = Controller.shooter.spider;
		// Sending GetStart to the Tutorial releases the held spider and removes the marker.
		Find("Tutorial").SendMessage("GetStart");
		Run("wait 0.1");
		Assert.False(spider.rigidbody.isKinematic);
		Assert.Null(Find("LeapFinger(Clone)"));
	}
}
