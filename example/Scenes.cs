/*
 * Builds in code every scene, prefab and resource the game scripts look up, with the fields and
 * wiring they expect. Register runs once before the first load: it names the layers, builds the
 * GameController, adds one Level_n resource per level, and registers a builder for each scene
 * (Start, Menu, Levels, Game, Unloader) that runs when that scene loads. Each GUI scene goes
 * through Scene, which sets the static menu and clears made, runs the scene's builder, then hands
 * the Menu every Button made in between. Fields the scripts keep private are filled by reflection
 * through Set and Field.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part, in the plainest form: the project's layers, the scenes in build order with the
/// objects and wiring that the scripts look up, and the prefabs and resources. Art and sound are
/// blank named placeholders. The GUI of each scene lies around (0, 15, 0), seen by an orthographic
/// camera; the sling and the level lie around (0, -100, 0), seen by the main camera.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Layer numbers that index Engine.layers and build masks as 1 &lt;&lt; layer; for example 1
	/// &lt;&lt; Surface is 2048.
	/// </summary>
	public const int Web = 8, Gui = 9, Sling = 10, Surface = 11, SpiderLayer = 12;
	/// <summary>
	/// Offset of the sling and the level, well below the GUI around y 15, so the two cameras see
	/// separate groups.
	/// </summary>
	static readonly Vector3 G = new Vector3(0, -100, 0);
	/// <summary>
	/// Menu of the scene being built; Button reads it, so Scene sets it before the scene's builder
	/// runs.
	/// </summary>
	static Menu menu;
	/// <summary>
	/// Buttons made for the current scene: cleared at the start of Scene, copied into menu.buttons
	/// at its end, and trimmed by Prefab for buttons that belong to prefabs.
	/// </summary>
	static List<Button> made = new List<Button>();

	public static void Register(bool leap) {
		Engine.layers[Web] = "Web";
		Engine.layers[Gui] = "GUI";
		Engine.layers[Sling] = "Sling";
		Engine.layers[Surface] = "Surface";
		Engine.layers[SpiderLayer] = "Spider";
		// The controller is built once, at registration, not per scene load; the Start scene's
		// builder hands this same object to its ControllerGenerator through the gc field.
		GameController gc = Controller(leap);
		// Levels number from 1 up to maxLevelCount inclusive, which is the GameController's own
		// value since nothing here sets it; with 3 this adds Level_1, Level_2 and Level_3.
		for (int n = 1; n <= gc.maxLevelCount; n++) {
			Engine.AddResource("Levels/Prefabs/Level_" + n, Level(n));
		}
		// These lambdas run later, at each load of their scene, and capture leap and gc from this
		// call.
		Engine.AddScene("Start", () => Set(Make("ControllerGenerator", null, Vector3.zero).AddComponent<ControllerGenerator>(), "gc", gc));
		Engine.AddScene("Menu", () => Scene(leap, MainMenu));
		Engine.AddScene("Levels", () => Scene(leap, Levels));
		Engine.AddScene("Game", () => Scene(leap, Game));
		Engine.AddScene("Unloader", () => Make("Unloader", null, Vector3.zero).AddComponent<UnloadAssets>());
	}

	static GameController Controller(bool leap) {
		GameObject root = Make("GameController", null, Vector3.zero);
		AudioSource music = root.AddComponent<AudioSource>();
		music.clip = Clip("Music");
		music.loop = true;
		GameController gc = root.AddComponent<GameController>();
		gc.isMouseControll = !leap;
		// One entry more than maxLevelCount, each set to 2, so a level number from 1 to
		// maxLevelCount is a valid index; with 3 levels the array has 4 entries.
		gc.halpCunts = new int[gc.maxLevelCount + 1];
		for (int i = 0; i < gc.halpCunts.Length; i++) {
			gc.halpCunts[i] = 2;
		}
		// Every layer bit except Web's: ~(1 << 8) clears only bit 8.
		gc.spiderWeb = ~(1 << Web);
		gc.kreluDzayn = Clip("Success");
		gc.krveluDzayn = Clip("Failure");
		GameObject check = Make("CheckSphere", null, Vector3.zero);
		// The check mark is a child at scale 0.05 whose renderer starts disabled.
		Show(Make("CheckMark", check.transform, Vector3.zero, 0.05f), "CheckMark").enabled = false;
		gc.checkSphere = Engine.Prefab(check);
		// The loading screen hangs under the controller at y 15, the height the GUI cameras look
		// at.
		Transform holder = Make("Loading", root.transform, new Vector3(0, 15, 0)).transform;
		// The Preloader's panel sits at local z -5, behind PreloaderPlane at -4.9, and both lie in
		// front of PreloaderCamera at -10.
		GameObject loading = Make("Preloader", holder, new Vector3(0, 0, -5), 1, Gui);
		loading.transform.localScale = new Vector3(80, 40, 0.1f);
		Show(loading, "Loading0");
		Preloader preloader = loading.AddComponent<Preloader>();
		preloader.col = loading.AddComponent<BoxCollider>();
		// Fifteen frames named Loading0 to Loading14; the panel's own material starts on Loading0.
		preloader.textures = new Texture2D[15];
		for (int i = 0; i < 15; i++) {
			preloader.textures[i] = Tex("Loading" + i);
		}
		preloader.plane = Show(Make("PreloaderPlane", holder, new Vector3(0, 0, -4.9f)), "LoadingBack");
		preloader.cam = Make("PreloaderCamera", holder, new Vector3(0, 0, -10)).AddComponent<Camera>();
		preloader.cam.orthographic = true;
		Set(gc, "preloader", preloader);
		Engine.Prefab(root);
		return gc;
	}

	/// <summary>Builds a scene's GUI camera and Menu, then the rest, then hands the Menu its buttons.</summary>
	static void Scene(bool leap, System.Action<Transform> build) {
		// Clearing first keeps the previous scene's buttons out of this Menu.
		made.Clear();
		// GUI camera at (0, 15, -10); GuiObjects at local z 10.5 puts GUI children at world z 0.5,
		// in front of it.
		GameObject cam = Make("GuiCamera", null, new Vector3(0, 15, -10), 1, Gui);
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		Transform gui = Make("GuiObjects", cam.transform, new Vector3(0, 0, 10.5f)).transform;
		// menu must be set here, before build runs, because every Button call copies it into the
		// new button.
		menu = Make("Menu", null, Vector3.zero).AddComponent<Menu>();
		menu.guiCamera = camera;
		Set(menu, "editorWidth", 1024f);
		Set(menu, "editorHeight", 576f);
		Set(menu, "editorOrthographicSize", 16f);
		Set(menu, "guiObjects", gui);
		// The Leap controller, the finger marker prefab and the not-connected notice exist only in
		// Leap mode.
		if (leap) {
			LeapController lc = Make("LeapController", null, Vector3.zero).AddComponent<LeapController>();
			GameObject finger = Make("LeapFinger", null, Vector3.zero);
			finger.transform.rotation = Quaternion.Euler(-90, 0, 0);
			LeapFinger marker = finger.AddComponent<LeapFinger>();
			marker.whiteRen = Show(finger, "Finger0");
			marker.whiteTextures = new[] { Tex("Finger0"), Tex("Finger1"), Tex("Finger2"), Tex("Finger3") };
			lc.leapFingerPrefab = Engine.Prefab(finger).transform;
			GameObject mesh = Make("NotConnected", gui, new Vector3(0, 0, -3), 1, Gui);
			mesh.transform.localScale = new Vector3(30, 8, 0.1f);
			mesh.AddComponent<BoxCollider>();
			// The cast holds because Show always adds a MeshRenderer.
			lc.isConnectedMesh = (MeshRenderer)Show(mesh, "NotConnected");
		}
		// Order matters: buttons made by build are collected on the next line, and any made after
		// it would never reach menu.buttons.
		build(gui);
		menu.buttons = made.ToArray();
	}

	static void MainMenu(Transform gui) {
		Button("Play", gui, 0, 6, menu, "Play");
		Window window = Make("Window", gui, new Vector3(0, 0, -1)).AddComponent<Window>();
		Renderer panel = Show(Make("WindowPanel", window.transform, Vector3.zero), "QuitWindow");
		panel.transform.localScale = new Vector3(30, 16, 0.1f);
		// Close fires on release and Quit on click, where Button's default is on press.
		Button3D close = Button("Close", window.transform, -6, -4, window, "Close");
		close.DefaultOption = ButtonOption.Up;
		Button3D quit = Button("Quit", window.transform, 6, -4, window, "Quit");
		quit.DefaultOption = ButtonOption.Click;
		Set(window, "ren", new[] { panel, close.renderer, quit.renderer });
		Set(window, "col", new[] { close.collider, quit.collider });
		Set(menu, "window", window);
		DestroySplash splash = Tutorial(gui);
		splash.gameObject.AddComponent<HideTutorial>();
		Text("Title", gui, 0, 12, "Spiders and webs", false).gameObject.AddComponent<TextHide>();
		Text("Subtitle", gui, 0, 10, "Shoot the spiders through the webs", false).gameObject.AddComponent<TextHide>();
		// The list's open button and its three items all start at (-20, 12); Enum is given the
		// step (0, -2.5, 0) between them.
		Button3D open = Button("ListOpen", gui, -20, 12, null, "");
		Button3D[] items = { Button("Item1", gui, -20, 12, null, ""), Button("Item2", gui, -20, 12, null, ""), Button("Item3", gui, -20, 12, null, "") };
		// No System namespace is imported here, so Enum names the game's component, not
		// System.Enum.
		Enum list = Make("List", gui, Vector3.zero).AddComponent<Enum>();
		list.menu = menu;
		Set(list, "openButton", open);
		open.SendTime = 0.1f;
		Set(list, "buttons", items);
		Set(list, "slider", Show(Make("ListSlider", gui, new Vector3(-20, 7, 0.2f)), "ListBack").transform);
		Set(list, "vint", Show(Make("ListScrew", gui, new Vector3(-23, 12, 0)), "Screw").transform);
		Set(list, "step", new Vector3(0, -2.5f, 0));
		Set(list, "move", Vector3.zero);
		menu.enums = new[] { list };
		// The knob starts at (10, -10), halfway along the track from SliderStart at (0, -10) to
		// SliderEnd at (20, -10).
		Slider3D slider = Make("Slider", gui, Vector3.zero).AddComponent<Slider3D>();
		slider.button = Button("SliderKnob", gui, 10, -10, null, "");
		slider.button.SendTime = 0;
		slider.startPoint = Make("SliderStart", gui, new Vector3(0, -10, 0)).transform;
		slider.endPoint = Make("SliderEnd", gui, new Vector3(20, -10, 0)).transform;
		slider.maxValue = 100;
		slider.format = "0";
		slider.text = Text("SliderValue", gui, 10, -7, "");
	}

	static void Levels(Transform gui) {
		for (int n = 1; n <= ControllerGenerator.gameController.maxLevelCount; n++) {
			// Four levels a row, 9 apart across and 6.5 apart down; for n = 6, (6-1)%4 = 1 gives x
			// = -15 and (6-1)/4 = 1 by integer division gives y = 2.5.
			Loadgame level = Make("Loadgame" + n, gui, new Vector3(-24 + 9 * ((n - 1) % 4), 9 - 6.5f * ((n - 1) / 4), 0)).AddComponent<Loadgame>();
			level.LeveleNumber = n;
			Button("Level" + n, level.transform, 0, 0, level, "GetLoadGame");
			level.levelNumber = Text("Number" + n, level.transform, 0, 0.5f, "");
			Renderer[] stars = new Renderer[3];
			for (int k = 0; k < 3; k++) {
				// Three stars at x -1, 0 and 1, just below the level's number.
				stars[k] = Show(Make("Star" + n + "_" + k, level.transform, new Vector3(k - 1, -1.2f, -0.2f)), "Star");
			}
			Set(level, "stars", stars);
			Button3D blocked = Button("Blocked" + n, level.transform, 0, 0, level, "OnBlocked");
			// The blocked cover lies at z -0.4, in front of the level's own button at z 0.
			blocked.transform.localPosition = new Vector3(0, 0, -0.4f);
			Set(level, "blocked", blocked.renderer);
		}
		StarTotalCount total = Make("Total", gui, Vector3.zero).AddComponent<StarTotalCount>();
		total.StarsCounts = Text("TotalStars", gui, 20, 4, "");
		Button3D share = Button("Share", gui, 20, -4, total, "GetFacebook");
		total.rends = new[] { share.renderer };
		total.colids = new[] { share.collider };
	}

	static void Game(Transform gui) {
		// Same place as RopeCamera in Shooting, so both cameras see the sling alike.
		GameObject cam = Make("MainCamera", null, G + new Vector3(0, 0.1f, -0.7f));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// GuiCamera goes on the GUI camera object itself, the parent of GuiObjects.
		GuiCamera texts = gui.parent.gameObject.AddComponent<GuiCamera>();
		texts.BestSetText = Text("BestScore", gui, -18, 14, "");
		texts.ScoreText = Text("Score", gui, 0, 14, "");
		texts.StarsText = Text("Stars", gui, 18, 14, "");
		texts.ScoreText.gameObject.AddComponent<TextHide>();
		texts.StarsText.gameObject.AddComponent<TextHide>();
		Button("Reload", gui, 24, 13, menu, "Reload");
		Button("GoMenu", gui, 24, 9, menu, "GoMenu");
		Make("LevelLoader", null, Vector3.zero).AddComponent<LevelLoader>();
		GameObject ambience = Make("Ambience", null, Vector3.zero);
		ambience.AddComponent<AudioSource>().clip = Clip("Wind");
		ambience.AddComponent<ChangeVolume>();
		Shooting();
		// The pause table starts at x 60, outside the GUI camera's view, and firstPosition holds
		// that same 60.
		Table table = Make("Table", gui, new Vector3(60, 0, -0.5f)).AddComponent<Table>();
		Set(table, "firstPosition", 60f);
		table.menu = menu;
		Show(Make("TablePanel", table.transform, Vector3.zero), "Table").transform.localScale = new Vector3(24, 18, 0.1f);
		table.txtRend = Text("TableText", table.transform, 0, 5, "Pause").renderer;
		table.buttonClose = Button("Close", table.transform, 9, 7, table, "Close");
		Button3D sound = Button("Sound", table.transform, -6, 0, null, "");
		sound.SwitchOnTexture = Tex("SoundOn");
		sound.SwitchOffTexture = Tex("SoundOff");
		// Clears the DefaultTexture that Button set, so only the on and off textures remain.
		Set(sound, "DefaultTexture", null);
		Set(table, "soundSwitchButton", sound);
		Set(table, "getInfo", Button("Info", table.transform, 6, 0, null, ""));
		Button("Levels", table.transform, -6, -5, table, "GoToLevels");
		Set(table, "buttonGoNext", Button("Next", table.transform, 6, -5, table, "GoNextLevel"));
		Button("Pause", gui, -24, 9, table, "Pause");
		Button("Hint", gui, -24, 5, table, "TryMinus").DefaultOption = ButtonOption.Pressed;
		table.TryCount = Text("HintCount", gui, -20, 5, "");
		GameObject help = Make("HelpText", null, new Vector3(0, 15, 0));
		HelpText helpText = help.AddComponent<HelpText>();
		helpText.txt = Text("HelpLines", help.transform, 0, 4, "");
		// The help and completion buttons live in prefabs, so Prefab takes them out of this
		// scene's menu.buttons.
		helpText.help = Prefab(Button("HelpClose", help.transform, 0, -8, helpText, "Close"));
		Set(table, "HalpPrefab", Engine.Prefab(help).transform);
		GameObject end = Make("GameComplite", null, new Vector3(0, 15, 0));
		GameComplite complete = end.AddComponent<GameComplite>();
		complete.txt = Text("CompliteText", end.transform, 0, 3, "");
		complete.buttonInfo = Prefab(Button("CompliteClose", end.transform, 0, -6, complete, "Close"));
		table.ComplitePrefab = Engine.Prefab(end).transform;
		// In game the tutorial starts hidden and the Help button is handed to it through
		// ButtonTutorial.
		DestroySplash splash = Tutorial(gui);
		splash.inGame = true;
		splash.GetComponent<Renderer>().enabled = false;
		splash.ButtonTutorial = Button("Help", gui, -24, 1, splash, "GetStart").gameObject;
	}

	/// <summary>The sling, the surface that a pull drags over, the rope, and the shooter with its spiders.</summary>
	static void Shooting() {
		Transform pivotBase = Make("PivotBase", null, G).transform;
		// The base turns -90 degrees about y and the pivot +90 back, so the pivot starts with no
		// net rotation in the world.
		pivotBase.rotation = Quaternion.Euler(0, -90, 0);
		Transform pivot = Make("ShooterPivot", pivotBase, Vector3.zero).transform;
		pivot.localRotation = Quaternion.Euler(0, 90, 0);
		Shooter shooter = Make("Shooter", null, G).AddComponent<Shooter>();
		shooter.ShooterPivot = pivot;
		Show(Make("Sling", shooter.transform, Vector3.zero, 0.08f, Sling), "Sling").gameObject.AddComponent<BoxCollider>();
		shooter.paths = new[] { Make("PathLeft", null, G + new Vector3(-0.4f, 0, 0.2f)).transform, Make("PathRight", null, G + new Vector3(0.4f, 0, 0.2f)).transform };
		Spider spider = Spider();
		// The same Spider prefab fills all three slots.
		shooter.spiders = new[] { spider, spider, spider };
		Set(shooter, "force", 2.5f);
		shooter.maxSpeed = 1;
		// A thin box just below G on the Surface layer; RopeController's ropeTake mask holds only
		// this layer.
		GameObject surface = Make("Surface", null, G + new Vector3(0, -0.005f, -0.25f), 1, Surface);
		surface.transform.localScale = new Vector3(1, 0.01f, 0.7f);
		surface.AddComponent<BoxCollider>();
		Camera ropeCamera = Make("RopeCamera", null, G + new Vector3(0, 0.1f, -0.7f)).AddComponent<Camera>();
		RopeController rc = Make("RopeController", null, G).AddComponent<RopeController>();
		rc.mainCamera = ropeCamera;
		// Sling and Spider bits: (1 << 10) | (1 << 12) is 1024 + 4096 = 5120.
		rc.ropIgnore = 1 << Sling | 1 << SpiderLayer;
		rc.ropeTake = 1 << Surface;
		rc.shooter = shooter;
		rc.ShooterPivot = pivot;
		Rope rope = Make("Rope", null, G).AddComponent<Rope>();
		// Three nodes: the left post, the shooter, the right post, so the rope runs through the
		// shooter.
		rope.nodes = new[] { Make("PostLeft", null, G + new Vector3(-0.12f, 0.02f, 0.05f)).transform, shooter.transform, Make("PostRight", null, G + new Vector3(0.12f, 0.02f, 0.05f)).transform };
		rope.ropeGroup = Make("RopeJoints", rope.transform, Vector3.zero).transform;
		// Nine joints 0.03 apart, from x -0.12 for i = 0 to 0.12 for i = 8, the posts' x values.
		for (int i = 0; i < 9; i++) {
			Make("Joint" + i, rope.ropeGroup, new Vector3(0.03f * i - 0.12f, 0, 0));
		}
		rope.parent = rope.ropeGroup;
		rope.smooth = true;
		rope.fixTwoSides = true;
		rope.chainsOrient = (int)Orient.right;
		rope.meshRenderer = rope.gameObject.AddComponent<SkinnedMeshRenderer>();
		rope.meshRenderer.sharedMesh = new Mesh { name = "Rope" };
		rope.meshRenderer.sharedMaterial.mainTexture = Tex("Rope");
	}

	static Spider Spider() {
		GameObject go = Make("Spider", null, Vector3.zero, 0.06f, SpiderLayer);
		Show(go, "Spider");
		Spider spider = go.AddComponent<Spider>();
		spider.allAnimation = go.AddComponent<Animation>();
		spider._collider = go.AddComponent<SphereCollider>();
		go.AddComponent<Rigidbody>().mass = 0.1f;
		spider.astghiks = new[] { Clip("StarSound1"), Clip("StarSound2") };
		spider.astghik = Clip("HoleSound");
		spider.pautinainKpneluDzayn = Clip("WebSound");
		spider.kpneluDzayn = new[] { Clip("HitSound") };
		spider.qaylel = Clip("WalkSound");
		spider.trneluDzayn = new[] { Clip("FlySound") };
		spider.rezinQashel = Clip("RubberSound");
		spider.enkneluDzayn = Clip("FallSound");
		// Sixteen entries, each 1.
		spider.Sqales = new float[16];
		for (int i = 0; i < 16; i++) {
			spider.Sqales[i] = 1;
		}
		spider.Stars_Rotate = Engine.Prefab(Show(Make("StarsRotate", null, Vector3.zero, 0.05f), "StarsRotate").gameObject).transform;
		GameObject track = Make("Trail", null, Vector3.zero);
		Show(track, "Trail");
		track.AddComponent<TrackControll>();
		spider.trackPrefab = Engine.Prefab(track).transform;
		Engine.Prefab(go);
		return spider;
	}

	/// <summary>A web with three holes, each with its star, and the level's decorations.</summary>
	static GameObject Level(int n) {
		GameObject level = Make("Level_" + n, null, G);
		// Web and holes share the Web layer, the one bit the controller's spiderWeb mask leaves
		// out.
		GameObject web = Make("Web", level.transform, new Vector3(0, 0.8f, 3), 1, Web);
		web.transform.localScale = new Vector3(3, 3, 0.05f);
		web.tag = "SpidersWeb";
		Show(web, "Web").gameObject.AddComponent<BoxCollider>();
		GameObject star = Make("Star", null, Vector3.zero, 0.3f);
		Star s = star.AddComponent<Star>();
		s.blu = Tex("StarBlue");
		s.anim = star.AddComponent<Animation>();
		s.rend = Show(star, "StarGold");
		Engine.Prefab(star);
		// Three holes 0.6 apart at y 1.2, in the web's plane at z 3.
		Vector3[] holes = { new Vector3(-0.6f, 1.2f, 3), new Vector3(0, 1.2f, 3), new Vector3(0.6f, 1.2f, 3) };
		for (int k = 0; k < holes.Length; k++) {
			GameObject hole = Make("Hole" + (k + 1), level.transform, holes[k], 1, Web);
			hole.transform.localScale = new Vector3(0.3f, 0.3f, 0.4f);
			hole.tag = "SpidersShel";
			Show(hole, "Hole").gameObject.AddComponent<BoxCollider>();
			CalculateScore score = hole.AddComponent<CalculateScore>();
			// Each hole scores 100 and shares the one Star prefab.
			score.Score = 100;
			score.starPrefab = star.transform;
		}
		GameObject ground = Make("Ground", level.transform, new Vector3(0, -0.7f, 1.6f));
		ground.transform.localScale = new Vector3(3, 0.2f, 2.6f);
		Show(ground, "Ground").gameObject.AddComponent<BoxCollider>();
		GameObject comp = Make("Comp", level.transform, new Vector3(0.6f, -0.4f, 1.5f), 0.4f);
		comp.AddComponent<BoxCollider>();
		comp.AddComponent<Light>().enabled = false;
		Comp c = comp.AddComponent<Comp>();
		Texture2D off = Tex("CompOff");
		Set(c, "tex1", off);
		Set(c, "tex2", Tex("CompOn"));
		Set(c, "parent", Show(Make("CompScreen", comp.transform, Vector3.zero), "CompOff").gameObject);
		Set(c, "diskBone", Make("Disk", comp.transform, Vector3.up).transform);
		LvacqiMeqena machine = Make("Machine", level.transform, new Vector3(-1, -0.4f, 2)).AddComponent<LvacqiMeqena>();
		AudioSource sound = machine.gameObject.AddComponent<AudioSource>();
		sound.clip = Clip("MachineSound");
		sound.loop = true;
		sound.playOnAwake = false;
		Set(machine, "door", Show(Make("Door", machine.transform, Vector3.zero), "Door").transform);
		Set(machine, "baraban", Show(Make("Drum", machine.transform, Vector3.up), "Drum").transform);
		Set(machine, "angle2", 80f);
		Set(machine, "speeds", new[] { 5f, 9f, 15f });
		return Engine.Prefab(level);
	}

	/// <summary>
	/// Builds the full-screen tutorial panel, 57 by 32, with a collider, its splash and two
	/// tutorial pages.
	/// </summary>
	static DestroySplash Tutorial(Transform gui) {
		GameObject tutorial = Make("Tutorial", gui, new Vector3(0, 0, -2), 1, Gui);
		tutorial.transform.localScale = new Vector3(57, 32, 0.1f);
		tutorial.AddComponent<BoxCollider>();
		DestroySplash splash = tutorial.AddComponent<DestroySplash>();
		splash.stTex = Tex("Splash");
		splash.tutorials = new[] { Tex("Tutorial1"), Tex("Tutorial2") };
		Show(tutorial, "Splash");
		return splash;
	}

	/// <summary>
	/// Parent is set before localPosition, so the position is relative to the parent, or to the
	/// world when parent is null; scale is uniform.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 position, float scale = 1, int layer = 0) {
		GameObject go = new GameObject(name);
		go.layer = layer;
		go.transform.parent = parent;
		go.transform.localPosition = position;
		go.transform.localScale = Vector3.one * scale;
		return go;
	}

	/// <summary>
	/// Adds a MeshRenderer and gives its material a blank texture named after the art it stands
	/// for.
	/// </summary>
	static Renderer Show(GameObject go, string texture) {
		Renderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial.mainTexture = Tex(texture);
		return r;
	}

	static TextMesh Text(string name, Transform parent, float x, float y, string text, bool shown = true) {
		// Text sits at local z -0.2, in front of its parent, on the GUI layer; shown false
		// disables only its renderer, as for Title and Subtitle.
		GameObject go = Make(name, parent, new Vector3(x, y, -0.2f), 1, Gui);
		go.AddComponent<MeshRenderer>().enabled = shown;
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>A button of the scene's Menu, with its sounds and a pressed texture.</summary>
	static Button3D Button(string name, Transform parent, float x, float y, Component target, string message) {
		// Every button gets a 7 by 3 collider, textures named after it and after it plus Pressed,
		// one click sound for both press and release, and a place in made.
		GameObject go = Make(name, parent, new Vector3(x, y, 0), 1, Gui);
		go.transform.localScale = new Vector3(7, 3, 0.2f);
		go.AddComponent<BoxCollider>();
		Show(go, name);
		AudioSource click = go.AddComponent<AudioSource>();
		click.clip = Clip("Click");
		Button3D button = go.AddComponent<Button3D>();
		button.menu = menu;
		button.ButtonName = name;
		button.MessageObject = target;
		button.Message = message;
		button.DefaultOption = ButtonOption.Down;
		Set(button, "Down", click);
		Set(button, "Up", click);
		Set(button, "DefaultTexture", Tex(name));
		Set(button, "ClickedTexture", Tex(name + "Pressed"));
		made.Add(button);
		return button;
	}

	/// <summary>A button of a prefab: the script that instantiates it hands it the Menu.</summary>
	static Button3D Prefab(Button3D button) {
		// Detaches the button from the scene's Menu and from made, so the Menu is not handed a
		// button inside a prefab.
		button.menu = null;
		made.Remove(button);
		return button;
	}

	static Texture2D Tex(string name) {
		return new Texture2D { name = name };
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>Sets a field as the engine's loader does, private ones too.</summary>
	static void Set(object target, string field, object value) {
		Field(target, field).SetValue(target, value);
	}

	static FieldInfo Field(object target, string field) {
		// Walks from the runtime type up through its base types, since GetField with NonPublic
		// does not return private fields declared on a base class.
		for (System.Type t = target.GetType(); ; t = t.BaseType) {
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) {
				return f;
			}
		}
	}
}
