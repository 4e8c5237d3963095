using System;
using UnityEngine;

/// <summary>
/// The host's run: the screen, the scenes and the frame loop, with input from typed commands.
/// </summary>
public static class Session
{
	static bool fingerDown;
	static Vector2 finger;

	static bool touchScreen { get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; } }

	/// <summary>
	/// Sets up the host and loads scene 0.
	/// </summary>
	public static void Begin(RuntimePlatform platform, string playerPrefsPath)
	{
		Application.platform = platform;
		Screen.width = 1024;
		Screen.height = 590;
		PlayerPrefs.path = playerPrefsPath;
		Engine.buildLevel = Scenes.Build;
		Engine.quit = false;
		fingerDown = false;
		Held();
		Engine.LoadLevel(0);
	}

	/// <summary>
	/// Plays one command: wait S, down X Y, move X Y, up, load N, apppause or show.
	/// </summary>
	public static void Command(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		switch (words[0])
		{
			case "wait":
				for (int i = (int)Math.Round(float.Parse(words[1]) / Engine.fixedDeltaTime); i > 0 && !Engine.quit; i--)
					Frame();
				break;
			case "down":
				fingerDown = true;
				Press(new Vector2(float.Parse(words[1]), float.Parse(words[2])), TouchPhase.Began);
				break;
			case "move":
				Press(new Vector2(float.Parse(words[1]), float.Parse(words[2])), TouchPhase.Moved);
				break;
			case "up":
				fingerDown = false;
				Press(finger, TouchPhase.Ended);
				break;
			case "load":
				Application.LoadLevel(int.Parse(words[1]));
				Frame();
				break;
			case "apppause":
				Engine.SendToAll("OnApplicationPause", true);
				Frame();
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>
	/// The finger on a touch screen, and the left mouse button at the same spot, for one frame; each
	/// script reads the one its platform names.
	/// </summary>
	static void Press(Vector2 position, TouchPhase phase)
	{
		finger = position;
		if (touchScreen)
			Input.touches = new[] { new Touch { position = position, phase = phase } };
		Input.mousePosition = position;
		Input.mouseDown = phase == TouchPhase.Began;
		Input.mouseUp = phase == TouchPhase.Ended;
		Input.mouseHeld = fingerDown;
		Frame();
	}

	static void Frame()
	{
		Engine.Frame();
		Held();
	}

	/// <summary>
	/// A finger held and not moved is reported Stationary, and the button held, until the next command.
	/// </summary>
	static void Held()
	{
		Input.touches = fingerDown && touchScreen ? new[] { new Touch { position = finger, phase = TouchPhase.Stationary } } : new Touch[0];
		Input.mouseDown = Input.mouseUp = false;
		Input.mouseHeld = fingerDown;
	}

	static void Show()
	{
		Engine.Print("show");
		foreach (Drawn d in GUI.drawn)
			Console.WriteLine("  " + d);
		foreach (GameObject o in Engine.objects)
		{
			Vector3 right = o.transform.right;
			SpriteRenderer r = o.GetComponent<SpriteRenderer>();
			Console.WriteLine("  object {0} at {1} angle {2:F1} sprite {3}", o.name, o.transform.position, Math.Atan2(right.y, right.x) * 180 / Math.PI, r != null && r.sprite ? r.sprite.name : "-");
		}
	}
}

public static class Program
{
	/// <summary>
	/// dotnet run --project example -- [Android|IPhonePlayer|WindowsEditor|WindowsPlayer], with the
	/// commands on standard input; PlayerPrefs are kept in the working directory.
	/// </summary>
	public static void Main(string[] args)
	{
		Session.Begin(args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.Android, "PlayerPrefs.txt");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Session.Command(line);
	}
}
