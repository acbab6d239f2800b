/*
 * Plays level 1 through the sling: scene setup and the best score, the spider's walk to the
 * bobbing sling and the strength of the pull, scoring through the holes with the star and prefs
 * updates, sticking to the web and lighting the Comp, how the next spider comes, and the landing
 * hint. Shots use the pull points from Play.
 */
using UnityEngine;
using Xunit;

public class ShootingTests : Play {
	/// <summary>
	/// The level's shooter, which stays the same object while its spider changes.
	/// </summary>
	Shooter shooter;

	void Next() {
		// Clicks once the first second after a shot has passed, which brings the next spider, then
		// waits for it to reach the sling.
		Run("wait 1.5", "click 5 5", "wait 5");
	}

	[Fact]
	public void GameSceneMakesTheLevelAndRegistersTheGuiWithTheBestScoreAndTheMusicSilenced() {
		Boot();
		Screen.width = 800;
		Screen.height = 600;
		PlayerPrefs.SetInt("BestScore1", 250);
		Run("wait 1.5", "key Return", "click Play", "wait 2", "click Level1", "wait 2.5");
		Assert.NotNull(Find("Level_1(Clone)"));
		// Field of view scales by the reference aspect over the screen's: 60 * 1.778 / 1.333 = 80,
		// and a Reload keeps it.
		Assert.Equal(60 * (1024f / 576) / (800f / 600), Camera.main.fieldOfView, 3);
		Run("click Reload", "wait 2.5");
		Assert.Equal(60 * (1024f / 576) / (800f / 600), Camera.main.fieldOfView, 3);
		Assert.Same(Find<Camera>("GuiCamera"), Controller.gameGUICamera);
		Assert.Equal("Best Score - 250", Find<TextMesh>("BestScore").text);
		Assert.Equal("Score - 0", Find<TextMesh>("Score").text);
		// The controller's music is silent in Game and back at full volume after GoMenu.
		Assert.Equal(0, Controller.audio.volume);
		Run("click GoMenu", "wait 2.5");
		Assert.Equal(1, Controller.audio.volume);
	}

	[Fact]
	public void SpiderWalksIntoTheBobbingSlingAndAPullLaunchesItHarderTheFurtherItGoes() {
		ToMenu();
		Run("click Play", "wait 2", "click Level1", "wait 2.6");
		shooter = Controller.shooter;
		Spider spider = shooter.spider;
		// A new spider cannot fly yet and is away from the start point, and the sling bobs within
		// 0.05 s.
		Assert.False(spider.canFly);
		Assert.True(Vector3.Distance(spider.transform.position, shooter.startPosition) > 0.01f);
		Vector3 bob = shooter.transform.position;
		Run("wait 0.05");
		Assert.NotEqual(bob, shooter.transform.position);
		Run("wait 4");
		// About 4 s later the spider has reached the sling, can fly, and is held kinematic.
		Assert.True(spider.canFly && spider.rigidbody.isKinematic);
		Run("down Sling", "move 1000 180", "wait 1");
		Assert.True(shooter.isCheck);
		// Pulling toward screen x 1000 turns the pivot to 80 degrees about y.
		Assert.Equal(80, shooter.ShooterPivot.localRotation.eulerAngles.y, 1);
		Run("move 512 200", "wait 1", "up");
		// The speed right after release is the weak shot's, and the longer ToHole2 pull later must
		// give more than 1.5 times it.
		float weak = spider.rigidbody.velocity.magnitude;
		Assert.False(spider.rigidbody.isKinematic);
		Assert.True(weak > 0);
		Run("wait 0.1");
		// The sling springs back: it is off the start point 0.1 s after the shot and back within
		// 0.01 by 1.1 s.
		Assert.NotEqual(shooter.startPosition, shooter.transform.position);
		Run("wait 1");
		Assert.True(Vector3.Distance(shooter.startPosition, shooter.transform.position) < 0.01f);
		Next();
		Shoot(ToHole2);
		Assert.True(shooter.spider.rigidbody.velocity.magnitude > weak * 1.5f);
	}

	[Fact]
	public void ThroughTheHolesTheStarsTurnBlueTheScoreIsSavedAndAtTheLastTheNextLevelOpens() {
		ToLevel(1);
		shooter = Controller.shooter;
		Shoot(ToHole2);
		Run("wait 0.5");
		Star star = Find("Hole2").GetComponent<CalculateScore>().star.GetComponent<Star>();
		// Right after Hole2 its star turns gold and scales away from 0.75, the score reads 100
		// with 1 star, and both are saved to prefs.
		Assert.Equal("StarGold", star.rend.material.mainTexture.name);
		Assert.NotEqual(0.75f, star.transform.localScale.x);
		Assert.Equal("Score - 100", Find<TextMesh>("Score").text);
		Assert.Equal("Stars - 1", Find<TextMesh>("Stars").text);
		Assert.Equal(100, PlayerPrefs.GetInt("BestScore1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Stars_1"));
		Assert.Equal(1, Controller.throughCount);
		Run("wait 2");
		// Two seconds later the star settles blue at scale 0.75, the spider is gone, and its trail
		// remains.
		Assert.Equal("StarBlue", star.rend.material.mainTexture.name);
		Assert.Equal(0.75f, star.transform.localScale.x, 3);
		Assert.Null(Find("Spider(Clone)"));
		Assert.NotNull(Find("Trail(Clone)"));
		Next();
		Shoot(ToHole3);
		Next();
		// OpenedLevelCound stays 0 until all three holes are passed, then opens level 2, and the
		// best score becomes 3 * 100 = 300.
		Assert.Equal(0, PlayerPrefs.GetInt("OpenedLevelCound"));
		Shoot(ToHole1);
		Run("wait 0.5");
		Assert.Equal(3, Controller.throughCount);
		Assert.Equal(2, PlayerPrefs.GetInt("OpenedLevelCound"));
		Assert.Equal(300, PlayerPrefs.GetInt("BestScore1"));
		Run("wait 10");
		// The trail is removed within 10 s.
		Assert.Null(Find("Trail(Clone)"));
	}

