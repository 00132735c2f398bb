// Stand-in for the Unity player's runtime: the frame loop, coroutines, time, levels, resources,
// the screen and the log. Host is not Unity API: it is the part the console host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs frames at a fixed frame time and holds the registered levels.
	/// </summary>
	public static class Host
	{
		public const float frameTime = 0.02f;
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		private static List<Component> pending;
		private static int frameCount;

		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.Max(1, Mathf.RoundToInt(seconds / frameTime)); i++)
			{
				Frame();
			}
		}

		private static void Frame()
		{
			frameCount++;
			Time.time = frameCount * frameTime;
			Time.deltaTime = frameTime;
			List<Behaviour> live = Live();
			foreach (Behaviour b in live)
			{
				if (!b.started && Alive(b))
				{
					b.started = true;
					IEnumerator routine = Call(b, "Start") as IEnumerator;
					if (routine != null)
					{
						((MonoBehaviour)b).StartCoroutine(routine);
					}
				}
			}
			foreach (Behaviour b in live)
			{
				if (Alive(b))
				{
					Call(b, "Update");
				}
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		private static List<Behaviour> Live()
		{
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject g in objects.ToArray())
			{
				live.AddRange(g.components.FindAll(c => c is Behaviour).ConvertAll(c => (Behaviour)c));
			}
			return live;
		}

		private static bool Alive(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Builds a level or prefab: Awake and OnEnable wait until the builder has wired every field.
		/// </summary>
		public static void Build(Action builder)
		{
			pending = new List<Component>();
			builder();
			List<Component> built = pending;
			pending = null;
			built.ForEach(Awake);
		}

		internal static void Awake(Component c)
		{
			if (pending != null)
			{
				pending.Add(c);
				return;
			}
			if (c.gameObject.isAsset || c.destroyed)
			{
				return;
			}
			Call(c, "Awake");
			if (c is Behaviour && c.gameObject.activeInHierarchy)
			{
				Call(c, "OnEnable");
			}
		}

		internal static object Call(Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			return m == null ? null : m.Invoke(c, null);
		}
	}

	/// <summary>
	/// A running coroutine: null waits a frame, WaitForSeconds waits that long, a Coroutine waits for it to end.
	/// </summary>
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		private float wakeAt;
		private Coroutine waitFor;

		internal void Step()
		{
			if (done || (waitFor != null && !waitFor.done) || Time.time < wakeAt - 0.0001f)
			{
				return;
			}
			waitFor = null;
			if (!routine.MoveNext())
			{
				done = true;
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			wakeAt = wait == null ? 0 : Time.time + wait.seconds;
			waitFor = routine.Current as Coroutine;
		}
	}

	/// <summary>
	/// Yielded by a coroutine to wait that many seconds.
	/// </summary>
	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Time since start and the length of the last frame.
	/// </summary>
	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	/// <summary>
	/// The screen size in pixels; the host sets it.
	/// </summary>
	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	/// <summary>
	/// Levels and the game's folders.
	/// </summary>
	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static string persistentDataPath = ".";
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		/// <summary>
		/// Destroys every root object not kept with DontDestroyOnLoad, then builds the level.
		/// </summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject g in Host.objects.ToArray())
			{
				if (g.transform.parent == null && !g.keep)
				{
					Object.Destroy(g);
				}
			}
			loadedLevelName = name;
			Host.Build(Host.levels[name]);
		}
	}

	/// <summary>
	/// Assets by path; the host adds the prefabs and placeholders that Load returns.
	/// </summary>
	public static class Resources
	{
		private static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add(string path, Object asset)
		{
			GameObject prefab = asset as GameObject;
			if (prefab != null)
			{
				prefab.Tree().ForEach(g => { g.isAsset = true; Host.objects.Remove(g); });
			}
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}
	}

	/// <summary>
	/// The engine log, on standard output.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("ERROR: " + message);
		}
	}
}
