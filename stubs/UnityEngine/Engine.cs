// A plain stand-in of the Unity engine, not the engine itself: the host's frame loop, messages,
// coroutines, scenes, Application, Screen and PlayerPrefs. Engine is the host's side of it: the
// example builds the scenes through buildLevel, steps frames and feeds Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float fixedDeltaTime = 0.02f;

		/// <summary>
		/// Simulated seconds; every frame is one fixed step long.
		/// </summary>
		internal static float time { get { return frameCount * fixedDeltaTime; } }
		static int frameCount;

		/// <summary>
		/// Builds the scene of a build index in code, as the host's part.
		/// </summary>
		public static Action<int> buildLevel;

		/// <summary>
		/// Set by Application.Quit: the host ends its run.
		/// </summary>
		public static bool quit;

		/// <summary>
		/// The objects in the scene, children included, in the order they entered it.
		/// </summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		static List<GameObject> toDestroy = new List<GameObject>();
		internal static int levelToLoad = -1;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
		}
		static List<Routine> routines = new List<Routine>();

		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static void Print(string line) { Console.WriteLine("[" + time.ToString("F2") + "] " + line); }

		/// <summary>
		/// Takes an object and its children out of the scene, to serve as a prefab: Find does not see
		/// it and it gets no messages.
		/// </summary>
		public static void Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				Prefab(child.gameObject);
		}

		/// <summary>
		/// Clears the scene and builds the one at the build index now.
		/// </summary>
		public static void LoadLevel(int index)
		{
			foreach (GameObject o in objects.ToArray())
				Remove(o);
			routines.Clear();
			levelToLoad = -1;
			Application.loadedLevel = index;
			buildLevel(index);
			foreach (GameObject o in objects.ToArray())
				Awake(o);
		}

		internal static void Awake(GameObject o)
		{
			foreach (MonoBehaviour b in o.GetComponentsInChildren(typeof(MonoBehaviour)))
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake", null);
				}
		}

		/// <summary>
		/// One frame: Start for new scripts, FixedUpdate and the physics step, Update, coroutines,
		/// OnGUI, then the destroyed objects are removed and a requested level is loaded.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			foreach (MonoBehaviour b in Behaviours(false))
			{
				b.started = true;
				Send(b, "Start", null);
			}
			SendToAll("FixedUpdate", null);
			Physics2D.Step(fixedDeltaTime);
			SendToAll("Update", null);
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && time >= r.resumeAt - 0.001f)
					Advance(r);
			GUI.drawn.Clear();
			SendToAll("OnGUI", null);
			foreach (GameObject o in toDestroy)
				Remove(o);
			toDestroy.Clear();
			if (levelToLoad >= 0)
				LoadLevel(levelToLoad);
		}

		static List<MonoBehaviour> Behaviours(bool started)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components)
					if (c is MonoBehaviour b && b.started == started)
						found.Add(b);
			return found;
		}

		/// <summary>
		/// Sends a message to every started script in the scene, as OnApplicationPause is sent when
		/// the host says the app is paused.
		/// </summary>
		public static void SendToAll(string message, object argument)
		{
			foreach (MonoBehaviour b in Behaviours(true))
				Send(b, message, argument);
		}

		internal static void SendTo(GameObject o, string message, object argument)
		{
			foreach (Component c in o.components.ToArray())
				if (c is MonoBehaviour b)
					Send(b, message, argument);
		}

		/// <summary>
		/// Calls the message by name on the script's class, public or private; the argument is passed
		/// only when the method takes one. An exception is printed, as the host logs it, and play
		/// goes on.
		/// </summary>
		static void Send(MonoBehaviour b, string message, object argument)
		{
			MethodInfo m;
			if (!messages.TryGetValue((b.GetType(), message), out m))
				messages[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Print("Exception: " + e.InnerException);
			}
		}

		/// <summary>
		/// Runs the coroutine up to its first yield now, then resumes it after each wait.
		/// </summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r)
		{
			bool more = false;
			try
			{
				more = r.steps.MoveNext();
			}
			catch (Exception e)
			{
				Print("Exception: " + e);
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			// Anything other than WaitForSeconds, null included, waits one frame.
			r.resumeAt = time + (wait != null ? wait.seconds : fixedDeltaTime);
		}

		internal static void Destroy(Object obj)
		{
			toDestroy.Add((GameObject)obj);
		}

		static void Remove(GameObject o)
		{
			o.destroyed = true;
			foreach (Component c in o.components)
				c.destroyed = true;
			foreach (Transform child in o.transform.children.ToArray())
				Remove(child.gameObject);
			if (o.transform.parent != null)
				o.transform.parent.children.Remove(o.transform);
			objects.Remove(o);
			routines.RemoveAll(r => r.owner.gameObject == o);
		}
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		WindowsPlayer,
		IPhonePlayer,
		Android
	}

	public static class Application
	{
		/// <summary>
		/// Set by the host.
		/// </summary>
		public static RuntimePlatform platform;

		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// Loads the level at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Engine.Print("LoadLevel " + index);
			Engine.levelToLoad = index;
		}

		/// <summary>
		/// Opens nothing: the address is printed.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }

		public static void Quit()
		{
			Engine.Print("Quit");
			Engine.quit = true;
		}
	}

	/// <summary>
	/// Set by the host.
	/// </summary>
	public static class Screen
	{
		public static int width, height;
	}

	/// <summary>
	/// Ints by key, kept in a text file, a key and its value a line, at the path the host sets.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path;
		static string loadedFrom;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			if (values == null || loadedFrom != path)
			{
				values = new Dictionary<string, int>();
				loadedFrom = path;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] pair = line.Split('\t');
						values[pair[0]] = int.Parse(pair[1]);
					}
			}
			return values;
		}

		public static bool HasKey(string key) { return Values().ContainsKey(key); }

		/// <summary>
		/// 0 for a key never saved.
		/// </summary>
		public static int GetInt(string key)
		{
			int value;
			return Values().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			File.WriteAllLines(path, Values().Select(p => p.Key + "\t" + p.Value));
		}
	}
}
