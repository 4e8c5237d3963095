using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through its typed commands, keeping what the run printed, with
/// PlayerPrefs in a file of the test's own.
/// </summary>
public abstract class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected readonly string prefs = Path.GetTempFileName();

	protected Game()
	{
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	protected string printed { get { return output.ToString(); } }

	protected void Begin(RuntimePlatform platform = RuntimePlatform.Android)
	{
		Session.Begin(platform, prefs);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Session.Command(command);
	}

	protected static PlayerController player
	{
		get { return (PlayerController)GameObject.Find("character_arms_and_bow").GetComponent(typeof(PlayerController)); }
	}

	/// <summary>
	/// Loads a game scene with no wind and the target at its base distance, then waits until play
	/// begins.
	/// </summary>
	protected void Play(int level, Action<PlayerController> setup = null, RuntimePlatform platform = RuntimePlatform.Android)
	{
		Begin(platform);
		Run("load " + level);
		player.maxWindSpeed = 0;
		player.targetMaxVariability = 0;
		if (setup != null)
			setup(player);
		Run("wait 7.1");
		Assert.True(player.inPlay);
	}

	/// <summary>
	/// Presses at (700, 500) and drags back by length pixels, the bow turning up by degrees.
	/// </summary>
	protected static void Aim(float length, float degrees)
	{
		double a = degrees * Math.PI / 180;
		Run("down 700 500", string.Format("move {0:F2} {1:F2}", 700 - length * Math.Cos(a), 500 - length * Math.Sin(a)));
	}

	protected static void Shoot(float length, float degrees)
	{
		Aim(length, degrees);
		Run("up");
	}

	/// <summary>
	/// The draw that hits the target at 50 with no wind.
	/// </summary>
	protected static void ShootTarget()
	{
		Shoot(320, 30);
	}

	protected static Drawn Label(string text)
	{
		return GUI.drawn.Find(d => d.text == text);
	}

	protected static GameObject[] arrows { get { return GameObject.FindGameObjectsWithTag("Arrow"); } }

	protected static Vector3 Position(string name)
	{
		return GameObject.Find(name).transform.position;
	}
}
