// Stand-in for the Unity engine: the player's frame loop, scene loading and coroutines. The host
// registers a builder per scene, loads the first scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public AsyncOperation wait;
		}

		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>
		/// The scene builders by name: each makes the scene's objects as the editor holds them.
		/// </summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static bool building;
		private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		private static string _pendingScene;
		private static AsyncOperation _pendingOperation;

		public static string SceneName { get; private set; }
		public static IEnumerable<GameObject> Objects => objects;

		/// <summary>
		/// Keeps only DontDestroyOnLoad objects, builds the scene, then wakes its active objects.
		/// </summary>
		public static void LoadScene(string name)
		{
			objects.Where(gameObject => !gameObject.keep).ToList().ForEach(Object.Destroy);
			building = true;
			Scenes[name]();
			building = false;
			SceneName = name;
			foreach (var behaviour in Active<Behaviour>().Where(behaviour => !behaviour.awoken))
			{
				Enable(behaviour);
			}
		}

		/// <summary>
		/// One frame of 0.02 s of scaled time, in Unity's order.
		/// </summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = Time.fixedDeltaTime;
			if (Time.timeScale > 0f)
			{
				Call("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Call("Update");
			foreach (var routine in routines.Where(routine => routine.wait == null).ToList())
			{
				if (routines.Contains(routine)) Step(routine);
			}
			Call("LateUpdate");
			UpdateVisibility();
			Input.keys.Clear();
			if (_pendingScene == null) return;
			var operation = _pendingOperation;
			LoadScene(_pendingScene);
			_pendingScene = null;
			operation.isDone = true;
			routines.Where(routine => routine.wait == operation).ToList().ForEach(Step);
		}

		public static void Run(float seconds)
		{
			for (var frame = Mathf.RoundToInt(seconds / Time.fixedDeltaTime); frame > 0; frame--) Frame();
		}

		/// <summary>
		/// Sets a field, private [SerializeField] ones too, as the inspector does.
		/// </summary>
		public static void Set(object target, string field, object value)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var info = type.GetField(field, Members);
				if (info == null) continue;
				info.SetValue(target, value);
				return;
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		/// <summary>
		/// Ends the running program: every object goes, time and sound are restored.
		/// </summary>
		public static void Reset()
		{
			objects.ToList().ForEach(Object.Destroy);
			routines.Clear();
			_pendingScene = null;
			SceneName = null;
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			Input.acceleration = Vector3.zero;
		}

		internal static void Request(string scene, AsyncOperation operation)
		{
			_pendingScene = scene;
			_pendingOperation = operation;
		}

		internal static List<T> Active<T>()
		{
			return objects.Where(gameObject => gameObject.activeSelf).SelectMany(gameObject => gameObject.components.OfType<T>()).ToList();
		}

		internal static void Enable(Component component)
		{
			if (!(component is Behaviour behaviour)) return;
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled) Send(behaviour, "OnEnable");
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		/// <summary>
		/// Sends a message to every script on the object, enabled or not, as Unity does.
		/// </summary>
		internal static void SendToObject(GameObject target, string method, object argument = null)
		{
			target.components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => Send(behaviour, method, argument));
		}

		private static void Step(Routine routine)
		{
			if (routine.body.MoveNext()) routine.wait = routine.body.Current as AsyncOperation;
			else routines.Remove(routine);
		}

		/// <summary>
		/// Calls a magic method on each active, enabled script, with Start before its first call.
		/// </summary>
		private static void Call(string method)
		{
			foreach (var behaviour in Active<MonoBehaviour>())
			{
				if (!behaviour.isActiveAndEnabled) continue;
				if (!behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
				if (behaviour.isActiveAndEnabled) Send(behaviour, method);
			}
		}

		private static void Send(Behaviour target, string method, object argument = null)
		{
			var key = (target.GetType(), method);
			if (!_methods.TryGetValue(key, out var info))
			{
				for (var type = key.Item1; info == null && type != null; type = type.BaseType) info = type.GetMethod(method, Members);
				_methods[key] = info;
			}
			info?.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { argument });
		}

		/// <summary>
		/// A renderer is seen while an active camera is within its far clip plane.
		/// </summary>
		private static void UpdateVisibility()
		{
			var cameras = Active<Camera>().Where(camera => camera.enabled).ToList();
			foreach (var renderer in Active<Renderer>())
			{
				var seen = cameras.Any(camera => Vector3.Distance(camera.transform.position, renderer.transform.position) <= camera.farClipPlane);
				if (seen == renderer.isVisible) continue;
				renderer.isVisible = seen;
				SendToObject(renderer.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}
}
