/*
 * Drives the title menu and the end window through screen presses. The tests check which level
 * loads, the button sprites, the store link and quitting.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void TheStartLoadsTheMenuAndPlaysTypedCommandsUntilQuit()
	{
		// The last show comes after the exit press, so an output ending on Quit shows that the run
		// stops there.
		Console.SetIn(new StringReader("# the menu\n\nshow\ndown 712 195\nup\nshow\n"));
		Program.Main(new string[0]);
		Assert.Contains("label \" Time\\nAttack\"", printed);
		Assert.Contains("object exit_button at (4.00, -2.00, 0.00) angle 0.0 sprite exit_button_normal", printed);
		Assert.EndsWith("Quit" + Environment.NewLine, printed);
	}

	/// <summary>
	/// Time attack at (312, 345) loads level 1 and classic at (712, 345) loads level 2, on both
	/// phone and desktop platforms.
	/// </summary>
	[Theory]
	[InlineData(RuntimePlatform.Android, 312, 345, 1)]
	[InlineData(RuntimePlatform.WindowsEditor, 312, 345, 1)]
	[InlineData(RuntimePlatform.Android, 712, 345, 2)]
	[InlineData(RuntimePlatform.WindowsPlayer, 712, 345, 2)]
	public void ModeButtonsLoadTheirLevel(RuntimePlatform platform, int x, int y, int level)
	{
		Begin(platform);
		Run("down " + x + " " + y);
		Assert.EndsWith("_pressed", GameObject.Find(level == 1 ? "time_attack_button" : "classic_button").GetComponent<SpriteRenderer>().sprite.name);
		// The press alone only swaps the sprite; the load shows after the release and a 0.1 s
		// wait.
		Run("up", "wait 0.1");
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(level == 1 ? GameMode.TimeAttack : GameMode.Contest, player.gameMode);
	}

	[Fact]
	public void AReleaseOffTheButtonsLoadsNothing()
	{
		Begin();
		Run("down 512 500", "up", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("time_attack_button"));
	}

	[Fact]
	public void RateOpensTheStorePage()
	{
		Begin();
		Run("down 312 195", "up", "wait 0.1");
		Assert.Contains("OpenURL market://details?id=com.examplestudio.bowgame", printed);
		// One press and release opens the page exactly once.
		Assert.Single(Regex.Matches(printed, "OpenURL"));
	}

	[Fact]
	public void ExitQuits()
	{
		Begin();
		Run("down 712 195", "up");
		Assert.True(Engine.quit);
	}

	[Theory]
	[InlineData(387, 145, 2)]
	[InlineData(637, 145, 0)]
	public void EndWindowReplaysOrGoesToTheMainMenu(int x, int y, int level)
	{
		// With a single arrow, a flat 100-pixel shot misses and ends the game, so the end window
		// is up after 9 s. (387, 145) then replays level 2 and (637, 145) returns to the menu.
		Play(2, p => p.maxNumberOfArrows = 1);
		Shoot(100, 0);
		Run("wait 9");
		Assert.NotNull(GameObject.Find("end_window(Clone)"));
		Run("down " + x + " " + y, "up", "wait 0.1");
		Assert.Contains("LoadLevel " + level, printed);
		Assert.Equal(level, Application.loadedLevel);
		Assert.Null(GameObject.Find("end_window(Clone)"));
	}
}
