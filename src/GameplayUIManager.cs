/*
 * Runs the in-race HUD. It counts down the time limit and ends the race at zero, turns UI button
 * messages into state changes, ad calls and scene loads, and passes touch input on to the player's
 * bike. Setting UiState goes through ChangeState, which picks which canvases to fade from both the
 * new state and the one before it. Because of that, the order of transitions matters. The static
 * counters _restartCount and _gameOverCount survive scene reloads and decide how often an
 * interstitial is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayUIManager : MonoBehaviour
{
	/// <summary>
	/// Holds the canvases and widgets; PlayerBike also writes to its fill bars through Instance.
	/// </summary>
	public UI_Elements ui_Elements;

	private GameplayUIState uiState;
	/// <summary>
	/// Static, so the count carries across reloads of the City scene until an interstitial resets
	/// it.
	/// </summary>
	private static int _restartCount;
	private static int _gameOverCount;
	private int _camFlag;

	/// <summary>
	/// Assigned in Awake; PlayerBike reads it to reach ui_Elements.
	/// </summary>
	public static GameplayUIManager Instance;
	private float min;
	private float sec;
	/// <summary>
	/// Seconds left in the race, reduced each frame in Update.
	/// </summary>
	public float gameplayTime = 120;
	#region Properties

	public GameplayUIState UiState
	{
		get { return uiState; }
		// ChangeState still needs the previous uiState to choose what to hide, and it stores the
		// new value only at its end.
		set { ChangeState(value); }
	}

	#endregion

	#region MonoBehaviour

	private void Awake()
	{
		Instance = this;
		// Control 1 shows the on-screen steering; 0 means tilt, which PlayerBike reads from the
		// accelerometer.
		ui_Elements.steerControl.SetActive(GameData.Control == 1);
		ui_Elements.controlButton.ChangeText(GameData.Control == 0);
	}

	private void Update()
	{
		// Uses scaled time, so Pause and GameOver (timeScale 0) freeze the countdown.
		gameplayTime -= Time.deltaTime;
		if(gameplayTime <=0)
		{
			RaceManager.Instance.EndRace(false, false, true);
			// Disabling the component stops Update, so EndRace is called once for the timeout. The
			// text below is still written on this last frame.
			enabled = false;
		}
		// Example: 75.4 s gives min = 1 and sec = floor(75.4 - 60) = 15, shown as "1 : 15". There
		// is no zero padding, so 65 s shows "1 : 5".
		min = (int) (gameplayTime / 60);
		sec = Mathf.FloorToInt(gameplayTime - (min*60));

		ui_Elements.timerText.text = string.Format("{0} : {1}",min, sec);
	}

	#endregion

	#region Methods

	/// <summary>
	/// Messages come from UI buttons. An unmatched string only plays the click sound.
	/// </summary>
	public void Click(string message)
	{
		Singleton<ButtonClickSound>.Instance.Play();
		switch (message)
		{
				case "Pause":
					{
						UiState = GameplayUIState.Pause;
						break;
					}
				case "Resume":
					{
						// Restores the volume that Pause set to 0.
						AudioListener.volume = 1;
						UiState = GameplayUIState.Gameplay;
						break;
					}
				case "Garage":
					{
						UiState = GameplayUIState.Garage;
						break;
					}
				case "Menu":
					{
						AudioListener.volume = 1;
						Singleton<AdMob_Manager>.Instance.DestroyBanner();
						Singleton<AdMob_Manager>.Instance.ShowInterstitial();
						Singleton<AdMob_Manager>.Instance.LoadBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER, false);
						// Pause and GameOver leave timeScale at 0, so it is reset before the
						// loading screen runs.
						Time.timeScale = 1;
						LoadingScript.LevelName = "Garage";
						Singleton<LoadingScript>.Instance.gameObject.SetActive(true);
						break;
					}
				case "Rate":
					{
						Application.OpenURL(Singleton<GameManager>.Instance.GameUrl+Singleton<GameManager>.Instance.BundleId);
						
						break;
					}
				case "Play Again":
					{
						// Every fourth counted restart shows an interstitial and resets the count.
						_restartCount++;
						AudioListener.volume = 1;
						Singleton<AdMob_Manager>.Instance.DestroyBanner();
						Singleton<AdMob_Manager>.Instance.LoadBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER, false);
						if (_restartCount >= 4)
						{
							Singleton<AdMob_Manager>.Instance.ShowInterstitial();
							_restartCount = 0;
						}
						Time.timeScale = 1;
						// Keeps the loading screen active after the City scene finishes loading.
						Singleton<LoadingScript>.Instance.DontHideAutomat = true;
						LoadingScript.LevelName = "City";
						Singleton<LoadingScript>.Instance.gameObject.SetActive(true);
		
						break;
					}
				case "Control":
					{
						// Flips between 0 and 1, syncs both UI pieces, and zeroes steering so no
						// steer value is left from the previous mode.
						GameData.Control = GameData.Control == 1 ? 0 : 1;
						ui_Elements.controlButton.ChangeText(GameData.Control == 0);
						ui_Elements.steerControl.SetActive(GameData.Control == 1);
						PlayerBike.Instance.bikeControl.BikeSteer(0);
						break;
					}
				case "Reset":
					{						
						PlayerBike.Instance.Reset();
						break;
					}
				case "Next":
					{
						// Level 20 is treated as the last, so Next does nothing there.
						if (Singleton<GameManager>.Instance.currentLevelIndex == 20) return;
						Singleton<GameManager>.Instance.currentLevelIndex++;
						// Lowering the restart count makes the Play Again path less likely to show
						// a second interstitial right after this one.
						if (_restartCount > 0) _restartCount--;
						Singleton<AdMob_Manager>.Instance.ShowInterstitial();
						goto case "Play Again";
					}
				case "Car_1":
					{
						GameData.PlayerCarIndex = 0;
						goto case "Play Again";
					}
				case "Car_2":
					{
						GameData.PlayerCarIndex = 1;
						goto case "Play Again";
					}
				case "Car_3":
					{
						GameData.PlayerCarIndex = 2;
						goto case "Play Again";
					}
				case "MoreGames": Application.OpenURL("https://play.google.com/store/apps/developer?id=veldevan+Games"); break;
				case "GameOverReplay":
					{
						// Every third game-over replay shows an interstitial.
						_gameOverCount++;
						if (_gameOverCount >= 3)
						{
							Singleton<AdMob_Manager>.Instance.ShowInterstitial();
							_gameOverCount = 0;
						}
						if (_restartCount > 0) _restartCount--;
						goto case "Play Again";
					}
				case "Levels":
					{
						// Static flag read once by MenuButtons.Start after the Garage scene loads,
						// so the menu opens on the levels screen.
						MenuButtons.showLevels = true;
						goto case "Menu";
					}
				case "Garage From Won":
					{
						// Advances the level, then does the same canvas swap as Garage.
						Singleton<GameManager>.Instance.currentLevelIndex++;
						goto case "Garage";
					}
		}
	}


	#region Input

	/// <summary>
	/// These forwarders expect PlayerBike.Instance to exist and its bikeControl to be set, which
	/// happens in PlayerBike.Start.
	/// </summary>
	public void CarHandBrake(bool brake)
	{
		PlayerBike.Instance.bikeControl.BikeBrake(brake);
	}

	public void CarShift(bool shift)
	{
		PlayerBike.Instance.bikeControl.BikeShift(shift);
	}

	public void CarAccelForward(float value)
	{
		PlayerBike.Instance.bikeControl.BikeAccelForward(value);
	}

	public void CarAccelBack(float value)
	{
		PlayerBike.Instance.bikeControl.BikeAccelBack(value);
	}

	public void CarSteer(float value)
	{
		PlayerBike.Instance.bikeControl.BikeSteer(value);
	}
	#endregion

	#endregion

	#region Other

	private void ChangeState(GameplayUIState target)
	{
		switch (target)
		{
			case GameplayUIState.CountDown:
			{
				ui_Elements.gameplayCanvas.Fade(false);
				ui_Elements.countDownCanvas.Fade(true);
				break;
			}
			case GameplayUIState.Gameplay:
			{
				// Coming from Pause hides the pause canvas; any other earlier state is assumed to
				// have shown the countdown.
				if (uiState == GameplayUIState.Pause)
				{
					ui_Elements.pauseCanvas.Fade(false);
				}
				else
				{
					ui_Elements.countDownCanvas.Fade(false);
				}
				ui_Elements.gameplayCanvas.Fade(true);
				Time.timeScale = 1;
				break;
			}
			case GameplayUIState.Pause:
			{
				// Pause mutes audio and freezes time; the Resume and Menu clicks restore the
				// volume.
				AudioListener.volume = 0;
				ui_Elements.pauseCanvas.Fade(true);
				ui_Elements.gameplayCanvas.Fade(false);
				Time.timeScale = 0;
				
				break;
			}
			case GameplayUIState.GameOver:
			{
				ui_Elements.gameplayCanvas.Fade(false);
				ui_Elements.gameOverCanvas.Fade(true);
				Time.timeScale = 0;
				break;
			}
			case GameplayUIState.Won:
			{
				// On level 20 the lastLevel canvas replaces the won canvas.
				if (Singleton<GameManager>.Instance.currentLevelIndex == 20)
				{
					ui_Elements.gameplayCanvas.Fade(false);
					ui_Elements.lastLevel.Fade(true);
				}
				else
				{
					ui_Elements.gameplayCanvas.Fade(false);
					ui_Elements.wonCanvas.Fade(true);
				}
				Time.timeScale = 1;
				break;
			}
			case GameplayUIState.Garage:
			{
				// Only GameOver, Pause and Won as the earlier state trigger a canvas swap. From
				// any other state nothing fades, but uiState still becomes Garage.
				switch (uiState)
				{
					case GameplayUIState.GameOver:
					{
						ui_Elements.gameOverCanvas.Fade(false);
						ui_Elements.garageCanvas.Fade(true);
						break;
					}
					case GameplayUIState.Pause:
					{
						ui_Elements.pauseCanvas.Fade(false);
						ui_Elements.garageCanvas.Fade(true);
						break;
					}
					case GameplayUIState.Won:
					{
						ui_Elements.wonCanvas.Fade(false);
						ui_Elements.garageCanvas.Fade(true);
						break;
					}
				}
				break;
			}
		}

		uiState = target;
	}

	#endregion
}
