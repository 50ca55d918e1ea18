/*
 * Lays scene 0 by creating objects in a fixed order and assigning the game scripts' public fields
 * to them, so that PlayerLoop.Launch and every later Load can rebuild the same layout by calling
 * Lay. Each helper creates its object through the GameObject constructor, which appends it to
 * PlayerLoop.objects, so the order of calls in Lay becomes the order in which StartNew, SendAll
 * and Physics visit behaviours. Figure removes its object again, so the three figures serve only
 * as prefabs for Instantiate. Many fields of different scripts share one object or component, so a
 * change made through one script shows in the others.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0 as the engine's scene file lays it: the objects that the scripts' fields name, every
/// field wired. Where fields of two scripts show one thing, one object serves both. Art is blank
/// placeholders: named empty sprites and silent clips.
/// </summary>
public static class Scene0
{
	public static void Lay()
	{
		// Prefabs are assets: taken out of the scene, they get no messages and are not found by tag.
		GameObject white = Figure("WhitePlayer", "WhitePlayer"), black = Figure("BlackPlayer", "BlackPlayer");
		// Clones of Green carry the BlackPlayer tag, so Player.Figures lists them with the black
		// figures, because it looks only at tags.
		GameObject green = Figure("Green", "BlackPlayer");

		// Scene order: ColliderObject, scene2, then BoxScript, since their Starts read each other's
		// instance.
		GameObject goalObject = Body("goal", 3, -3.01f, 1, 2);
		// The goal, tunnel, entrance and wall all sit at y -3.01, the row on which the tests spawn
		// figures. A 0.5-by-1 figure box on that row overlaps the 1-by-2 goal at x 3 only while
		// abs(x - 3) * 2 < 1.5, that is, for x between 2.25 and 3.75.
		goalObject.AddComponent<AudioSource>();
		ColliderObject goal = goalObject.AddComponent<ColliderObject>();
		scene2 levels = Make("levels").AddComponent<scene2>();
		BoxScript game = Make("game").AddComponent<BoxScript>();

		// A figure on the row overlaps this 2-by-2 box while abs(x + 3) * 2 < 2.5, that is, for x
		// between -4.25 and -1.75. The "tap" command only reaches the tunnel while it is active
		// and keeps this collider.
		GameObject tunnel = Body("tunnel", -3, -3.01f, 2, 2);
		SpriteRenderer tunnelSprite = Scenery(tunnel, "green tunnel");
		gamelogic taps = tunnel.AddComponent<gamelogic>();
		// The green sprite is the same object the renderer starts with, and the grey sprite is a
		// separate one, so a test can use Assert.Same to tell which sprite is showing.
		taps.greenTunnel = tunnelSprite.sprite;
		taps.greyTunnel = Art("grey tunnel");
		taps.tunnelAnimator = tunnel;

		GameObject entranceObject = Body("entrance", -5, -3.01f, 1, 2);
		EnterColliderScript entrance = entranceObject.AddComponent<EnterColliderScript>();
		entrance.White = white;
		entrance.Green = green;
		entrance.teleport = entrance.WhiteTransform = entranceObject.transform;
		// A figure at x 5.5 already overlaps the wall, because abs(5.5 - 6) * 2 = 1 is less than
		// 0.5 + 1.
		Body("wall", 6, -3.01f, 1, 2).AddComponent<DestroyObject>();

		Scenery(Body("cube", 20, 10, 1, 1), "cube").gameObject.AddComponent<CubeMoveScript>();
		Scenery(Body("faller", 22, 10, 1, 1), "faller").gameObject.AddComponent<PlayerFallMovement>();
		// The devil circle spans x 18 to 24, under both the cube at x 20 and the faller at x 22,
		// and 10 below them. The falling objects sit far from the figures' row, so their boxes
		// never meet a figure's box.
		Body("devil circle", 21, 0, 6, 1).AddComponent<devilCircle>();
		Body("floor", 21, -2000, 6, 1).AddComponent<DestroyObject>();

		SpriteRenderer[] houses = new SpriteRenderer[5];
		for (int i = 0; i < houses.Length; i++)
		{
			houses[i] = Scenery(Make(i == 0 ? "House" : "House" + i), "house");
		}
		SpriteRenderer smoke = Scenery(Make("Smoke"), "smoke");
		SpriteRenderer[] gameHouses = new SpriteRenderer[5];
		for (int i = 0; i < gameHouses.Length; i++)
		{
			gameHouses[i] = Scenery(Make("house" + (i + 1)), "house");
		}

		GameObject soundObject = Make("sound");
		soundscript sound = soundObject.AddComponent<soundscript>();
		sound.bg_sound = soundObject.AddComponent<AudioSource>();
		sound.bg_sound.clip = new AudioClip { name = "background" };

		Canvas menuCanvas = Screen("MenuCanvas", true), levelCanvas = Screen("LevelCanvas", false);
		GameObject menuPanel = Make("menu panel", menuCanvas.gameObject);
		// RectTransformTools' own example: a parent 400 wide, anchorMin.x 0.25 and offsetMin.x 20.
		RectTransform menuRect = menuPanel.AddComponent<RectTransform>();
		menuRect.anchorMin = new Vector2(0.25f, 0.25f);
		menuRect.anchorMax = new Vector2(0.75f, 0.75f);
		menuRect.offsetMin = new Vector2(20, 10);
		menuRect.offsetMax = new Vector2(-20, -10);
		// The canvas root is 400 wide, so the panel's rect is 400 * (0.75 - 0.25) - 40 = 160 wide.
		// The test expects RectTransformTools to fold offsetMin.x into the anchor: 0.25 + 20 / 400
		// = 0.3, with the offset becoming 0.
		menuPanel.AddComponent<RectTransformTools>();
		game.SoundOn = Make("sound on", menuPanel).AddComponent<Image>();
		game.SoundOff = Make("sound off", menuPanel).AddComponent<Image>();
		sound.on_tog = Make("on tog", menuPanel).AddComponent<Toggle>();
		sound.off_tog = Make("off tog", menuPanel).AddComponent<Toggle>();
		sound.off_tog.isOn = true;

		// While this panel is inactive, its children are not active in the hierarchy either, so
		// TimerScript counts as not live and gets no Start until the panel turns on.
		GameObject gamePanel = Make("game panel", menuCanvas.gameObject, false);
		game.pauseBtn = Make("pause", gamePanel);
		goal.target = Label("figures left", gamePanel, "0");
		goal.score = Label("score", gamePanel, "0");
		levels.levelValue = Label("level", gamePanel, "Level: 1");
		Text timer = Label("timer", gamePanel, "00:00");
		timer.gameObject.AddComponent<TimerScript>().timerText = timer;

		game.reaskPanel = Make("pause panel", menuCanvas.gameObject, false);
		game.pausePanel = Make("pause menu", menuCanvas.gameObject, false);
		game.sharePanel = Make("share panel", menuCanvas.gameObject, false);
		goal.replayPanel = Make("replay panel", menuCanvas.gameObject, false);
		goal.congratulationPanel = Make("congratulation panel", menuCanvas.gameObject, false);
		levels.nextBtn = Make("next", goal.congratulationPanel);
		levels.homeBtn = Make("home", goal.congratulationPanel, false);

		levels.lvls = new lvl[9];
		levels.locks = new GameObject[9];
		for (int i = 0; i < levels.lvls.Length; i++)
		{
			GameObject button = Make("level " + i, levelCanvas.gameObject);
			button.AddComponent<Button>();
			// Index i of lvls and of locks belongs to the same button, and lvl_lock is the Image
			// on that same lock object.
			levels.lvls[i] = button.AddComponent<lvl>();
			// Level 0 is always open, so its lock starts hidden.
			levels.locks[i] = Make("lock", button, i > 0);
			levels.lvls[i].lvl_lock = levels.locks[i].AddComponent<Image>();
		}
		levels.instructionPanel = Make("instruction panel", levelCanvas.gameObject, false);
		levels.instruction1 = Make("page 1", levels.instructionPanel);
		levels.instruction2 = Make("page 2", levels.instructionPanel, false);
		levels.next = Make("next page", levels.instructionPanel);
		levels.close = Make("close", levels.instructionPanel);

		goal.gamePanel = game.gamePlay = gamePanel;
		goal.tunnel = game.tunnel = tunnel;
		goal.House = houses[0].gameObject;
		goal.House1 = houses[1].gameObject;
		goal.House2 = houses[2].gameObject;
		goal.House3 = houses[3].gameObject;
		goal.House4 = houses[4].gameObject;
		goal.Smoke = smoke.gameObject;
		goal.saw = new AudioClip { name = "saw" };
		goal.saw1 = new AudioClip { name = "saw1" };

		// peopleValue and goal.target are one Text, so the figures-left count that ColliderObject
		// writes is the same value that scene2 reads and the tests check.
		levels.peopleValue = goal.target;
		levels.LevelCanvas = game.LevelCanvas = levelCanvas;
		levels.MenuCanvas = game.MenuCanvas = menuCanvas;
		levels.tunnel = tunnelSprite;
		levels.House = houses[0];
		levels.House1 = houses[1];
		levels.House2 = houses[2];
		levels.House3 = houses[3];
		levels.House4 = houses[4];
		levels.Smoke = game.smoke = smoke;
		levels.buliding1 = Scenery(Make("building"), "building");

		game.menuPanel = menuPanel;
		game.teleport = entranceObject.transform;
		game.Box = new[] { white, black };
		game.house = Scenery(Make("house"), "house");
		// The tests subtract each level's waitStep from this starting value; for example, level
		// 8's step of 2.5 leaves 3 - 2.5 = 0.5.
		game.waitingForNextSpawn = game.theCountdown = 3;
		game.House1 = gameHouses[0];
		game.House2 = gameHouses[1];
		game.House3 = gameHouses[2];
		game.House4 = gameHouses[3];
		game.House5 = gameHouses[4];
		game.house1 = gameHouses[0].gameObject;
		game.house2 = gameHouses[1].gameObject;
		game.house3 = gameHouses[2].gameObject;
		game.house4 = gameHouses[3].gameObject;
		game.house5 = gameHouses[4].gameObject;
	}

	static Sprite Art(string name) => new Sprite { name = name };

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent?.transform;
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// A world object at x, y with a collider of that size.
	/// </summary>
	static GameObject Body(string name, float x, float y, float width, float height)
	{
		GameObject body = Make(name);
		body.transform.position = new Vector3(x, y, 0);
		// The position is the box's centre: Overlap compares the distance between two centres,
		// times two, with the sum of their sizes.
		body.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return body;
	}

	static GameObject Figure(string name, string tag)
	{
		GameObject figure = Body(name, 0, 0, 0.5f, 1);
		figure.tag = tag;
		figure.AddComponent<moveElement>();
		// The GameObject constructor added the figure before this removal, whereas a clone made by
		// Instantiate is a new GameObject and so does join the scene.
		PlayerLoop.objects.Remove(figure);
		return figure;
	}

	static SpriteRenderer Scenery(GameObject gameObject, string sprite)
	{
		SpriteRenderer renderer = gameObject.AddComponent<SpriteRenderer>();
		renderer.sprite = Art(sprite);
		return renderer;
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// A canvas: a root rect 400 by 240.
	/// </summary>
	static Canvas Screen(string name, bool enabled)
	{
		GameObject screen = Make(name);
		screen.AddComponent<RectTransform>().offsetMax = new Vector2(400, 240);
		Canvas canvas = screen.AddComponent<Canvas>();
		canvas.enabled = enabled;
		return canvas;
	}
}
