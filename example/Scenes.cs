/*
 * Fills Engine.Scenes with three builders that create each scene's objects, add components and set
 * their private serialized fields through Engine.Set. Loading makes the shared managers, Garage
 * wires the menu canvases, and City wires the HUD, the walled street, the thief, the player bikes,
 * the race manager and the civilian cars. LoadScene wakes the active objects only after a builder
 * returns.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes as the editor holds them: their objects, components and inspector values. The city is
/// a flat street along z between two walls, closed by an end wall.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The thief's sensor mask is 1 &lt;&lt; 8 = 256, so its rays hit only the three walls. The
	/// thief itself is on layer 9, and the civilians keep the default layer.
	/// </summary>
	private const int ObstacleLayer = 8;
	private static readonly Vector3 BikeSize = new Vector3(0.8f, 2f, 2f);

	public static void Register()
	{
		Engine.Scenes["Loading"] = Loading;
		Engine.Scenes["Garage"] = Garage;
		Engine.Scenes["City"] = City;
	}

	/// <summary>
	/// The objects that persist.
	/// </summary>
	private static void Loading()
	{
		new GameObject("GameManager").AddComponent<GameManager>();
		var ads = new GameObject("AdMob_Manager").AddComponent<AdMob_Manager>();
		ads.bannerID = "banner-unit";
		ads.interstitialID = "interstitial-unit";
		var sound = new GameObject("ButtonClickSound");
		sound.AddComponent<AudioSource>();
		Engine.Set(sound.AddComponent<ButtonClickSound>(), "_click", new AudioClip { name = "Click" });
		new GameObject("LoadingScreen").AddComponent<LoadingScript>();
	}

	private static void Garage()
	{
		var screens = new MenuScreens { _mainMenu = Canvas("MainMenu", true), _levels = Canvas("Levels"), _controls = Canvas("Controls"), _cars = Canvas("Cars") };
		Engine.Set(new GameObject("MenuButtons").AddComponent<MenuButtons>(), "_menuScreens", screens);
	}

	private static void City()
	{
		var controlButton = new GameObject("ControlButton");
		controlButton.AddComponent<Text>();
		new GameObject("GameplayUIManager").AddComponent<GameplayUIManager>().ui_Elements = new UI_Elements
		{
			gameplayCanvas = Canvas("Gameplay"),
			countDownCanvas = Canvas("CountDown", true),
			pauseCanvas = Canvas("Pause"),
			gameOverCanvas = Canvas("GameOver"),
			wonCanvas = Canvas("Won"),
			lastLevel = Canvas("LastLevel"),
			garageCanvas = Canvas("GarageCanvas"),
			steerControl = new GameObject("SteerControl"),
			controlButton = controlButton.AddComponent<ControlButton>(),
			timerText = new GameObject("Timer").AddComponent<Text>(),
			distanceFill = new GameObject("DistanceFill").AddComponent<Image>(),
			thiefLifeFill = new GameObject("ThiefLife").AddComponent<Image>()
		};

		// Each side wall is centred at z 490 and is 1020 long, spanning z -20 to 1000. At x ±6 and
		// 1 wide, their inner faces are at ±5.5, an 11 m street. The 13-wide end wall covers x
		// ±6.5.
		Box("LeftWall", new Vector3(-6f, 0f, 490f), new Vector3(1f, 2f, 1020f)).layer = ObstacleLayer;
		Box("RightWall", new Vector3(6f, 0f, 490f), new Vector3(1f, 2f, 1020f)).layer = ObstacleLayer;
		Box("EndWall", new Vector3(0f, 0f, 1000f), new Vector3(13f, 2f, 1f)).layer = ObstacleLayer;

		var thief = Box("Thief", new Vector3(0f, 0f, 20f), BikeSize);
		thief.tag = "Ai";
		thief.layer = 9;
		thief.AddComponent<Rigidbody>();
		thief.AddComponent<AiBikeControl>();
		var ai = thief.AddComponent<AiBike>();
		Engine.Set(ai, "_rayTransform", thief.transform);
		Engine.Set(ai, "_cornerRayOrigin", 0.5f);
		Engine.Set(ai, "_sensorLength", 10f);
		Engine.Set(ai, "_angle", 30f);
		Engine.Set(ai, "_avoidSenstivity", 0.5f);
		Engine.Set(ai, "_layer", (LayerMask)(1 << ObstacleLayer));
		Engine.Set(ai, "_crashAScript", thief.AddComponent<BikeAiAnimation>());

		var bikes = new GameObject[3];
		for (var i = 0; i < bikes.Length; i++)
		{
			// All bikes start inactive at the origin, 20 m behind the thief. RaceManager.Start
			// activates only the one at GameData.PlayerCarIndex.
			bikes[i] = Box("PlayerBike_" + (i + 1), Vector3.zero, BikeSize);
			bikes[i].SetActive(false);
			bikes[i].AddComponent<Rigidbody>();
			// Power is 9, 10.5 and 12. With the default drag of 0.5, top speed is power / drag:
			// 18, 21 and 24 m/s, about 65, 76 and 86 km/h.
			bikes[i].AddComponent<BikeControl>().bikeSetting.bikePower = 9f + 1.5f * i;
			bikes[i].AddComponent<PlayerBike>().maxDistance = 150f;
			// The engine counts a renderer as seen while an active, enabled camera is within its
			// far clip plane, so civilians become visible within 80 m of the chosen bike.
			bikes[i].AddComponent<Camera>().farClipPlane = 80f;
		}
		var race = new GameObject("RaceManager").AddComponent<RaceManager>();
		Engine.Set(race, "_playerBikes", bikes);
		// RaceManager passes 8 + 0.25 × level to AiBike.SetSpeed: 8.25 on level 1 and 13 on level
		// 20.
		Engine.Set(race, "_thiefBasePower", 8f);
		Engine.Set(race, "_thiefPowerPerLevel", 0.25f);

		Civilian("Civilian_1", new Vector3(-4f, 0f, 30f), new Vector3(-4f, 0f, 70f));
		Civilian("Civilian_2", new Vector3(4f, 0f, 150f), new Vector3(4f, 0f, 230f));
		new GameObject("Screenshot").AddComponent<CaptureScreenshot>();
	}

	/// <summary>
	/// The active state is set before the component is added, so a hidden canvas is skipped when
	/// LoadScene wakes the active objects.
	/// </summary>
	private static CanvasFader Canvas(string name, bool shown = false)
	{
		var canvas = new GameObject(name);
		canvas.SetActive(shown);
		return canvas.AddComponent<CanvasFader>();
	}

	private static GameObject Box(string name, Vector3 position, Vector3 size)
	{
		var box = new GameObject(name);
		box.transform.position = position;
		box.AddComponent<BoxCollider>().size = size;
		return box;
	}

	/// <summary>
	/// A car that runs only while a camera sees it, so it starts disabled.
	/// </summary>
	private static void Civilian(string name, Vector3 spawn, Vector3 target)
	{
		var car = Box(name, spawn, new Vector3(2f, 2f, 4f));
		car.tag = "Civilian";
		car.AddComponent<Renderer>();
		var civilian = car.AddComponent<CivilianCar>();
		civilian.enabled = false;
		var to = new GameObject(name + "_Target").transform;
		to.position = target;
		Engine.Set(civilian, "to", to);
		Engine.Set(civilian, "speed", 8f);
		Engine.Set(car.AddComponent<HideIfNotVisible>(), "_civilian", civilian);
	}
}
