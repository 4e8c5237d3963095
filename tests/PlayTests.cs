/*
 * Plays single shots and idle stretches to check the opening countdown and drawing and firing by
 * touch and mouse. It also checks where arrows stop and what they score, the clouds' drift, the
 * HUD, the tutorial, and the objects that track the camera.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayTests : Game
{
	[Fact]
	public void TheOpeningCountsDownFromTheTargetAndGivesEveryCloudOneWind()
	{
		Begin();
		Run("load 1", "wait 0.02");
		// One frame after loading, the camera starts over the target.
		Assert.Equal(Position("target").x, Camera.main.transform.position.x);
		List<string> shown = new List<string>();
		while (!player.inPlay)
		{
			Run("wait 0.02");
			// Each label is recorded only when it first appears, so the list gives the countdown's
			// order.
			foreach (string text in new[] { "Ready?", "3", "2", "1", "Start!" })
				if (Label(text) != null && (shown.Count == 0 || shown[^1] != text))
					shown.Add(text);
		}
		Assert.Equal(new[] { "Ready?", "3", "2", "1", "Start!" }, shown);
		Run("wait 1.5");
		Assert.Equal(8, Camera.main.transform.position.x, 0.5);
		List<float> winds = new List<float>();
		foreach (CloudController cloud in GameObject.Find("clouds").GetComponentsInChildren(typeof(CloudController)))
			winds.Add(cloud.windSpeed);
		Assert.Equal(9, winds.Count);
		Assert.All(winds, w => Assert.Equal(winds[0], w));
		// Without Play's zero wind the value may be nonzero, but all nine clouds share it, within
		// ±2.
		Assert.InRange(winds[0], -2, 2);
	}

	[Fact]
	public void DrawingBackShowsTheGuideAndTurnsTheArcher()
	{
		Play(1);
		Aim(320, 30);
		Drawn line = GUI.drawn.Find(d => d.text == null);
		// A 320-pixel drag at 30° draws a guide 320 wide, turned 150° back toward the press point;
		// the 64.0 label equals 320 / 500 × 100.
		Assert.Equal(320, line.rect.width, 0);
		Assert.Equal(150, line.rotation, 0);
		Assert.NotNull(Label("30.0"));
		Assert.NotNull(Label("64.0"));
		Assert.Equal("arm_3", GameObject.Find("character_arm_left").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("bow_3", GameObject.Find("character_bow").GetComponent<SpriteRenderer>().sprite.name);
		// A right.y of 0.5 is sin 30°.
		Assert.Equal(0.5f, player.transform.right.y, 2);
		Assert.Single(arrows);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.WindowsEditor)]
	public void APressInThePauseButtonCornerDrawsNothingAndLeavesAFlyingArrowAlone(RuntimePlatform platform)
	{
		Play(3, null, platform);
		Shoot(320, 30);
		// (900, 50) lies in the pause corner, so the drag neither draws a guide nor notches a
		// second arrow.
		Run("wait 0.5", "down 900 50", "move 700 20");
		Assert.Single(arrows);
		Assert.DoesNotContain(GUI.drawn, d => d.text == null);
		Assert.InRange(arrows[0].transform.position.x, 5, 20);
		Run("up");
		// The release does not fire either.
		Assert.Single(Regex.Matches(printed, "PlayOneShot firing"));
	}

	[Fact]
	public void ReleaseFiresWithTheDrawAndAThirdOfTheWindAndTheCameraFollows()
	{
		Play(1, p => p.maxWindSpeed = 3);
		float wind = GameObject.Find("cloud_1").GetComponent<CloudController>().windSpeed;
		Shoot(320, 30);
		Assert.Contains("PlayOneShot firing", printed);
		Assert.Equal("bow_6", GameObject.Find("character_bow").GetComponent<SpriteRenderer>().sprite.name);
		Vector2 velocity = arrows[0].GetComponent<Rigidbody2D>().velocity;
		// Speed is drag / 500 × 36, so 320 pixels gives 23.04. That makes x about 19.95 plus a
		// third of the cloud wind, and y 11.52.
		Assert.Equal(320 / 500f * 36 * Math.Cos(Math.PI / 6) + wind / 3, velocity.x, 1);
		Assert.Equal(320 / 500f * 36 * 0.5, velocity.y, 1);
		Run("wait 1.5");
		// After 1.5 s the arrow points downward, at less than 30°, and the camera trails it beyond
		// x 20.
		Assert.InRange(arrows[0].transform.right.y, -0.5, 0);
		Assert.InRange(Camera.main.transform.position.x, 20, arrows[0].transform.position.x);
		Run("wait 4");
		Assert.Equal(8, Camera.main.transform.position.x, 0.5);
	}

	[Fact]
	public void TheEditorDrawsAndFiresWithTheMouse()
	{
		Play(3, null, RuntimePlatform.WindowsEditor);
		Shoot(250, 45);
		Assert.Equal("bow_6", GameObject.Find("character_bow").GetComponent<SpriteRenderer>().sprite.name);
		// 250 / 500 × 36 gives a speed of 18.
		Assert.Equal(250 / 500f * 36, arrows[0].GetComponent<Rigidbody2D>().velocity.magnitude, 1);
		Assert.Equal(45, Vector2.Angle(arrows[0].GetComponent<Rigidbody2D>().velocity, Vector2.right), 0);
	}

	[Fact]
	public void AnArrowInTheTargetStopsAndScoresAHit()
	{
		Play(1);
		ShootTarget();
		Run("wait 3");
		Assert.Equal(10, player.points);
		Assert.Equal(1, player.hitCount);
		Assert.True(arrows[0].GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(Position("target").x, arrows[0].transform.position.x, 0);
		Assert.Contains("Target Hit", printed);
		Assert.Contains("PlayOneShot impact", printed);
	}

	[Fact]
	public void AnArrowOnTheGroundStopsWithoutScoring()
	{
		Play(1);
		Shoot(200, 10);
		Run("wait 2");
		Assert.Equal(0, player.points);
		Assert.True(arrows[0].GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(0, arrows[0].GetComponent<Rigidbody2D>().velocity.magnitude);
		Assert.Contains("PlayOneShot impact", printed);
	}

	[Fact]
	public void ArrowsThroughCloud9ScoreOnlyOnce()
	{
		Play(3);
		// A full 500-pixel draw at 60° gives a speed of 36. The first arrow through cloud 9 earns
		// 100, and an identical second arrow earns nothing.
		Shoot(500, 60);
		Run("wait 5");
		Assert.Equal(100, player.points);
		Shoot(500, 60);
		Run("wait 5");
		Assert.Equal(100, player.points);
	}

	[Fact]
	public void CloudsDriftAndWrapAtTheEdges()
	{
		Play(3);
		GameObject cloud = GameObject.Find("cloud_8");
		cloud.GetComponent<CloudController>().windSpeed = 5;
		cloud.transform.position = new Vector3(320, 40, 0);
		// Clearing the sprite lets the test see that wrapping assigns a new one.
		cloud.GetComponent<SpriteRenderer>().sprite = null;
		Run("wait 1.2");
		// At 5 per second, 1.2 s carries the cloud 6 past x 320, and it reappears near -324. A
		// wind of -5 for 1 s then wraps it back near 323.
		Assert.InRange(cloud.transform.position.x, -326, -322);
		Assert.NotNull(cloud.GetComponent<SpriteRenderer>().sprite);
		cloud.GetComponent<CloudController>().windSpeed = -5;
		Run("wait 1");
		Assert.InRange(cloud.transform.position.x, 321, 325);
	}

	[Fact]
	public void TheHudShowsScoreTimeArrowsAndDistance()
	{
		Play(1);
		Assert.NotNull(Label("Score: 0"));
		Assert.NotNull(Label("50.0ft >"));
		Run("wait 1");
		// Substring(6) drops the clock's prefix; after 1 s it reads about 29.
		Assert.InRange(float.Parse(GUI.drawn[1].text.Substring(6)), 28.8f, 29.2f);
		// Classic starts with 5 arrows, so one shot leaves 4. The distance is then measured from
		// the arrow to x 50.
		Play(2);
		Shoot(200, 10);
		Run("wait 2");
		Assert.NotNull(Label("Arrows: 4"));
		Assert.NotNull(Label(Math.Abs(50 - arrows[0].transform.position.x).ToString("F1") + "ft >"));
	}

	[Fact]
	public void TheTutorialShowsWhenNothingIsPressedThenRemovesItself()
	{
		Play(3);
		Run("wait 3");
		GameObject tutorial = GameObject.Find("tutorial(Clone)");
		Assert.NotNull(tutorial);
		List<string> sprites = new List<string>();
		// Loops while the tutorial object still tests true, recording each sprite change.
		while (tutorial)
		{
			string sprite = tutorial.GetComponent<SpriteRenderer>().sprite.name;
			if (sprites.Count == 0 || sprites[^1] != sprite)
				sprites.Add(sprite);
			Run("wait 0.02");
		}
		Assert.Equal(12, sprites.Count);
		Assert.Equal("tutorial_3", sprites[^1]);
	}

	[Fact]
	public void APressBeforeTheTutorialKeepsItAway()
	{
		Play(3);
		// A press within the first 3 s keeps the tutorial away, even after 4 s.
		Run("down 600 300", "up", "wait 4");
		Assert.Null(GameObject.Find("tutorial(Clone)"));
	}

	[Fact]
	public void TheSoundButtonStaysOnScreenAndLogsAClickInTheEditor()
	{
		Play(3, null, RuntimePlatform.WindowsEditor);
		Run("down 828 59", "up");
		Assert.Contains("] Sound", printed);
		Run("wait 0.5");
		// Mapped back to the screen, the button sits where it was pressed.
		Vector3 spot = Camera.main.WorldToScreenPoint(Position("sound_button"));
		Assert.Equal(828, spot.x, 0);
		Assert.Equal(59, spot.y, 0);
	}

	[Fact]
	public void TheBackdropFollowsTheCameraAndItsFacing()
	{
		Play(3);
		Shoot(400, 45);
		Run("wait 1");
		Assert.Equal(Camera.main.transform.position.x, Position("backdrop").x, 2);
		Assert.Equal(Camera.main.transform.position.y, Position("backdrop").y, 2);
		GameObject.Find("backdrop").GetComponent<FollowTransform>().faceForward = true;
		// Turns the camera 40° about y; with faceForward set, the backdrop's forward follows the
		// camera's.
		Camera.main.transform.eulerAngles = new Vector3(0, 40, 0);
		Run("wait 0.02");
		Assert.Equal(Camera.main.transform.forward.x, GameObject.Find("backdrop").transform.forward.x, 3);
	}
}
