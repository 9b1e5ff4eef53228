/*
 * Drives the game end to end through text commands. Each test class derives from Game, whose
 * constructor captures the console, resets the engine and starts the host; Run then feeds
 * space-separated commands to Host.Command and echoes every reply into the captured output. Tests
 * read state back with Get and search the captured text for reports such as sounds, vibration,
 * analytics and loaded scenes. Parallel runs are turned off because the console and the static
 * Time, Input and PlayerPrefs classes are shared by every test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>The game as the example runs it: Menu loaded, commands typed, what the stand-ins report kept.</summary>
public class Game : IDisposable {
	/// <summary>
	/// Console.Out and Console.Error are pointed at these writers, so host replies and anything
	/// else printed during a test can be searched with ToString.
	/// </summary>
	protected StringWriter output = new StringWriter (), errors = new StringWriter ();
	/// <summary>
	/// Kept so that Dispose can hand the console back once the test ends.
	/// </summary>
	TextWriter stdout = Console.Out, stderr = Console.Error;

	/// <summary>
	/// xUnit builds a new instance for each test. The console is redirected before Engine.Reset and
	/// Host.Start, so anything they print is captured too.
	/// </summary>
	public Game () {
		Console.SetOut (output);
		Console.SetError (errors);
		Engine.Reset ();
		Host.Start ();
	}

	public void Dispose () {
		Console.SetOut (stdout);
		Console.SetError (stderr);
	}

	/// <summary>
	/// Finds the object by its exact name and returns its first component of type T.
	/// </summary>
	protected static T Get<T> (string name) where T : Component {
		return GameObject.Find (name).GetComponent<T> ();
	}

	/// <summary>
	/// Splitting on single spaces means an argument such as Finish,HiddenObject must not contain a
	/// space. Echoing replies through Console puts them in output, beside the other reports.
	/// </summary>
	protected static void Run (params string[] commands) {
		foreach (string command in commands) {
			foreach (string line in Host.Command (command.Split (' '))) {
				Console.WriteLine (line);
			}
		}
	}

	/// <summary>Loads a level with the hero's Start on the ground at 0:0, lays it out, runs 1 s.</summary>
	protected static void Level (string id, params string[] layout) {
		// The hero's Start cell is laid out before the test's own layout, so layout commands for
		// other cells cannot be undone by it.
		Run ("load " + id, "set 0:0 floorType Ground", "set 0:0 poiType Start");
		Run (layout);
		// Lets the loaded level run for one second before the test acts.
		Run ("wait 1");
	}
}

public class Jobs : Game {

	[Fact]
	public void LevelMenuOpensOnlyTheFirstLevel () {
		// The first wait lets the menu set up its icons before the tap. A locked icon stays
		// disabled, shows its lock in opaque white and does not leave the Menu scene.
		Run ("wait 0.1", "tap Map002");
		Assert.False (Get<LevelIcon> ("Map002").enabled);
		Assert.Equal (Color.white, Get<SpriteRenderer> ("Map002.lock").color);
		Assert.Equal ("Menu", Application.loadedLevelName);
		Run ("tap Map001");
		Assert.Equal ("Map001", Application.loadedLevelName);
	}

	[Fact]
	public void MenuCameraMovesOrTeleportsToItsTarget () {
		// Three seconds let the camera glide down to y = -12. The tap back is checked with no
		// wait, so the camera must reach y = 0 within the tap itself.
		Run ("tap ToSettings", "wait 3");
		Assert.Equal (-12f, GameObject.Find ("Camera").transform.position.y, 3);
		Run ("tap ToLevels");
		Assert.Equal (0f, GameObject.Find ("Camera").transform.position.y, 3);
	}

	[Fact]
	public void WalkStepsOntoTheIceAndCracksIt () {
		// A step chance of 100 with randStep 0 makes the step damage certain. Two seconds cover
		// the walk, and the cell ends at hp 60 with the first crack sprite showing.
		Level ("Map001", "set 1:0 damageStepChance 100", "set 1:0 randStep 0");
		Run ("tap 1:0", "wait 2");
		HexagonController cell = Get<HexagonController> ("1:0");
		Assert.Equal (cell.transform.position.x, GameObject.Find ("Hero").transform.position.x, 1);
		Assert.Equal (1, Get<LevelController> ("Level").currentSteps);
		Assert.Equal (60, cell.hp);
		Assert.Equal ("crack1", cell.CrackSprite ().sprite.name);
		Assert.Contains ("analytics event: CellStep 100", output.ToString ());
		Assert.Contains ("sound played: iceHard", output.ToString ());
		Assert.Contains ("vibrate(1000)", output.ToString ());

		// With the hero on 1:0, tapping the distant 3:2 leaves full red on 3:2 and full green on
		// its neighbour 2:0.
		Run ("tap 3:2");
		Assert.Equal (1f, Get<SpriteRenderer> ("3:2").color.r);
		Assert.Equal (1f, Get<SpriteRenderer> ("2:0").color.g);
	}

	[Fact]
	public void LongPressTriesTheCellAndShortTapWalks () {
		// 1:0 takes no damage on the walk there, and only two tries are allowed. The first hold on
		// 2:0 counts one try, squashes the socks to half height and damages 2:0.
		Level ("Map001", "set 1:0 damageStepChance 0", "set Level limitTryes 2");
		Run ("tap 1:0", "wait 2", "hold 2:0", "wait 1");
		Assert.Equal (1, Get<LevelController> ("Level").currentTryes);
		Assert.Equal (0.5f, GameObject.Find ("Socks").transform.localScale.y);
		Assert.True (Get<HexagonController> ("2:0").hp < 100);
		Assert.Contains ("analytics event: CellTry", output.ToString ());
		// A second hold reaches the limit of two and shows TouchesScreen. A short tap after that
		// still walks onto 2:0.
		Run ("hold 2:0", "wait 1");
		Assert.True (Get<GuiScreen> ("TouchesScreen").show);
		Run ("tap 2:0", "wait 2");
		Assert.Equal ("2:0", Get<PlayerController> ("Hero").cell.name);
	}

	[Fact]
	public void HeroFallsThroughBrokenIce () {
		// At hp 5, a certain step breaks the ice. One second in, the Fall flag is set but
		// FallScreen is still hidden; it only shows after three more seconds.
		Level ("Map001", "set 1:0 hp 5", "set 1:0 damageStepChance 100", "set 1:0 randStep 0");
		Run ("tap 1:0", "wait 1");
		Assert.True (Get<Animator> ("Hero").GetBool ("Fall"));
		Assert.False (Get<GuiScreen> ("FallScreen").show);
		Run ("wait 3");
		Assert.True (Get<GuiScreen> ("FallScreen").show);

		// A hero without an Animator walks, steps and falls all the same.
		Level ("Map001", "set 1:0 hp 5", "set 1:0 damageStepChance 100", "set 1:0 randStep 0");
		// With the Animator removed, the fall screen must still appear, and no exception text may
		// reach the captured error stream.
		Get<PlayerController> ("Hero").animator = null;
		Run ("tap 1:0", "wait 4");
		Assert.True (Get<GuiScreen> ("FallScreen").show);
		Assert.DoesNotContain ("Exception", errors.ToString ());
	}

	[Fact]
	public void FinishSavesMedalsAndOpensTheNextIcon () {
		// A ground Finish next to Start ends the level in one step. The win saves completion and
		// the brain medal, but not luck.
		Level ("Map001", "set 1:0 floorType Ground", "set 1:0 poiType Finish");
		Run ("tap 1:0", "wait 2");
		Assert.True (Get<GuiScreen> ("WinScreen").show);
		Assert.True (LevelController.IsCompleted ("Map001"));
		Assert.True (LevelController.GetMedal ("Map001medal_brain"));
		Assert.False (LevelController.GetMedal ("Map001medal_luck"));
		// Back on the menu, the done and steps0 marks are opaque and the luck mark stays clear.
		// Map002, locked in a fresh game, now opens.
		Run ("tap Menu", "wait 0.1");
		Assert.Equal (Color.white, Get<SpriteRenderer> ("Map001.done").color);
		Assert.Equal (Color.white, Get<SpriteRenderer> ("Map001.steps0").color);
		Assert.Equal (Color.clear, Get<SpriteRenderer> ("Map001.luck").color);
		Run ("tap Map002");
		Assert.Equal ("Map002", Application.loadedLevelName);
	}

	[Fact]
	public void LevelButtonsLoadTheirScenes () {
		Run ("tap Site");
		Assert.Contains ("url opened: https://studio.example/", output.ToString ());
		Level ("Map002");
		Run ("tap Restart");
		// Restart loads the same scene again, so the load report appears twice with the analytics
		// report between them.
		Assert.Contains ("scene loaded: Map002\nanalytics screen: Map002\nscene loaded: Map002", output.ToString ());
		Run ("tap Next");
		// Next follows the play order, which goes from Map002 straight to Map004.
		Assert.Equal ("Map004", Application.loadedLevelName);
		Run ("load Map000", "wait 0.1");
		// Map000 is last in the play order, so its scene has no Next button.
		Assert.Null (GameObject.Find ("Next"));
		Run ("tap Menu");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void ScreensToggleAndTheHudKeepsToTheCorners () {
		Level ("Map001");
		// Pausing shows PauseScreen and hides the Pause button itself; Resume reverses both.
		Run ("tap Pause", "wait 0.1");
		Assert.True (Get<GuiScreen> ("PauseScreen").show);
		Assert.False (Get<SpriteRenderer> ("Pause").enabled);
		Run ("tap Resume", "wait 0.1");
		Assert.False (Get<GuiScreen> ("PauseScreen").show);
		Assert.True (Get<SpriteRenderer> ("Pause").enabled);
		Camera cam = Get<Camera> ("Camera");
		// The Restart button sits half a unit in from the top-left corner of the camera's view,
		// which spans orthographicSize * aspect each side of the centre.
		Vector3 corner = cam.transform.position + new Vector3 (-cam.orthographicSize * cam.aspect + 0.5f, cam.orthographicSize - 0.5f, 0);
		Assert.Equal (corner.x, GameObject.Find ("Restart").transform.position.x, 3);
		Assert.Equal (corner.y, GameObject.Find ("Restart").transform.position.y, 3);
	}

	[Fact]
	public void SettingsTurnSoundAndVibrationOff () {
		// The wait lets the menu start first. Turning sound off is stored as 0 under enable_sound,
		// swaps the button sprite and mutes the music.
		Run ("wait 0.1", "tap Sound", "tap Vibration", "wait 0.1");
		Assert.Equal (0, PlayerPrefs.GetInt ("enable_sound"));
		Assert.Equal ("SoundOff", Get<SpriteRenderer> ("Sound").sprite.name);
		Assert.True (Get<AudioSource> ("Music").mute);
		Level ("Map001", "set 1:0 damageStepChance 100");
		Run ("load Menu", "wait 0.1");
		// Going from the menu to a level and back leaves a single BackgroundMusic, so the music
		// object is not duplicated.
		Assert.Single (GameObject.FindObjectsOfType (typeof (BackgroundMusic)));
		Level ("Map001", "set 1:0 damageStepChance 100");
		// The settings still hold in a later level: the step is counted, but no ice sound and no
		// vibration are reported.
		Run ("tap 1:0", "wait 2");
		Assert.Equal (1, Get<LevelController> ("Level").currentSteps);
		Assert.DoesNotContain ("iceHard", output.ToString ());
		Assert.DoesNotContain ("vibrate(", output.ToString ());
	}

	[Fact]
	public void LevelCameraFitsTheBoundsFollowsTheHeroAndMapsThePointer () {
		Level ("Map001", "set 0:1 floorType Ground", "set 0:2 floorType Ground");
		Camera cam = Get<Camera> ("Camera");
		// With three ground cells in a column, the level camera fits its bounds at an orthographic
		// size of 2.4.
		Assert.Equal (2.4f, cam.orthographicSize, 3);
		Run ("tap 0:1", "wait 2", "tap 0:2", "wait 3");
		// After two walks down the column, the camera has followed the hero to a y between -2.4
		// and -2.3, and the shadow keeps the hero's height.
		Assert.InRange (cam.transform.position.y, -2.4f, -2.3f);
		Assert.Equal (GameObject.Find ("Hero").transform.position.y, GameObject.Find ("Shadow").transform.position.y, 3);
		Input.mouseHeld = true;
		// A pointer at the right edge, halfway up the 800 by 480 screen, must map to the right
		// edge of the camera's view at the camera's own height.
		Input.mousePosition = new Vector3 (Screen.width, Screen.height / 2, 0);
		Vector2 pointer = Get<CameraController> ("Camera").MousePosition ();
		Assert.Equal (cam.transform.position.x + cam.orthographicSize * cam.aspect, pointer.x, 3);
		Assert.Equal (cam.transform.position.y, pointer.y, 3);
		Vector3 toHero = GameObject.Find ("Hero").transform.position - GameObject.Find ("Arrow").transform.position;
		// The arrow's z rotation equals angleTo of the vector from the arrow to the hero, checked
		// to whole degrees.
		Assert.Equal (Utils.angleTo (toHero), GameObject.Find ("Arrow").transform.eulerAngles.z, 0);
	}

	[Fact]
	public void EveryScenesReportsItselfToAnalytics () {
		Run ("wait 0.1", "load Map003", "wait 0.1");
		// The menu reports itself before the next scene loads, and each new scene reports only
		// after its load line.
		Assert.Contains ("analytics screen: Menu\nscene loaded: Map003\nanalytics screen: Map003", output.ToString ());
	}

	[Fact]
	public void FieldBuildsItsGridAndDrawsItsGizmos () {
		// A comma-separated poiType gives 0:1 two points of interest. Map001's field holds 12
		// cells, and each cell collider is a six-point hexagon.
		Level ("Map001", "set 0:1 poiType Finish,HiddenObject");
		Assert.Equal (12, GameObject.Find ("Field").transform.childCount);
		Assert.NotNull (GameObject.Find ("3:2"));
		Assert.Equal (6, Get<PolygonCollider2D> ("3:2").path.Length);
		Run ("gizmos");
		Assert.Contains ("gizmo icon: ground.png at (0.0, 0.0, -1.0)\ngizmo icon: start.png", output.ToString ());
		Assert.Contains ("gizmo icon: finish.png at (0.0, -1.7, -1.1)\ngizmo icon: hidden.png", output.ToString ());
		Assert.Contains ("gizmo cube: RGBA(0.000, 1.000, 0.000, 1.000) at (0.0, -4.5, -2.0) size (1.0, 0.1, 0.1)", output.ToString ());

		// A fading highlight is partly visible after 0.04 s and fully clear after a further 0.1 s.
		HexagonController cell = Get<HexagonController> ("1:0");
		cell.HighLightColor (Color.green, true);
		Run ("wait 0.04");
		Assert.InRange (Get<SpriteRenderer> ("1:0").color.a, 0.1f, 0.6f);
		Run ("wait 0.1");
		Assert.Equal (Color.clear, Get<SpriteRenderer> ("1:0").color);

		// In the editor, one 0.02 s frame with isNeedToRedraw set rebuilds the field. The field
		// collider is re-centred, and 0:0 goes back to Ice, undoing the layout's Ground.
		Application.isEditor = true;
		Run ("set Field isNeedToRedraw true", "wait 0.02");
		Assert.Equal (new Vector2 (2.75f, -2f).ToString (), Get<BoxCollider2D> ("Field").center.ToString ());
		Assert.Equal (HexagonController.FloorType.Ice, Get<HexagonController> ("0:0").floorType);
	}
}
