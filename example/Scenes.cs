// The two kinds of scene, built in code as the scene files would hold them (no scene is written as
// a file): the game's own classes, wired as in the editor, with blank placeholders for art and sound.
using System.Linq;
using UnityEngine;

/// <summary>
/// Host.Start hands Build to Engine.sceneBuilder. Each GameObject made here joins the scene at
/// once, and each script's Awake runs inside AddComponent, so the order of the calls below is the
/// order of those Awakes.
/// </summary>
public static class Scenes {

	public static void Build (string name) {
		// Any name other than Menu builds the same level layout.
		if (name == "Menu") {
			Menu ();
		} else {
			Level ();
		}
	}

	static GameObject Make (string name, Transform parent, float x, float y, float z = 0) {
		GameObject go = new GameObject (name);
		// The parent is set first, so x, y and z are local to it; with no parent they are world
		// coordinates.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static Sprite[] Sprites (params string[] names) {
		// Blank sprites that carry only a name, which is what Show prints for them.
		return names.Select (n => new Sprite { name = n }).ToArray ();
	}

	static void Setting (string name, Transform parent, float x, float y, string settingId) {
		GameObject go = Make (name, parent, x, y);
		go.AddComponent<SpriteRenderer> ();
		ToggleBoolSetting setting = go.AddComponent<ToggleBoolSetting> ();
		setting.settingId = settingId;
		setting.def = true;
		// Index 0 is the off sprite and 1 the on one: for Sound, that is SoundOff and then
		// SoundOn.
		setting.sprites = Sprites (name + "Off", name + "On");
	}

	// A mark on a level icon, shown (white) or hidden (clear) by its saved key.
	static void Mark (GameObject icon, string mark, string prefix, string postfix, bool lockMark) {
		// The mark is a child of the icon named icon.mark, such as <icon>.lock, placed one unit
		// nearer the camera than the icon.
		LevelIconElement element = Make (icon.name + "." + mark, icon.transform, 0, 0, -1).AddComponent<LevelIconElement> ();
		element.gameObject.AddComponent<SpriteRenderer> ();
		element.prefix = prefix;
		element.postfix = postfix;
		// The lock mark checks whether the level is available, with its colours swapped: clear
		// when enabled and white when disabled. The done and medal marks check a saved bool using
		// the map id, and are white when enabled.
		element.isNeedToUseMapId = !lockMark;
		element.checkPrefBool = !lockMark;
		element.checkLevelAvailable = lockMark;
		element.colorEnabled = lockMark ? Color.clear : Color.white;
		element.colorDisabled = lockMark ? Color.white : Color.clear;
	}

	static void Menu () {
		GameObject cam = Make ("Camera", null, 0, 0, -10);
		cam.AddComponent<Camera> ();
		MenuCamera menuCamera = cam.AddComponent<MenuCamera> ();
		menuCamera.speed = 10;
		cam.AddComponent<GoogleAnalyticsReportScene> ();
		Make ("GoogleAnalytics", null, 0, 0).AddComponent<GoogleAnalytics> ();
		GameObject music = Make ("Music", null, 0, 0);
		AudioSource source = music.AddComponent<AudioSource> ();
		music.AddComponent<BackgroundMusic> ();
		// AddComponent has already run BackgroundMusic's Awake, so instance is set by now. The
		// source plays only when this new object became the instance.
		if (BackgroundMusic.instance.gameObject == music) {
			source.Play ();
		}
		Transform levels = Make ("LevelsArea", null, 0, 0).transform;
		Transform settings = Make ("SettingsArea", null, 0, -12).transform;
		// The menu camera starts on the level grid; the settings area lies 12 units below it.
		menuCamera.target = levels;
		for (int i = 0; i < LevelController.levels.Length; i++) {
			// Four icons to a row, 2 units apart, each named after its level entry so that
			// commands find it by that name: index 0 sits at (-3, 3), 3 at (3, 3) and 4 at (-3,
			// 1).
			GameObject icon = Make (LevelController.levels[i], null, -3 + i % 4 * 2, 3 - i / 4 * 2);
			icon.AddComponent<BoxCollider2D> ();
			icon.AddComponent<SpriteRenderer> ();
			icon.AddComponent<LevelIcon> ().index = i;
			Mark (icon, "lock", "", "", true);
			Mark (icon, "done", "level_completed:", "", false);
			// Each icon ends up with eight marks: lock, done and these six medals, whose postfix
			// reads medal_brain and so on.
			foreach (string medal in new string[] { "brain", "luck", "search", "steps0", "steps1", "steps2" }) {
				Mark (icon, medal, "medal_achieved:", "medal_" + medal, false);
			}
		}
		ChangeCamTarget toSettings = Make ("ToSettings", null, 5, -3).AddComponent<ChangeCamTarget> ();
		toSettings.target = settings;
		ChangeCamTarget toLevels = Make ("ToLevels", null, 5, -9).AddComponent<ChangeCamTarget> ();
		toLevels.target = levels;
		// Only the way back to the levels has teleport set.
		toLevels.teleport = true;
		// The pause screen in the level uses the same two setting ids.
		Setting ("Sound", null, -2, -12, "enable_sound");
		Setting ("Vibration", null, 2, -12, "enable_vibration");
		Make ("Site", null, 0, -15).AddComponent<OpenURL> ();
	}

	static GuiScreen Screen (string name, Transform hud) {
		// Each screen starts 20 units above its place under the HUD at z 5, with neededPosition
		// set to (0, 0, 5).
		GuiScreen screen = Make (name, hud, 0, 20, 5).AddComponent<GuiScreen> ();
		screen.neededPosition = new Vector3 (0, 0, 5);
		return screen;
	}

