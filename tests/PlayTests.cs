/*
 * Plays the game the way a player would, passing each text command through GameTest.Run to
 * Program.Run. Assertions check the scene name, which objects are active and how many console
 * lines contain a text. The GameTest constructor gives each test a fresh engine and data folder,
 * so line counts start from nothing. Race goes from the menu straight into a race that is past its
 * countdown.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing that the game sets out to do, played as a player would.
/// </summary>
public class PlayTests : GameTest
{
	[Fact]
	public void LoadingScreenLoadsTheGarageAfterThreeSecondsAndHides()
	{
		// At 2.9 s the scene is still Loading and 0.2 s later it is Garage, so the switch falls
		// between 2.9 and 3.1 seconds.
		Run("wait 2.9");
		Assert.Equal("Loading", Engine.SceneName);
		Run("wait 0.2");
		Assert.Equal("Garage", Engine.SceneName);
		Assert.False(Shown("LoadingScreen"));
		Assert.NotNull(GameTools.AnalyticsLevels);
	}

	[Fact]
	public void MenuStoresLevelSchemeAndBikeThenLoadsTheCity()
	{
		Run("wait 3.1", "click PlayGame");
		Assert.True(Shown("Levels") && !Shown("MainMenu"));
		Assert.Equal(1, Count("banner 1 shown"));
		Run("level 5", "click Touch");
		Assert.True(Shown("Cars") && !Shown("Controls"));
		Run("click Car_2");
		Assert.Equal(1, Count("interstitial shown"));
		Run("wait 3.1");
		Assert.Equal("City", Engine.SceneName);
		Assert.Equal((5, 1, 1), (Singleton<GameManager>.Instance.currentLevelIndex, GameData.Control, GameData.PlayerCarIndex));
	}

	[Fact]
	public void RaceStartsOnTheChosenBikeAfterTheCountdown()
	{
		Run("wait 3.1", "click PlayGame", "level 4", "click Touch", "click Car_3", "wait 3.2");
		// The Car_3 click leaves only PlayerBike_3 active.
		Assert.Equal(new[] { false, false, true }, new[] { 1, 2, 3 }.Select(bike => Shown("PlayerBike_" + bike)));
		Assert.False(Shown("LoadingScreen"));
		// The countdown is still running 3.2 s after the bike click, and 3 s later Gameplay has
		// replaced it. That is why Race waits 6.2 s.
		Assert.True(Shown("CountDown") && !Shown("Gameplay"));
		Assert.Equal(9f, AiBike.Instance.carControl.bikeSetting.bikePower);
		Run("wait 3");
		Assert.True(Shown("Gameplay") && !Shown("CountDown"));
	}

	[Fact]
	public void HudAndTiltDriveThePlayersBike()
	{
		Race();
		var bike = PlayerBike.Instance;
		Run("accel 1", "wait 1");
		Assert.True(bike.transform.position.z > 3f && bike.bikeControl.speed > 20f);
		Run("steer 1", "wait 0.5");
		// A forward.x above 0.4 means the heading is more than about 23.6 degrees right of +z.
		Assert.True(bike.transform.forward.x > 0.4f);
		// Control switches the scheme from touch to tilt, so a tilt of -1 now turns the bike left.
		Run("click Control", "tilt -1", "wait 1");
		Assert.True(bike.transform.forward.x < -0.4f);
	}

	[Fact]
	public void ThreeRamsWinAndCrashTheThief()
	{
		Race(1, "Car_3");
		Run("accel 1", "shift on", "wait 20");
		Assert.True(Shown("Won"));
		Assert.Equal(0f, Hud.ui_Elements.thiefLifeFill.fillAmount);
		Assert.False(AiBike.Instance.enabled || AiBike.Instance.carControl.enabled);
	}

	[Fact]
	public void PauseAndResumeRestoreCanvasesTimeAndSound()
	{
		Race();
		Run("click Pause");
		Assert.True(Shown("Pause") && !Shown("Gameplay"));
		Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
		Run("click Resume");
		Assert.True(Shown("Gameplay") && !Shown("Pause"));
		Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
	}

	[Fact]
	public void ThiefSteersLeftAwayFromAWallOnItsRight()
	{
		Race();
		var thief = AiBike.Instance.transform;
		thief.position = new Vector3(4.5f, 0f, thief.position.z);
		Run("wait 0.2");
		Assert.True(thief.forward.x < -0.1f);
	}

	[Fact]
	public void CivilianCarTurnsAtItsTargetAndComesBack()
	{
		Race();
		var car = Find("Civilian_1").transform;
		Run("wait 5");
		// A forward.z below -0.99 is within about 8 degrees of facing down -z. In the next second
		// the car must cover more than 7 units that way.
		Assert.True(car.forward.z < -0.99f);
		var z = car.position.z;
		Run("wait 1");
		Assert.True(car.position.z < z - 7f);
	}

	[Fact]
	public void InterstitialShowsOnlyOnceLoadedAndReloadsAfterClosing()
	{
		var ads = Singleton<AdMob_Manager>.Instance;
		Run("wait 0.02");
		ads.ShowInterstitial();
		Run("wait 0.02");
		ads.ShowInterstitial();
		Run("wait 0.1");
		// The last word of each interstitial line names a step. Two calls give only one "shown",
		// so one of the calls had no loaded ad to show.
		var steps = Lines().Where(line => line.StartsWith("AdMob: interstitial")).Select(line => line.Split(' ').Last());
		Assert.Equal(new[] { "loaded", "shown", "closed", "loaded" }, steps);
	}

	[Fact]
	public void SavedLossCountCarriesOnAfterARestart()
	{
		Race(3);
		RaceManager.Instance.EndRace(false, false, false);
		// Reset and reloading Loading act as a restart. The prefs file under Application.dataPath
		// is kept, so the second loss on level 3 reads Lost 2.
		Engine.Reset();
		Engine.LoadScene("Loading");
		Race(3);
		RaceManager.Instance.EndRace(false, false, false);
		Assert.Equal(1, Count("screen \"Level 3, Lost 1 Times"));
		Assert.Equal(1, Count("screen \"Level 3, Lost 2 Times"));
	}

	[Fact]
	public void KeyWritesTheScreenshot()
	{
		Race();
		Run("key RightCommand", "wait 0.02");
		Assert.True(File.Exists(Path.Combine(Application.dataPath, "Screenshot.png")));
	}

	[Fact]
	public void ButtonClickPlaysTheClip()
	{
		Run("wait 3.1", "click PlayGame");
		// AudioSource.PlayOneShot logs the clip name as "Sound: Click".
		Assert.Equal(1, Count("Sound: Click"));
	}
}
