// Stand-in for the Unity engine (the host, which can't be had here): the frame loop that the start
// and the tests drive, the engine's static services and its printing of what a player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public Object owner;
			public IEnumerator steps;
			public float due;
			public int frame;
		}

		/// <summary>Every line printed since the last Reset.</summary>
		public static readonly List<string> log = new List<string>();
		/// <summary>The objects of the loaded scenes, in the order they were made.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static bool quit;

		internal static bool building;
		internal static string sceneToLoad;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static readonly List<Routine> routines = new List<Routine>();
		static int frameCount;

		public static void Print(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>
		/// A fresh run: no objects, saves, time or printed lines.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray())
				Drop(o);
			routines.Clear();
			prefs.Clear();
			keysDown.Clear();
			log.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			quit = false;
			sceneToLoad = null;
		}

		internal static void Drop(Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
			{
				objects.Remove(g);
				foreach (Component c in g.components)
					c.destroyed = true;
			}
		}

		/// <summary>
		/// Takes a prefab or resource out of the scene: it is copied, never run.
		/// </summary>
		public static GameObject Asset(GameObject go)
		{
			objects.Remove(go);
			return go;
		}

		/// <summary>
		/// Drops all but the objects kept through loads, builds the named scene with its registered
		/// builder, then wakes the new components in the order they were made.
		/// </summary>
		public static void Load(string scene)
		{
			foreach (GameObject o in objects.ToArray())
				if (!o.keep)
					Drop(o);
			int kept = objects.Count;
			building = true;
			scenes[scene]();
			building = false;
			foreach (GameObject o in objects.Skip(kept).ToArray())
				foreach (Component c in o.components.ToArray())
					Send(c, "Awake");
			Print("Scene " + scene + " loaded");
		}

		/// <summary>
		/// Runs frames of 0.05 s for the given seconds.
		/// </summary>
		public static void Advance(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 20); i++)
				Frame(0.05f);
		}

		/// <summary>
		/// One frame: the clock moves by the step times timeScale, Start runs before a component's
		/// first Update, then waiting coroutines and invokes resume; a scene load ends the frame.
		/// </summary>
		public static void Frame(float step)
		{
			frameCount++;
			Time.time += step * Time.timeScale;
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				if (!m.started)
				{
					m.started = true;
					Send(m, "Start");
				}
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				Send(m, "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (!ReferenceEquals(r.owner, null) && !r.owner)
					routines.Remove(r);
				else if (r.frame < frameCount && Time.time >= r.due)
					Step(r);
			}
			if (sceneToLoad != null)
			{
				string scene = sceneToLoad;
				sceneToLoad = null;
				Load(scene);
			}
		}

		internal static T[] Live<T>()
		{
			return objects.Where(o => o.active).SelectMany(o => o.components).OfType<T>()
				.Where(c => !(c is Behaviour b) || b.enabled).ToArray();
		}

		/// <summary>
		/// Runs a coroutine up to its first yield; it lives while its owner does (none: for good).
		/// </summary>
		public static void Run(Object owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more = false;
			try
			{
				more = r.steps.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError("Exception: " + e);
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.due = wait == null ? 0 : Time.time + wait.seconds;
			r.frame = frameCount;
		}

		/// <summary>
		/// Calls the named method, public or not, on the target, as Unity's messages do; an
		/// IEnumerator that it returns runs as a coroutine. False when the target has no such method.
		/// </summary>
		internal static bool Send(Component target, string method, object value = null)
		{
			MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
			if (m == null)
				return false;
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator steps)
					Run(target, steps);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError("Exception: " + e.InnerException);
			}
			return true;
		}
	}

	public static class Time
	{
		/// <summary>The game clock: each frame adds its step times timeScale.</summary>
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A real HTTP GET, made when it is created; HttpClient honours the http_proxy setting.
	/// </summary>
	public class WWW
	{
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			try
			{
				using (HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					text = http.GetStringAsync(url).Result;
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
				text = string.Empty;
			}
			Debug.Log("GET " + url + ": " + (error ?? "ok"));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print(string.Empty + message);
		}

		public static void LogError(object message)
		{
			Engine.Print("Error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		public static int GetInt(string key)
		{
			return Engine.prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
		}

		public static void SetInt(string key, int value)
		{
			Engine.prefs[key] = value;
		}

		public static string GetString(string key)
		{
			return Engine.prefs.TryGetValue(key, out object v) && v is string s ? s : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Engine.prefs[key] = value;
		}
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysDown.Contains(key);
		}
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Engine.Print("Open URL " + url);
		}

		public static void Quit()
		{
			Engine.Print("Quit");
			Engine.quit = true;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Engine.assets[path];
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The load happens at the end of the frame, as in Unity.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Engine.sceneToLoad = sceneName;
		}
	}
}
