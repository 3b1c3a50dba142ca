// Stand-in for the Unity engine: time, screen, input, application, saved preferences, log, sound,
// rendering and the script attributes, as far as the game calls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width => 1920;
		public static int height => 1080;
	}

	public enum KeyCode
	{
		RightCommand = 310
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>
		/// The phone's tilt; the host sets it.
		/// </summary>
		public static Vector3 acceleration { get; set; }

		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

		/// <summary>
		/// The host presses a key: GetKeyDown answers true until the frame ends.
		/// </summary>
		public static void PressKey(KeyCode key) => keys.Add(key);
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		private const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg==";

		/// <summary>
		/// The game's data folder; the host may point it elsewhere.
		/// </summary>
		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		public static string bundleIdentifier = "com.Company.ProductName";

		/// <summary>
		/// The load happens at the end of the frame; the operation is done from then on.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var operation = new AsyncOperation();
			if (Engine.Scenes.ContainsKey(name)) Engine.Request(name, operation);
			else Debug.Log("Error: scene '" + name + "' couldn't be loaded, as it is not in the build settings");
			return operation;
		}

		public static void CaptureScreenshot(string filename)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(filename));
			File.WriteAllBytes(filename, Convert.FromBase64String(BlankPng));
			Debug.Log("Screenshot saved: " + filename);
		}

		public static void OpenURL(string url) => Debug.Log("Opening " + url);
	}

	/// <summary>
	/// Kept in a file under Application.dataPath, so values survive a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		private static string FilePath => Path.Combine(Application.dataPath, "PlayerPrefs.txt");

		public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;

		public static void SetInt(string key, int value)
		{
			var values = Read();
			values[key] = value.ToString();
			Directory.CreateDirectory(Application.dataPath);
			File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "\t" + pair.Value));
		}

		private static Dictionary<string, string> Read()
		{
			if (!File.Exists(FilePath)) return new Dictionary<string, string>();
			return File.ReadAllLines(FilePath).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1]);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		/// <summary>
		/// Lines show only in the editor's scene view, which is not here.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Debug.Log("Sound: " + clip.name);
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Texture : Object
	{
	}

	public enum TextAnchor
	{
		UpperCenter = 1,
		MiddleLeft = 3
	}

	public class Renderer : Component
	{
		public bool isVisible { get; internal set; }
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}
