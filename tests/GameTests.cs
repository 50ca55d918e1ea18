/*
 * Drives the player with the same commands its standard input takes, through Player.Command, and
 * checks scene objects, script statics and saved PlayerPrefs. xUnit builds a new instance per
 * test, so the constructor clears the prefs and launches scene 0 before each one. Do feeds
 * commands, Spawn clones a figure onto the row, PlayLevelZero enters play and PlayRound plays a
 * whole round. Launch resets Time, the volume and the scene but leaves other statics as they were,
 * so tests that relaunch mid-way depend on what the earlier part stored.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game does, each test a new run of the player: cleared PlayerPrefs, then scene 0 laid
/// and driven with the player's own commands.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		// PlayerPrefs keeps its state in PlayerPrefs.txt in the working folder, so each test also
		// overwrites the file that a player run in that folder uses to keep its progress.
		PlayerPrefs.DeleteAll();
		PlayerLoop.Launch(Scene0.Lay);
	}

	static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			// Unlike Main, this passes exceptions through unlogged, so a bad command or a throwing
			// script fails the test.
			Player.Command(command, TextWriter.Null);
		}
	}

	/// <summary>
	/// Box holds only the white and black prefabs, so Single finds exactly one per tag, and the
	/// clone appears on the figures' row at y -3.01.
	/// </summary>
	static void Spawn(string tag, float x) => Object.Instantiate(BoxScript.instance.Box.Single(figure => figure.tag == tag), new Vector3(x, -3.01f, 0), Quaternion.Euler(new Vector3(0, 0, 0)));

	/// <summary>
	/// The first run's way into play: the level screen, level 0, its two instruction pages, play.
	/// </summary>
	static void PlayLevelZero()
	{
		// Here 9 and 10 are not level buttons: the first-run test shows that 9 turns the
		// instruction panel to page 2 and 10 closes it with time running again.
		Do("button 1", "level 0", "level 9", "level 10", "button 10");
	}

	/// <summary>
	/// Plays until time stops, tapping so that the next figure into the tunnel comes out white (grey
	/// for a white figure, green for a black one), or comes out black when win is false.
	/// </summary>
	static void PlayRound(bool win)
	{
		// 5000 frames cover 100 s at full speed. The loop ends early once timeScale drops to 0.
		for (int frame = 0; frame < 5000 && Time.timeScale > 0; frame++)
		{
			GameObject next = Player.Figures().Where(f => f.transform.position.x < -4).OrderByDescending(f => f.transform.position.x).FirstOrDefault();
			// A figure comes out white when its colour matches the tunnel (white with grey, black
			// with green), following the swap test's table. For example, with win false, a black
			// figure and a green tunnel give true, so the loop taps.
			bool comesOutWhite = next != null && (next.tag == "WhitePlayer") == (gamelogic.tunnelCode == "grey");
			Do(next != null && comesOutWhite != win ? "tap" : "wait 0.02");
		}
	}

	[Fact]
	public void APlainLaunchShowsTheMainMenuWithTheLevelsPastUnlockLocked()
	{
		StringWriter screen = new StringWriter();
		Player.Command("show", screen);
		Assert.StartsWith("canvas MenuCanvas 0\n  menu panel anchors", screen.ToString());
		Assert.DoesNotContain("canvas LevelCanvas", screen.ToString());
		Assert.All(scene2.instance.lvls.Skip(1), level => Assert.False(level.GetComponent<Button>().interactable));

		PlayerPrefs.SetInt("unlock", 3);
		PlayerLoop.Launch(Scene0.Lay);
		// With unlock at 3, level i should be open with its lock hidden exactly when i <= 3, so
		// levels 4 to 8 stay locked.
		for (int i = 1; i < 9; i++)
		{
			Assert.Equal(i <= 3, scene2.instance.lvls[i].GetComponent<Button>().interactable);
			Assert.Equal(i > 3, scene2.instance.locks[i].activeSelf);
		}
	}

	[Theory]
	[InlineData(0, 3, 1.2f, 0f)]
	[InlineData(1, 6, 1.5f, 0.5f)]
	[InlineData(2, 10, 2f, 1f)]
	[InlineData(3, 15, 2.5f, 1.25f)]
	[InlineData(4, 21, 3f, 1.5f)]
	[InlineData(5, 27, 3.5f, 1.75f)]
	[InlineData(6, 35, 4f, 2f)]
	[InlineData(7, 43, 4.5f, 2.25f)]
	[InlineData(8, 52, 5f, 2.5f)]
	public void EachLevelSetsItsFiguresSpeedAndSpawnWait(int level, int figures, float speed, float waitStep)
	{
		// This is read after the constructor's launch frame, so each row's waitStep is measured
		// from the value that frame left.
		float wait = BoxScript.instance.waitingForNextSpawn;
		Do("level " + level, "button 1", "level " + level);
		Assert.Equal(figures, ColliderObject.levelCount);
		Assert.Equal(figures.ToString(), scene2.instance.peopleValue.text);
		Assert.Equal(speed, BoxScript.speed);
		Assert.Equal(wait - waitStep, BoxScript.instance.waitingForNextSpawn);
		Assert.Equal(level, PlayerPrefs.GetInt("lastLevel"));
		// Play entered again after a reload to the main menu walks no slower.
		Do("button 10", "button 14", "button 10");
		Assert.Equal(speed - 0.5f, BoxScript.speed);
	}

	[Fact]
	public void TheFirstRunShowsTwoInstructionPagesBeforeLevelZero()
	{
		scene2 levels = scene2.instance;
		Do("button 1", "level 0");
		Assert.True(levels.instructionPanel.activeSelf);
		Assert.False(ColliderObject.instance.tunnel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Do("level 9");
		Assert.False(levels.instruction1.activeSelf);
		Assert.True(levels.instruction2.activeSelf);
		Assert.False(levels.next.activeSelf);
		Do("level 10");
		Assert.False(levels.instructionPanel.activeSelf);
		Assert.True(ColliderObject.instance.tunnel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("lastLevel"));

		PlayerLoop.Launch(Scene0.Lay);
		Do("button 1", "label 1", "level 0");
		Assert.False(scene2.instance.instructionPanel.activeSelf);
		Assert.True(ColliderObject.instance.tunnel.activeSelf);
		Assert.Equal("Level :1", scene2.instance.levelValue.text);
	}

	[Fact]
	public void WhiteFiguresAtTheGoalCountDownAndTheLevelsCountWinsTheRound()
	{
		PlayLevelZero();
		float speed = BoxScript.speed;
		Assert.Equal("3", scene2.instance.peopleValue.text);
		PlayRound(win: true);
		Assert.Equal("0", scene2.instance.peopleValue.text);
		Assert.Equal("3", ColliderObject.instance.score.text);
		Assert.True(ColliderObject.instance.congratulationPanel.activeSelf);
		Assert.False(ColliderObject.instance.gamePanel.activeSelf);
		Assert.Equal(speed + 0.5f, BoxScript.speed);
	}

	[Fact]
	public void ATapSwitchesTheTunnelBetweenGreyAndGreen()
	{
		PlayLevelZero();
		SpriteRenderer tunnel = ColliderObject.instance.tunnel.GetComponent<SpriteRenderer>();
		gamelogic logic = ColliderObject.instance.tunnel.GetComponent<gamelogic>();
		Do("tap");
		Assert.Equal("grey", gamelogic.tunnelCode);
		Assert.Same(logic.greyTunnel, tunnel.sprite);
		Do("tap");
		Assert.Equal("green", gamelogic.tunnelCode);
		Assert.Same(logic.greenTunnel, tunnel.sprite);
	}

	[Theory]
	[InlineData("WhitePlayer", "green", "BlackPlayer")]
	[InlineData("WhitePlayer", "grey", "WhitePlayer")]
	[InlineData("BlackPlayer", "grey", "BlackPlayer")]
	[InlineData("BlackPlayer", "green", "WhitePlayer")]
	public void TheTunnelSwapsEachFigureByItsTagAndColour(string tag, string colour, string comesOut)
	{
		PlayLevelZero();
		if (colour == "grey")
		{
			Do("tap");
		}
		// The figure starts left of the entrance at x -5. An x past -1.2 lies beyond the tunnel
		// box, whose overlap with a figure ends at -1.75.
		Spawn(tag, -6);
		Do("wait 1");
		// Prefabs are not in the scene, so the only figure found is the clone or whatever replaced
		// it.
		GameObject swapped = Assert.Single(Player.Figures());
		Assert.Equal(comesOut, swapped.tag);
		Assert.True(swapped.transform.position.x > -1.2f);
	}

	[Fact]
	public void AWrongFigureAtTheGoalLosesAndReplaySetsTheLevelUpAgain()
	{
		PlayerPrefs.SetInt("tube", 1);
		Do("button 1", "level 0", "button 10");
		PlayRound(win: false);
		Assert.True(ColliderObject.instance.replayPanel.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("GameOve"));

		Do("button 16");
		Assert.False(ColliderObject.instance.replayPanel.activeSelf);
		Assert.True(ColliderObject.instance.gamePanel.activeSelf);
		Assert.True(scene2.instance.MenuCanvas.enabled);
		Assert.False(scene2.instance.LevelCanvas.enabled);
		Assert.Equal("3", scene2.instance.peopleValue.text);
		Assert.Equal("Level: 1", scene2.instance.levelValue.text);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("GameOve"));
	}

	[Fact]
	public void HomeAfterALossGoesBackToTheMainMenu()
	{
		PlayerPrefs.SetInt("tube", 1);
		Do("button 1", "level 0", "button 10");
		PlayRound(win: false);
		Do("button 0");
		Assert.Equal(0, PlayerPrefs.GetInt("GameOve"));
		Assert.True(BoxScript.instance.menuPanel.activeSelf);
		Assert.False(ColliderObject.instance.gamePanel.activeSelf);
	}

	[Fact]
	public void NextLevelUnlocksOnlyAfterTheHighestUnlockedLevelAndNeverPastTheButtons()
	{
		PlayerPrefs.SetInt("unlock", 2);
		// Starting from unlock 2, next after level 2 raises it to 3, but next after level 1, which
		// is below the highest unlocked level, must leave it unchanged.
		Do("level 2", "next");
		Assert.Equal(3, PlayerPrefs.GetInt("unlock"));
		Assert.True(scene2.instance.LevelCanvas.enabled);
		Assert.True(scene2.instance.LevelCanvas.sortingOrder > scene2.instance.MenuCanvas.sortingOrder);
		Assert.True(scene2.instance.lvls[3].GetComponent<Button>().interactable);
		Do("level 1", "next");
		Assert.Equal(3, PlayerPrefs.GetInt("unlock"));

		PlayerPrefs.SetInt("unlock", 9);
		Do("level 8", "next");
		Assert.Equal(9, PlayerPrefs.GetInt("unlock"));
		Assert.False(scene2.instance.nextBtn.activeSelf);
		Assert.True(scene2.instance.homeBtn.activeSelf);
	}

	[Theory]
	[InlineData(13, 0)]
	[InlineData(15, 1)]
	public void BackButtonsReloadOntoTheLevelScreen(int button, int unlock)
	{
		BoxScript before = BoxScript.instance;
		Do("button " + button);
		// A new instance shows that a LoadScene took effect, because Load rebuilds every object
		// through Scene0.Lay.
		Assert.NotSame(before, BoxScript.instance);
		Assert.True(scene2.instance.LevelCanvas.enabled);
		Assert.False(BoxScript.instance.menuPanel.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Check"));
		Assert.Equal(unlock, PlayerPrefs.GetInt("unlock"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeStartsItAgain()
	{
		PlayLevelZero();
		Do("wait 4");
		Transform figure = Assert.Single(Player.Figures()).transform;
		float x = figure.position.x;
		// With timeScale at 0, deltaTime is 0.02 * 0 = 0 and Frame skips FixedUpdate and Physics,
		// so a whole second of frames must leave x exactly where it was.
		Do("button 3", "wait 1");
		Assert.Equal(x, figure.position.x);
		Assert.True(BoxScript.instance.reaskPanel.activeSelf);
		Assert.False(BoxScript.instance.gamePlay.activeSelf);
		Do("button 7", "wait 1");
		Assert.True(figure.position.x > x);
		Assert.False(BoxScript.instance.reaskPanel.activeSelf);
		Assert.True(BoxScript.instance.gamePlay.activeSelf);
		Assert.True(BoxScript.instance.tunnel.activeSelf);
	}

	[Fact]
	public void TheSoundButtonTogglesTheVolumeAndIconsAndTheNextLaunchRestoresIt()
	{
		Do("sound");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(BoxScript.instance.SoundOff.enabled);
		Assert.False(BoxScript.instance.SoundOn.enabled);

		PlayerLoop.Launch(Scene0.Lay);
		// Launch sets the volume to 1 before laying the scene, so a 0 here means the new scene's
		// first frame restored the muted state.
		Assert.Equal(0, AudioListener.volume);
		Assert.True(BoxScript.instance.SoundOff.enabled);
		Assert.False(BoxScript.instance.SoundOn.enabled);
		Do("sound");
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void TheMusicTogglesStayOppositeAndTheMusicFollowsBgsound()
	{
		soundscript music = Player.All<soundscript>()[0];
		Do("music on");
		Assert.True(music.on_tog.isOn);
		Assert.False(music.off_tog.isOn);
		Assert.True(music.bg_sound.enabled);
		Do("music off");
		Assert.True(music.off_tog.isOn);
		Assert.False(music.on_tog.isOn);
		Assert.False(music.bg_sound.enabled);
	}

	[Fact]
	public void EscapeQuitsAndQuittingClearsTheRestoreFlags()
	{
		string[] flags = { "GameOve", "Reload", "Check" };
		foreach (string flag in flags)
		{
			PlayerPrefs.SetInt(flag, 1);
		}
		// Escape is up only during this one frame, because the frame clears Input.keyUp at its
		// end.
		Do("escape");
		Assert.True(PlayerLoop.quit);
		Assert.All(flags, flag => Assert.Equal(0, PlayerPrefs.GetInt(flag)));
	}

	[Fact]
	public void TheWallDestroysWhatRunsIntoItAndDestroyAllClearsATag()
	{
		Do("button 7");
		// The figure at x 5.5 overlaps the wall from the first Physics step, so that step counts
		// it as newly touching. The two figures at x -9.22 overlap only each other.
		Spawn("WhitePlayer", 5.5f);
		Spawn("WhitePlayer", -9.22f);
		Spawn("BlackPlayer", -9.22f);
		Do("wait 0.1");
		Assert.Single(GameObject.FindGameObjectsWithTag("WhitePlayer"));
		BoxScript.instance.DestroyAll("BlackPlayer");
		Assert.Empty(GameObject.FindGameObjectsWithTag("BlackPlayer"));
		Assert.Single(GameObject.FindGameObjectsWithTag("WhitePlayer"));
	}

	[Fact]
	public void FallingObjectsSpeedUpByTheirAccelerationEveryMinute()
	{
		// Time runs with no figures to send, so that no round ends and stops it.
		BoxScript.peopleCount = 0;
		// This waits 59 s, or 2950 frames. The expected speed is 15 before the minute and 20 after
		// 61 s, a step of 5.
		Do("button 7", "wait 59");
		Assert.Equal(15f, CubeMoveScript.instance.speed);
		Do("wait 2");
		Assert.Equal(20f, CubeMoveScript.instance.speed);
		Assert.Equal(20f, PlayerFallMovement.instance.speed);
		Assert.True(PlayerFallMovement.instance.transform.position.y < -900);
	}

	[Fact]
	public void TheTimerShowsMinutesAndSeconds()
	{
		PlayLevelZero();
		Text timer = Player.All<TimerScript>()[0].timerText;
		// The text is cleared first, so a match proves the script wrote it during that one frame.
		timer.text = "";
		Do("wait 0.02");
		Assert.Matches(@"^\d\d:\d\d$", timer.text);
	}

	[Fact]
	public void RectTransformToolsFitsTheAnchorsToTheRect()
	{
		RectTransform panel = Player.All<RectTransformTools>()[0].GetComponent<RectTransform>();
		// 0.25 + 20 / 400 = 0.3, which is compared to five decimal places because of float
		// rounding.
		Assert.Equal(0.3f, panel.anchorMin.x, 5);
		Assert.Equal(0f, panel.offsetMin.x);
	}

	[Fact]
	public void TheDevilCircleLogsEachCollision()
	{
		StringWriter log = new StringWriter();
		TextWriter standardError = System.Console.Error;
		System.Console.SetError(log);
		// Standard error is redirected only around these commands, so the count includes only what
		// Debug.Log wrote during that second.
		Do("button 7", "wait 1");
		System.Console.SetError(standardError);
		Assert.Equal(2, Regex.Matches(log.ToString(), "Collision Occur").Count);
	}
}
