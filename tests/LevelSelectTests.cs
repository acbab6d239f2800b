/*
 * Checks the level select against prefs set between Boot and entering it: number labels, earned
 * stars, locks from the opened count, the total star sum, and the Share button on desktop and
 * Android.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : Play {
	[Fact]
	public void LevelsShowNumbersAndStarsStayLockedUntilOpenedAndStartTheGame() {
		Boot();
		PlayerPrefs.SetInt("Stars_1", 2);
		PlayerPrefs.SetInt("OpenedLevelCound", 2);
		ToLevels();
		Assert.Equal("16", Find<TextMesh>("Number16").text);
		// Stars_1 = 2 lights Star1_0 and Star1_1 but not Star1_2, and OpenedLevelCound = 2 unlocks
		// up to level 2, so Blocked2 is off and Blocked3 is on.
		Assert.True(Find<Renderer>("Star1_0").enabled && Find<Renderer>("Star1_1").enabled);
		Assert.False(Find<Renderer>("Star1_2").enabled || Find<Renderer>("Star2_0").enabled);
		Assert.False(Find<Renderer>("Blocked2").enabled || Find<Collider>("Blocked2").enabled);
		Assert.True(Find<Renderer>("Blocked3").enabled && Find<Collider>("Blocked3").enabled);
		Run("click Level3", "wait 0.4");
		// A click on a locked level prints OnBlocked and the scene stays Levels.
		Assert.Contains("OnBlocked", Printed);
		Run("wait 1");
		Assert.Equal("Levels", Application.loadedLevelName);
		Run("click Level2", "wait 2.5");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(2, Controller.leveleNumber);
		Assert.NotNull(Find("Level_2(Clone)"));
	}

	[Fact]
	public void TotalCountsUpTheStarsOfAllLevelsAndHidesSharingOnDesktop() {
		Boot();
		PlayerPrefs.SetInt("Stars_1", 3);
		PlayerPrefs.SetInt("Stars_16", 2);
		ToLevels();
		// Stars_1 = 3 plus Stars_16 = 2 gives the total of 5.
		Assert.Equal(5, Controller.TotalStarsCount);
		Assert.Equal("5", Find<TextMesh>("TotalStars").text);
		Assert.False(Find<Renderer>("Share").enabled || Find<Collider>("Share").enabled);
	}

	[Fact]
	public void OnMobileTheTutorialIsRemovedAndShareButtonPrintsGetFacebook() {
		// The platform is set before Boot so the game starts as on Android: the tutorial is
		// already gone after 1.5 s, and Share prints GetFacebook.
		Application.platform = RuntimePlatform.Android;
		Boot();
		Run("wait 1.5");
		Assert.Null(Find("Tutorial"));
		Run("click Play", "wait 2", "click Share", "wait 0.4");
		Assert.Contains("GetFacebook", Printed);
	}
}
