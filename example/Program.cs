/*
 * Registers the scene builders, loads the first scene, then reads standard input until it ends.
 * Each line becomes engine frames, a call on the menu or race UI, a change to Input or a printout
 * of the state. A command that throws only prints its message, and the next line is read.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the host's part of Unity's player. It builds the scenes, loads "Loading", and
/// reads one command a line from standard input, delivering the player's touches, tilt and keys.
/// </summary>
public static class Program
{
	private const string Usage = "Commands: wait SECONDS | click MESSAGE | level N | accel V | back V | steer V | brake on|off | shift on|off | tilt X | key RightCommand | show";

	public static void Main()
	{
		// The builders must be in Engine.Scenes before LoadScene, which looks the scene name up
		// there.
		Scenes.Register();
		Engine.LoadScene("Loading");
		Console.WriteLine(Usage);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception exception)
			{
				// Scripts are reached through reflection, which wraps what they throw in an outer
				// exception, so the inner exception's message is the useful one when there is one.
				Console.WriteLine("Error: " + (exception.InnerException ?? exception).Message);
			}
		}
	}

	public static void Run(string line)
	{
		// Splits at the first space only, so "click Play Game" gives the command click and the
		// argument Play Game. An empty line gives one empty word, which falls to the usage text.
		var words = line.Trim().Split(new[] { ' ' }, 2);
		var argument = words.Length > 1 ? words[1].Trim() : "";
		var hud = GameplayUIManager.Instance;
		switch (words[0])
		{
			// Engine.Run rounds the seconds to whole frames of 0.02 s, so "wait 1" runs 50 frames.
			case "wait": Engine.Run(Number(argument)); break;
			case "click":
				if (Engine.SceneName == "City") hud.Click(argument);
				else MenuButtons.Instance.Click(argument);
				break;
			case "level": MenuButtons.Instance.LevelButtonsClick(int.Parse(argument)); break;
			case "accel": hud.CarAccelForward(Number(argument)); break;
			case "back": hud.CarAccelBack(Number(argument)); break;
			case "steer": hud.CarSteer(Number(argument)); break;
			case "brake": hud.CarHandBrake(argument == "on"); break;
			case "shift": hud.CarShift(argument == "on"); break;
			case "tilt": Input.acceleration = new Vector3(Number(argument), 0f, 0f); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), argument)); break;
			case "show": Show(); break;
			default: Console.WriteLine(Usage); break;
		}
	}

	/// <summary>
	/// Invariant culture, so a point is the decimal mark whatever the machine's locale.
	/// </summary>
	private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	private static void Show()
	{
		Console.WriteLine("Scene: " + Engine.SceneName);
		var shown = Engine.Objects.Where(o => o.activeSelf && (o.GetComponent<CanvasFader>() != null || o.GetComponent<LoadingScript>() != null));
		Console.WriteLine("Showing: " + string.Join(", ", shown.Select(o => o.name)));
		if (Engine.SceneName != "City") return;
		var ui = GameplayUIManager.Instance.ui_Elements;
		Console.WriteLine($"Timer: {ui.timerText.text}, distance: {ui.distanceFill.fillAmount:F2}, thief's life: {ui.thiefLifeFill.fillAmount:F2}");
		Console.WriteLine($"Player: {PlayerBike.Instance.transform.position} at {PlayerBike.Instance.bikeControl.speed:F0} km/h");
		Console.WriteLine($"Thief: {AiBike.Instance.transform.position} at {AiBike.Instance.carControl.speed:F0} km/h");
	}
}
