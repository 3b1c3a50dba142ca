/*
 * Main-menu navigation: levels, then controls, then car choice, then loading the City scene. Click
 * dispatches button strings. The static flags showCars and showLevels are set before a scene load
 * and used once in Start to reopen a given screen.
 */
using UnityEngine;

public class MenuButtons : MonoBehaviour
{
	[SerializeField] private MenuScreens _menuScreens;

	public static MenuButtons Instance;
	/// <summary>
	/// Static, so they survive the scene load; Start clears each one after use.
	/// </summary>
	public static bool showCars;
	public static bool showLevels;

	#region MonoBehaviour

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		if (showCars)
		{
			_menuScreens._levels.Fade(false);
			ShowCars();
			showCars = false;
		}
		if(showLevels)
		{
			// The banner is shown with the levels screen, as on PlayGame.
			Singleton<AdMob_Manager>.Instance.ShowBanner(false);
			_menuScreens._mainMenu.Fade(false);
			_menuScreens._levels.Fade(true);
			showLevels = false;
		}

	}

	#endregion

	#region Methods

	public void Click(string message)
	{
		Singleton<ButtonClickSound>.Instance.Play();
		switch (message)
		{
			case "PlayGame":
			{
				Singleton<AdMob_Manager>.Instance.ShowBanner(false);
				_menuScreens._mainMenu.Fade(false);
				_menuScreens._levels.Fade(true);
				break;
			}
			case "Car_1":
			{
				GameData.PlayerCarIndex = 0;
				LoadGameScene();
				break;
			}
			case "Car_2":
			{
				GameData.PlayerCarIndex = 1;
				LoadGameScene();
				break;
			}
			case "Car_3":
			{
				GameData.PlayerCarIndex = 2;
				LoadGameScene();
				break;
			}
			case "Touch":
			{
				// Touch stores 1 (on-screen steering) and Tilt stores 0, the values
				// GameplayUIManager and PlayerBike check.
				GameData.Control = 1;
				ShowCars();
				break;
			}
			case "Tilt":
			{
				GameData.Control = 0;
				ShowCars();
				break;
			}
			case "MoreGames": Application.OpenURL("https://play.google.com/store/apps/developer?id=veldevan+Games"); break;
			case "BackFromCars":
			{
				_menuScreens._cars.Fade(false);
				_menuScreens._controls.Fade(true);
				break;
			}
			case "BackFromControls":
			{
				_menuScreens._controls.Fade(false);
				_menuScreens._levels.Fade(true);
				break;
			}
		}
	}

	public void LevelButtonsClick(int levelIndex)
	{
		// The chosen level index stays in GameManager for the race scene to read.
		Singleton<GameManager>.Instance.currentLevelIndex = levelIndex;
		ShowControls();
	}

	private void ShowControls()
	{
		_menuScreens._levels.Fade(false);
		_menuScreens._controls.Fade(true);
	}

	private void ShowCars()
	{
		_menuScreens._controls.Fade(false);
		_menuScreens._cars.Fade(true);
	}

	private void LoadGameScene()
	{
		_menuScreens._cars.Fade(false);
		Singleton<AdMob_Manager>.Instance.ShowInterstitial();
		Singleton<AdMob_Manager>.Instance.DestroyBanner();
		Singleton<AdMob_Manager>.Instance.LoadBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER, false);
		// DontHideAutomat and LevelName must be set before activation, because activation lets the
		// loading screen start its timer and later read LevelName.
		Singleton<LoadingScript>.Instance.DontHideAutomat = true;
		LoadingScript.LevelName = "City";
		Singleton<LoadingScript>.Instance.gameObject.SetActive(true);
	}

	#endregion
}