	[Fact]
	public void OnTheWebTheSpiderSticksAndOtherHitsShowRotatingStarsAndLightTheComp() {
		ToLevel(1);
		shooter = Controller.shooter;
		Spider spider = shooter.spider;
		Shoot(ToWeb);
		Run("wait 1");
		// On the web the spider turns kinematic, is parented to Web and prints KeepOnWall, and no
		// rotating stars appear.
		Assert.True(spider.rigidbody.isKinematic);
		Assert.Equal("Web", spider.transform.parent.name);
		Assert.Contains("KeepOnWall", Printed);
		Assert.Null(Find("StarsRotate(Clone)"));
		Next();
		spider = shooter.spider;
		Shoot(ToComp);
		Run("wait 1");
		// A hit on the Comp turns its screen and light on, shows rotating stars and plays the
		// spider's HitSound, and 7 s later the Comp is off again.
		Assert.Equal("CompOn", Texture("CompScreen"));
		Assert.True(Find<Light>("Comp").enabled);
		Assert.NotNull(Find("StarsRotate(Clone)"));
		Assert.Contains(spider.GetComponents<AudioSource>(), a => a.clip.name == "HitSound" && a.isPlaying);
		Run("wait 7");
		Assert.Equal("CompOff", Texture("CompScreen"));
		Assert.False(Find<Light>("Comp").enabled);
	}

	[Fact]
	public void NextSpiderComesOnAClickAfterTheFirstSecondOrAfterFiveAndTheLastEndsTheLevel() {
		ToLevel(1);
		shooter = Controller.shooter;
		Spider first = shooter.spider;
		Shoot(ToWeb);
		// A click 0.5 s after the shot is ignored, and one 1.5 s after it brings the next spider.
		Run("wait 0.5", "click 5 5");
		Assert.Same(first, shooter.spider);
		Run("wait 1", "click 5 5");
		Assert.NotSame(first, shooter.spider);
		Run("wait 0.1", "click 5 5", "wait 0.1");
		Spider second = shooter.spider;
		Shoot(ToWeb);
		// Without a click the next spider comes by itself between 4.5 and 5.5 s after the shot.
		Run("wait 4.5");
		Assert.Same(second, shooter.spider);
		Run("wait 1");
		Assert.NotSame(second, shooter.spider);
		Run("wait 5");
		Shoot(ToWeb);
		// After the third and last spider the level ends within 5.3 s: the game is paused, Close
		// is hidden, KrveluDzayn plays and KreluDzayn does not, and 2 s later the Table has slid
		// to x = 0.
		Run("wait 5.3");
		Assert.True(Controller.isPaused);
		Assert.False(Find<Button>("Close").enabled || Find<Renderer>("Close").enabled);
		Assert.True(Controller.KrveluDzayn.isPlaying);
		Assert.False(Controller.KreluDzayn.isPlaying);
		Run("wait 2");
		Assert.Equal(0, Find("Table").transform.localPosition.x, 1);
	}

	[Fact]
	public void AHintShowsWhereThePulledSpiderWouldLandUntilItFlies() {
		ToLevel(1);
		Run("down Sling", "wait 0.3", "move " + ToHole2, "wait 0.5");
		// Without a hint, pulling leaves the CheckMark hidden.
		Assert.False(Find<Renderer>("CheckMark").enabled);
		// After one shot and the next spider, Hint takes the count to 1, and a second click before
		// the spider flies uses none.
		Run("up", "wait 2", "click 5 5", "wait 5", "click Hint", "wait 0.5");
		Assert.Equal("1", Find<TextMesh>("HintCount").text);
		Run("click Hint", "wait 0.5");
		Assert.Equal("1", Find<TextMesh>("HintCount").text);
		Run("down Sling", "wait 0.3", "move " + ToHole2, "wait 0.5");
		// With the hint on, pulling shows the CheckMark and places the landing sphere near z = 3.
		Assert.True(Find<Renderer>("CheckMark").enabled);
		Assert.Equal(3, Find("CheckSphere(Clone)").transform.position.z, 1);
		Run("up", "wait 0.1");
		Assert.Equal(0, Table.tryCount);
		// Once the hinted spider has flown, Hint uses the last one, and with none left the count
		// stays at 0.
		Run("click Hint", "wait 0.5");
		Assert.Equal("0", Find<TextMesh>("HintCount").text);
		Run("click Hint", "wait 0.5");
		Assert.Equal("0", Find<TextMesh>("HintCount").text);
	}
}
