using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program afresh for each test, as a new process would, with a new data folder, and
/// drives it with the example's commands.
/// </summary>
public abstract class GameTest
{
	private readonly StringWriter _output = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		Application.dataPath = Path.Combine(Path.GetTempPath(), "bike-chase-tests", Guid.NewGuid().ToString());
		GameData.PlayerCarIndex = 0;
		GameData.Control = 0;
		LoadingScript.LevelName = "Garage";
		MenuButtons.showLevels = false;
		foreach (var (type, field) in new[] { (typeof(GameplayUIManager), "_restartCount"), (typeof(GameplayUIManager), "_gameOverCount"), (typeof(RaceManager), "_lastLevelIndex") })
		{
			type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		}
		Console.SetOut(_output);
		Scenes.Register();
		Engine.LoadScene("Loading");
	}

	protected static GameplayUIManager Hud => GameplayUIManager.Instance;

	protected static void Run(params string[] commands) => Array.ForEach(commands, Program.Run);

	/// <summary>
	/// From the menu into a race on the level and bike given, just past the countdown.
	/// </summary>
	protected static void Race(int level = 1, string bike = "Car_1")
	{
		Run("wait 3.1", "click PlayGame", "level " + level, "click Touch", "click " + bike, "wait 6.2");
	}

	protected static GameObject Find(string name) => Engine.Objects.First(gameObject => gameObject.name == name);
	protected static bool Shown(string name) => Find(name).activeSelf;
	protected int Count(string text) => Lines().Count(line => line.Contains(text));
	protected string[] Lines() => _output.ToString().Split(Environment.NewLine);
}