	static void Offset (GameObject button, ScreenOffset.H_Align h, float xShift) {
		button.AddComponent<SpriteRenderer> ();
		ScreenOffset offset = button.AddComponent<ScreenOffset> ();
		offset.hAlign = h;
		offset.vAlign = ScreenOffset.V_Align.Top;
		offset.xShift = xShift;
		// Corner buttons sit 0.5 below the top edge, and each is shifted 0.5 inward: a left button
		// to the right, a right button to the left.
		offset.yShift = -0.5f;
	}

	static void Level () {
		// The level first, so that its Start (the level's id) runs before the buttons' Start.
		LevelController level = Make ("Level", null, 0, 0).AddComponent<LevelController> ();
		BoxCollider2D bounds = Make ("Bounds", null, 2.25f, -1.3f).AddComponent<BoxCollider2D> ();
		// The bounds, the camera and the camera's frame all share the centre (2.25, -1.3).
		bounds.size = new Vector2 (8, 7);
		GameObject cam = Make ("Camera", null, 2.25f, -1.3f, -10);
		cam.AddComponent<Camera> ();
		CameraController cameraController = cam.AddComponent<CameraController> ();
		// The frame is a second collider, 2 by 2, on the camera object itself; the external frame
		// is the 8 by 7 bounds.
		cameraController.frame = cam.AddComponent<BoxCollider2D> ();
		cameraController.frame.size = new Vector2 (2, 2);
		cameraController.externalFrame = bounds;
		cameraController.speed = 2;
		cam.AddComponent<GoogleAnalyticsReportScene> ();
		// The HUD is the camera's transform, so every HUD child moves with the camera.
		Transform hud = cam.transform;

		GuiScreen pause = Screen ("PauseScreen", hud), fall = Screen ("FallScreen", hud), touches = Screen ("TouchesScreen", hud), win = Screen ("WinScreen", hud);
		GameObject restart = Make ("Restart", hud, 0, 0, 1);
		restart.AddComponent<RestartLevel> ();
		Offset (restart, ScreenOffset.H_Align.Left, 0.5f);
		GameObject pauseButton = Make ("Pause", hud, 0, 0, 1);
		pauseButton.AddComponent<ToggleScreen> ().screen = pause;
		// The pause button is hidden while any of the four screens is active. Resume below toggles
		// the same pause screen.
		pauseButton.AddComponent<HideIfActive> ().screens = new GuiScreen[] { pause, fall, touches, win };
		Offset (pauseButton, ScreenOffset.H_Align.Right, -0.5f);
		GameObject socks = Make ("Socks", hud, -4, 0, 1);
		socks.AddComponent<SpriteRenderer> ();
		socks.AddComponent<Socks> ().start = Make ("SocksStart", hud, -4, -2, 1).transform;
		Make ("Resume", pause.transform, 0, 1).AddComponent<ToggleScreen> ().screen = pause;
		Make ("Menu", pause.transform, 0, 0).AddComponent<LoadScene> ().id = "Menu";
		Setting ("Sound", pause.transform, -1, -1, "enable_sound");
		Setting ("Vibration", pause.transform, 1, -1, "enable_vibration");
		Make ("Next", win.transform, 0, 0).AddComponent<NextLevel> ();

		level.gameOverScreenFall = fall;
		level.gameOverScreenTouches = touches;
		level.gameWinScreen = win;

		GameObject hexagon = new GameObject ("Hexagon");
		hexagon.AddComponent<HexagonController> ();
		// The hexagon is made bare, without Make, and taken out of the scene's objects, so Find,
		// Frame and Broadcast skip it; the field holds it as a template.
		Engine.KeepAsPrefab (hexagon);
		GameObject fieldObject = Make ("Field", null, 0, 0);
		FieldController field = fieldObject.AddComponent<FieldController> ();
		// A BoxCollider2D must already be on the object at this point, since the next line sets
		// its size.
		field.boxCollider = fieldObject.GetComponent<BoxCollider2D> ();
		field.boxCollider.size = new Vector2 (5.5f, 4);
		field.hexagon = hexagon;
		field.cracks = Sprites ("crack0", "crack1", "crack2", "crack3");
		field.icons = new string[] { "ice", "ground", "obstacle", "water" };
		field.trySounds = new AudioClip[] { new AudioClip { name = "iceSoft" }, new AudioClip { name = "iceHard" } };
		field.colorNoWay = Color.red;
		field.colorWay = Color.green;
		// Redraw runs only after every field above has been set.
		field.Redraw ();

		GameObject hero = Make ("Hero", null, 0, 0, -2);
		// The Animator is added first, so it is already on the object when PlayerController's
		// Awake runs inside AddComponent. Host.Frame reads its Trying flag.
		hero.AddComponent<Animator> ();
		PlayerController player = hero.AddComponent<PlayerController> ();
		player.stepsSound = hero.AddComponent<AudioSource> ();
		player.speed = 2;
		player.angularSpeed = 360;
		Stalk shadow = Make ("Shadow", null, 0, 0, -1.5f).AddComponent<Stalk> ();
		shadow.target = hero.transform;
		// The shadow follows the hero in x and y and sits half a unit behind it in z; the arrow
		// sits in front at z -3.
		shadow.x = shadow.y = true;
		LookAt arrow = Make ("Arrow", null, 2, 1, -3).AddComponent<LookAt> ();
		arrow.target = hero.transform;
		arrow.angularSpeed = 180;
	}
}
