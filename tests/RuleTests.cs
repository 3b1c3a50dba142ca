/*
 * Checks single rules of play on top of the GameTest base: how a race is lost, the timer text, the
 * last level, how often interstitials appear, screen changes, the control toggle, resets and the
 * thief's recovery. It also checks which civilian cars run and the banner calls of AdMob_Manager.
 * Most tests start a race with Race, set a field or position directly, wait, and then count logged
 * lines or read active objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that play rests on.
/// </summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Each row ends the race in a different way: the bike is placed on Civilian_1, the timer is
	/// cut to 0.5 s, or nothing is done and the thief gets away within 12 s.
	/// </summary>
	[Theory]
	[InlineData("civilian", "a civilian was hit")]
	[InlineData("escape", "the thief got away")]
	[InlineData("timer", "time is up")]
	public void EachLossShowsGameOverAndTheRaceEndsOnce(string ending, string reason)
	{
		Race(2);
		if (ending == "civilian") Find("Civilian_1").transform.position = PlayerBike.Instance.transform.position;
		if (ending == "timer") Hud.gameplayTime = 0.5f;
		Run("wait 12");
		// This second EndRace, with true first, must change nothing: Won stays hidden, the thief
		// keeps running and the loss is counted once.
		RaceManager.Instance.EndRace(true, false, false);
		Assert.True(Shown("GameOver") && !Shown("Won") && AiBike.Instance.enabled);
		Assert.Equal(1, Count("Race lost: " + reason));
		Assert.Equal(1, Count("screen \"Level 2, Lost 1 Times"));
		Assert.Equal(0, Count("Lost 2 Times"));
	}

	[Fact]
	public void TimerShowsUnpaddedMinutesAndSeconds()
	{
		Race();
		Hud.gameplayTime = 125.72f;
		Run("wait 0.02");
		// About 125.7 s is 2 minutes and 5.7 s. The seconds are cut to 5 with no padding, which
		// gives "2 : 5".
		Assert.Equal("2 : 5", Hud.ui_Elements.timerText.text);
	}

	[Fact]
	public void LevelTwentyIsTheLast()
	{
		Race(20);
		// On level 20 a win shows LastLevel instead of Won. Next then stays on level 20 and loads
		// nothing.
		Hud.UiState = GameplayUIState.Won;
		Assert.True(Shown("LastLevel") && !Shown("Won"));
		Run("click Next");
		Assert.Equal(20, Singleton<GameManager>.Instance.currentLevelIndex);
		Assert.False(Shown("LoadingScreen"));
	}

	[Theory]
	[InlineData("Play Again", 4)]
	[InlineData("GameOverReplay", 3)]
	public void ReplaysShowAnInterstitialEveryNthTime(string button, int nth)
	{
		Race();
		// The GameTest constructor zeroes the static replay counters. For Play Again, replays 1 to
		// 3 add no interstitial and the 4th adds one.
		var before = Count("interstitial shown");
		for (var replay = 1; replay <= nth; replay++)
		{
			Run("click " + button, "wait 3.1");
			Assert.Equal(replay == nth ? 1 : 0, Count("interstitial shown") - before);
		}
	}

	[Theory]
	[InlineData(GameplayUIState.GameOver, "GameOver")]
	[InlineData(GameplayUIState.Pause, "Pause")]
	[InlineData(GameplayUIState.Won, "Won")]
	public void GarageReplacesTheScreenItIsOpenedFrom(GameplayUIState state, string canvas)
	{
		Race();
		Hud.UiState = state;
		Run("click Garage");
		Assert.True(Shown("GarageCanvas") && !Shown(canvas));
	}

	[Fact]
	public void LevelsReturnsToTheMenusLevelsScreen()
	{
		Race();
		RaceManager.Instance.EndRace(false, false, false);
		Run("click Levels", "wait 3.1");
		Assert.Equal("Garage", Engine.SceneName);
		Assert.True(Shown("Levels") && !Shown("MainMenu"));
	}

	[Fact]
	public void ControlButtonSwitchesTheSchemeAndItsText()
	{
		Race();
		// Race picked Touch, so the scheme starts at 1. Each Control click toggles between 0
		// (Tilt, SteerControl hidden) and 1 (Touch, SteerControl shown).
		var text = Hud.ui_Elements.controlButton.GetComponent<Text>();
		Assert.Equal("Touch", text.text);
		Run("click Control");
		Assert.Equal((0, "Tilt", false), (GameData.Control, text.text, Shown("SteerControl")));
		Run("click Control");
		Assert.Equal((1, "Touch", true), (GameData.Control, text.text, Shown("SteerControl")));
	}

	[Fact]
	public void ResetStopsRightsAndCentresTheBikeBetweenWalls()
	{
		Race();
		var bike = PlayerBike.Instance;
		// The bike is 3 units right, rolled 40 degrees and moving at 5. Reset must bring x to 0
		// within two decimals, the speed to 0 and up to +y.
		bike.transform.position = new Vector3(3f, 0f, 0f);
		bike.transform.rotation = Quaternion.Euler(0f, 0f, 40f);
		bike.bikeControl.myRigidbody.velocity = new Vector3(0f, 0f, 5f);
		Run("click Reset");
		Assert.Equal(0f, bike.transform.position.x, 2);
		Assert.Equal(0f, bike.bikeControl.myRigidbody.velocity.magnitude);
		Assert.Equal(1f, bike.transform.up.y, 3);
	}

	[Fact]
	public void ThiefReversesWhenStuckAndRightsItselfWhenUpsideDown()
	{
		Race();
		var thief = AiBike.Instance;
		// With its speed and velocity at zero, the thief counts as stuck within 1.1 s. At speed 8
		// it then moves backwards faster than 1 unit/s along its facing.
		thief.SetSpeed(0f);
		thief.AiRigidBody.velocity = Vector3.zero;
		Run("wait 1.1");
		Assert.True(thief._reversing);
		thief.SetSpeed(8f);
		Run("wait 0.3");
		Assert.True(Vector3.Dot(thief.AiRigidBody.velocity, thief.transform.forward) < -1f);
		thief.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
		Run("wait 1.1");
		Assert.True(thief.transform.up.y > 0.99f);
	}

	[Fact]
	public void CivilianCarsRunOnlyWhileSeen()
	{
		Race();
		CivilianCar first = Find("Civilian_1").GetComponent<CivilianCar>(), second = Find("Civilian_2").GetComponent<CivilianCar>();
		Assert.True(first.enabled && !second.enabled);
		// At the start only Civilian_1 runs. Moving the bike to z = 190 stops it and starts
		// Civilian_2.
		PlayerBike.Instance.transform.position = new Vector3(0f, 0f, 190f);
		Run("wait 0.02");
		Assert.True(!first.enabled && second.enabled);
	}

	[Fact]
	public void MediumRectangleIsPlacedAndPrecloseReshowsOnlyAShownBanner()
	{
		var ads = Singleton<AdMob_Manager>.Instance;
		Run("wait 0.1");
		ads.LoadLargeBanner();
		Run("wait 0.1");
		// ShowBanner(true) logs nothing while no banner has been shown. A call with false and then
		// one with true give two "banner 2 shown" lines.
		Assert.Equal(1, Count("banner 2 placed at 426, 415"));
		ads.ShowBanner(true);
		Assert.Equal(0, Count("shown"));
		ads.ShowBanner(false);
		ads.ShowBanner(true);
		Assert.Equal(2, Count("banner 2 shown"));
	}

	[Fact]
	public void ABannerLoadedAfterADestroyIsNotShownBeforeItLoads()
	{
		var ads = Singleton<AdMob_Manager>.Instance;
		Run("wait 0.1");
		ads.DestroyBanner();
		// The newly loaded banner has not finished loading, so showing it at once gives no show.
		ads.LoadBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER, false);
		ads.ShowBanner(false);
		Assert.Equal(0, Count("banner 2 shown"));
	}

	[Fact]
	public void EmptyUnitIdLeavesTheBannerUnready()
	{
		var ads = Singleton<AdMob_Manager>.Instance;
		ads.bannerID = "";
		Run("wait 0.1");
		ads.ShowBanner(false);
		Assert.Equal(1, Count("banner 1 failed to load"));
		Assert.Equal(0, Count("shown"));
	}

	[Fact]
	public void ReplayingTheSameLevelCountsARestart()
	{
		Race(7);
		Assert.Equal(0, Count("Restarted"));
		Run("click Play Again", "wait 3.1");
		Assert.Equal(1, Count("screen \"Level 7, Restarted 1 Times"));
	}
}
