using UnityEngine;

/// <summary>
/// The host's part of the scenes, built in code by build index: 0 the main menu, 1 Time Attack,
/// 2 Classic, 3 Free Play. Art, fonts and sounds are blank placeholders named for what they stand
/// for; the inspector values are set as a designer would, for short sessions.
/// </summary>
public static class Scenes
{
	public static void Build(int index)
	{
		if (index == 0)
			Menu();
		else
			Game(index == 1 ? GameMode.TimeAttack : index == 2 ? GameMode.Contest : GameMode.FreePlay);
	}

	static T Asset<T>(string name) where T : Object, new()
	{
		return new T { name = name };
	}

	static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
			sprites[i] = Asset<Sprite>(name + i);
		return sprites;
	}

	static GameObject Make(string name, float x, float y, Sprite sprite = null, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		if (sprite != null)
			o.AddComponent<SpriteRenderer>().sprite = sprite;
		return o;
	}

	static GameObject Box(GameObject o, float width, float height)
	{
		o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return o;
	}

	/// <summary>
	/// 50 screen pixels to a unit on the 590 pixel high screen; 100 units behind the scene, so what
	/// is pinned to the screen 95 in front of it lies nearer than the rest.
	/// </summary>
	static Transform MainCamera(float x, float y)
	{
		GameObject o = Make("Main Camera", x, y);
		o.tag = "MainCamera";
		o.transform.position = new Vector3(x, y, -100);
		o.AddComponent<Camera>().orthographicSize = 5.9f;
		return o.transform;
	}

	static void Button<T>(string name, float x, float y, Font font, Transform parent = null) where T : MonoBehaviour, new()
	{
		GameObject o = Box(Make(name, x, y, Asset<Sprite>(name + "_normal"), parent), 4, 1.5f);
		dynamic button = o.AddComponent<T>();
		button.normalSprite = o.GetComponent<SpriteRenderer>().sprite;
		button.pressedSprite = Asset<Sprite>(name + "_pressed");
		button.buttonFont = font;
	}

	static void Menu()
	{
		Font font = Asset<Font>("font");
		MainCamera(0, 0);
		Button<TimeAttackButton>("time_attack_button", -4, 1, font);
		Button<ContestButton>("classic_button", 4, 1, font);
		Button<RateButton>("rate_button", -4, -2, font);
		Button<ExitButton>("exit_button", 4, -2, font);
	}

	static void Game(GameMode mode)
	{
		Font font = Asset<Font>("font");
		Transform camera = MainCamera(8, 4);
		PlayerController player = Make("character_arms_and_bow", 0, 2).AddComponent<PlayerController>();
		player.gameObject.AddComponent<AudioSource>();
		player.armSprites = Sprites("arm_", 6);
		player.bowSprites = Sprites("bow_", 7);
		Make("character_arm_left", 0, 0, player.armSprites[0], player.transform);
		Make("character_bow", 0.5f, 0, player.bowSprites[0], player.transform);

		// The ground's top is at y 0, where resetTargetPosition stands the target.
		Box(Make("ground", 400, -1, Asset<Sprite>("ground")), 2000, 2);
		GameObject target = Make("target", 50, 0);
		target.AddComponent<TargetController>();
		Box(Make("target_back", 0, 1.5f, Asset<Sprite>("target"), target.transform), 0.5f, 3);

		// A wrapped cloud jumps 650 units; the edges' inner faces stand 650 plus a cloud's width
		// apart, so it lands clear of the far edge.
		GameObject clouds = Make("clouds", 0, 0);
		Box(Make("cloud_edge_left", -330, 40, null, clouds.transform), 2, 60);
		Box(Make("cloud_edge_right", 330, 40, null, clouds.transform), 2, 60);
		Sprite[] cloudSprites = Sprites("cloud_", 3);
		float[] cloudX = { -260, -190, -120, -60, 80, 150, 220, 290, 30 };
		for (int i = 0; i < 9; i++)
		{
			GameObject cloud = Box(Make("cloud_" + (i + 1), cloudX[i], i == 8 ? 40 : 25 + 5 * (i % 4), cloudSprites[0], clouds.transform), 8, 3);
			cloud.AddComponent<Rigidbody2D>().gravityScale = 0;
			cloud.AddComponent<CloudController>().cloudSprites = cloudSprites;
		}

		Box(Make("sound_button", 0, 0, Asset<Sprite>("sound_button")), 1.2f, 1.2f).AddComponent<SoundButton>();
		Make("backdrop", 0, 0, Asset<Sprite>("sky")).AddComponent<FollowTransform>().targetTransform = camera;

		GameObject arrow = Box(Make("arrow", 0, 0, Asset<Sprite>("arrow")), 0.8f, 0.2f);
		arrow.tag = "Arrow";
		arrow.AddComponent<Rigidbody2D>();
		arrow.AddComponent<AudioSource>();
		arrow.AddComponent<ArrowController>().impactSound = Asset<AudioClip>("impact");
		GameObject pauseButton = Box(Make("pause_button", 0, 0, Asset<Sprite>("pause_button")), 1.2f, 1.2f);
		pauseButton.AddComponent<PauseButton>();
		GameObject pauseWindow = Make("pause_window", 0, 0, Asset<Sprite>("pause_window"));
		pauseWindow.AddComponent<PauseWindowController>().windowFont = font;
		GameObject endWindow = Make("end_window", 0, 0, Asset<Sprite>("end_window"));
		endWindow.AddComponent<EndWindowController>().windowFont = font;
		Button<ReplayButton>("replay_button", -2.5f, -3, font, endWindow.transform);
		Button<MainMenuButton>("main_menu_button", 2.5f, -3, font, endWindow.transform);
		GameObject tutorial = Make("tutorial", 0, 0, Asset<Sprite>("tutorial_0"));
		tutorial.AddComponent<TutorialController>().tutorialSprites = Sprites("tutorial_", 4);
		foreach (GameObject prefab in new[] { arrow, pauseButton, pauseWindow, endWindow, tutorial })
			Engine.Prefab(prefab);

		player.gameMode = mode;
		player.clamp = 500;
		player.firingSound = Asset<AudioClip>("firing");
		player.angleLableFont = font;
		player.pauseButtonObject = pauseButton;
		player.pauseWindowObject = pauseWindow;
		player.cameraBasePosition = new Vector3(8, 4, -100);
		player.arrow = arrow;
		player.maxNumberOfArrows = 5;
		player.infiniteArrows = mode != GameMode.Contest;
		// A full draw at 45 degrees carries about 130 units, past the farthest target (100).
		player.maxBowSpeed = 36;
		player.cloudField = clouds;
		player.maxWindSpeed = 2;
		player.highscoreKey = mode + "Highscore";
		player.countdown = 5;
		player.countdownDelay = 0.5f;
		player.sessionTime = 30;
		player.targetHitCount = 1;
		player.targetBaseDistance = 50;
		player.targetMaxVariability = 10;
		player.tutorialDisplayObject = tutorial;
		player.endWindow = endWindow;
		player.startMessage = "Ready?";
		player.endMessage = mode == GameMode.TimeAttack ? "Time's Up!" : "Game Over";
	}
}
