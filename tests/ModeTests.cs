/*
 * Checks the game modes once play has begun: pausing, time attack's clock and best score,
 * classic's rounds of hits and arrows, and free play with no limits.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ModeTests : Game
{
	/// <summary>
	/// Press on the pause button; each test sends the release on its own.
	/// </summary>
	const string pauseButton = "down 956 59";

	[Fact]
	public void PauseFreezesArrowsAndTheClockAndResumeSendsThemOn()
	{
		Play(1);
		ShootTarget();
		Run("wait 0.5", pauseButton, "up");
		Vector3 frozen = arrows[0].transform.position;
		// The second drawn element is the clock.
		string clock = GUI.drawn[1].text;
		Run("wait 2");
		Assert.Equal(frozen, arrows[0].transform.position);
		Assert.Equal(clock, GUI.drawn[1].text);
		Assert.NotNull(Label("Paused!"));
		Assert.NotNull(Label("Score:   0"));
		Run(pauseButton, "up", "wait 3");
		Assert.Null(Label("Paused!"));
		// Once resumed, the frozen arrow still reaches the target and scores its 10.
		Assert.Equal(10, player.points);
	}

	[Fact]
	public void TheAppSentToTheBackgroundPausesAndThePauseButtonResumes()
	{
		Play(1);
		Run("apppause");
		Assert.False(player.inPlay);
		Assert.NotNull(Label("Paused!"));
		Run(pauseButton, "up", "wait 0.1");
		Assert.True(player.inPlay);
		Assert.Null(Label("Paused!"));
		Run(pauseButton, "up", "wait 0.1");
		Assert.NotNull(Label("Paused!"));
	}

	[Fact]
	public void AResumedLastArrowIsFollowedAndLandsBeforeTheRoundIsJudged()
	{
		Play(2, p => p.maxNumberOfArrows = 1);
		ShootTarget();
		// Pauses 0.3 s into the only arrow's flight and stays paused for 4 s, then resumes. The
		// release comes 0.1 s later and fires nothing, so only one firing sound is logged.
		Run("wait 0.3", pauseButton, "up", "wait 4", pauseButton, "wait 0.1", "up", "wait 0.5");
		// An x above 12 means the camera has left x 8 to follow the arrow.
		Assert.True(Position("Main Camera").x > 12);
		Run("wait 3");
		Assert.NotNull(Label("Success!"));
		Assert.Single(Regex.Matches(printed, "PlayOneShot firing"));
	}

	[Fact]
	public void TimeAttackEndsAndKeepsABeatenBest()
	{
		Play(1, p => p.sessionTime = 4);
		ShootTarget();
		Run("wait 4");
		Assert.Equal("Time: 0.0", GUI.drawn[1].text);
		Assert.NotNull(Label("Time's Up!"));
		Run("wait 3.5");
		// A red channel of 1 marks a beaten best; a tie leaves it at 0.546.
		Assert.Equal(1, Label("Best:  10").color.r);
		Assert.NotNull(Label("Score:  10"));
		// Prefs are stored as key, tab, value lines, and a fresh Begin reads them back.
		Assert.Contains("TimeAttackHighscore\t10", File.ReadAllText(prefs));
		Begin();
		Assert.Equal(10, PlayerPrefs.GetInt("TimeAttackHighscore"));
	}

	[Fact]
	public void ATieWithTheBestDoesNotBeatIt()
	{
		// Seeds a best of 10 that the single hit can only tie.
		File.WriteAllText(prefs, "TimeAttackHighscore\t10\n");
		Play(1, p => p.sessionTime = 4);
		ShootTarget();
		Run("wait 7.5");
		Assert.False(player.newHighscore);
		Assert.Equal(0.546f, Label("Best:  10").color.r);
	}

	[Fact]
	public void ClassicAdvancesARoundWithEnoughHits()
	{
		Play(2, p => p.maxNumberOfArrows = 1);
		ShootTarget();
		Run("wait 4");
		Assert.NotNull(Label("Success!"));
		Run("wait 3");
		Assert.NotNull(Label("Hit the Target!"));
		Assert.NotNull(Label("Arrows: 4"));
		Assert.Empty(arrows);
		// The next round moves the target from 50 to 55.
		Assert.Equal(55, Position("target").x);
		Run("wait 3.5");
		Assert.True(player.inPlay);
		Assert.Equal(0, player.hitCount);
	}

	[Fact]
	public void ClassicEndsWithTooFewHitsAndNotchesNoArrowOnceOut()
	{
		Play(2, p => p.maxNumberOfArrows = 1);
		Shoot(200, 10);
		Aim(200, 10);
		Assert.Single(arrows);
		// A drawn element with no text is the aim guide, so none means no draw began.
		Assert.DoesNotContain(GUI.drawn, d => d.text == null);
		Run("up", "wait 4");
		Assert.NotNull(Label("Game Over"));
		Run("wait 3.5");
		Assert.NotNull(GameObject.Find("end_window(Clone)"));
		Assert.NotNull(Label("Best:   0"));
	}

	[Fact]
	public void TheFourthRoundAsksForTwoHitsWithFiveArrows()
	{
		Play(2, p => p.maxNumberOfArrows = 1);
		// The hitting draw for each round is at 30 degrees and grows longer as the target moves
		// away. Flat 100-pixel misses then empty the rest of that round's quiver of 1, 4 and 3
		// arrows.
		int[] hitFor = { 320, 338, 354 };
		int[] quiver = { 1, 4, 3 };
		for (int round = 0; round < 3; round++)
		{
			Shoot(hitFor[round], 30);
			for (int i = 1; i < quiver[round]; i++)
				Shoot(100, 0);
			Run(round < 2 ? "wait 10" : "wait 7");
		}
		Assert.NotNull(Label("Hit the Target\n2 Times"));
		Assert.NotNull(Label("Arrows: 5"));
		Assert.Equal(30, player.points);
	}

	[Fact]
	public void FreePlayHasEndlessArrowsNoClockAndNoEnd()
	{
		Play(3);
		for (int i = 0; i < 7; i++)
			Shoot(200, 10);
		Run("wait 40");
		Assert.Equal(7, arrows.Length);
		Assert.True(player.inPlay);
		Assert.Null(GameObject.Find("end_window(Clone)"));
		// Only one element is drawn, so no clock or arrow count shows.
		Assert.Single(GUI.drawn);
	}

	[Theory]
	[InlineData(0, 0, 0)]
	[InlineData(1, 1, 5)]
	[InlineData(2, 1, 4)]
	[InlineData(3, 1, 3)]
	[InlineData(4, 2, 5)]
	[InlineData(6, 2, 3)]
	[InlineData(7, 3, 5)]
	[InlineData(10, 3, 3)]
	public void RoundsNeedHitsAndGiveArrowsByTheirNumber(int round, int hits, int arrowCount)
	{
		Begin();
		Run("load 2");
		// From the rows: rounds 1 to 3 need one hit with 5, 4 and 3 arrows, and rounds 4 and 6
		// need two with 5 and 3. Rounds 7 and 10 need three with 5 and 3, and round 0 needs and
		// gives nothing.
		Assert.Equal(hits, player.getTargetHitCount(round));
		Assert.Equal(arrowCount, player.getMaxArrows(round));
	}
}
