// The start: it does the engine's part for the game's scripts. It builds the game's one scene in code, as the
// Unity scene holds it, registers it as "MainMenu", runs frames of 1/30 s and takes typed commands, one a line;
// after each it prints what the screen shows.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class TapGame
{
	/// <summary>
	/// Simulated seconds per Host.Frame, and every frame that Start and Command run uses it, so 30
	/// frames make one second of game time while Time.timeScale stays 1.
	/// </summary>
	public const float FrameTime = 1 / 30f;
	/// <summary>The title's layer, which TouchInput ignores.</summary>
	public const int TitleLayer = 8;
	public const string Usage = "commands: tap [x y] | wait S | back | background | foreground | rate | remind | decline | quit";
	/// <summary>
	/// Show picks a name here by SceneTransitionManager._currentIndex, so the entries must stay in
	/// that manager's index order; an index of 4 or more would throw.
	/// </summary>
	static readonly string[] screens = { "TUTORIAL", "MAIN_MENU", "GAME_PLAY", "PAUSE" };
	/// <summary>
	/// These two are set by BuildScene and read by Show, so Show only works after Start has loaded
	/// the scene.
	/// </summary>
	static Camera background;
	static Light light;

	public static void Main()
	{
		// A null folder keeps PlayerPrefs in its default folder under the user's local application
		// data.
		Start(null);
		Console.WriteLine(Show());
		string line;
		// Reads until the input ends or a command has called Application.Quit; each accepted line
		// prints the screen after its frames, and any other line prints the usage text.
		while (!Host.QuitCalled && (line = Console.ReadLine()) != null)
			Console.WriteLine(Command(line) ? Show() : Usage);
		// When input ends without a quit, this still calls Application.Quit and runs the frame
		// that broadcasts OnApplicationQuit to the scripts.
		if (!Host.QuitCalled) Command("quit");
	}

	/// <summary>Loads the scene with PlayerPrefs kept in prefsFolder (null: the user's own) and runs its first frame.</summary>
	public static void Start(string prefsFolder)
	{
		// Reset must come first: it drops the objects, scenes, coroutines and input of any earlier
		// run and points PlayerPrefs at the folder before anything reads it.
		Host.Reset(prefsFolder);
		Host.RegisterScene("MainMenu", BuildScene);
		Host.LoadScene("MainMenu");
		// This first frame calls every behaviour's Start before anything is shown or typed.
		Host.Frame(FrameTime);
	}

	/// <summary>Runs one typed command; false, with nothing changed, when it is not one.</summary>
	public static bool Command(string line)
	{
		// Runs of spaces collapse, and an empty or blank line yields no words, which falls to the
		// default case and returns false.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.Length == 0 ? "" : words[0])
			{
				case "tap":
					// With no coordinates the tap lands at the screen centre, (240, 400) at 480 by
					// 800 pixels; a lone coordinate reads a missing words[2] and is caught below
					// as not a command.
					Vector2 p = words.Length == 1 ? new Vector2(Screen.width / 2, Screen.height / 2) : new Vector2(Number(words[1]), Number(words[2]));
					// The touch begins in this frame and ends in the closing frame of this method;
					// Ended is set only after Host.Frame, because each frame clears the input it
					// was given.
					Host.SetInput(new[] { new Touch { position = p, phase = TouchPhase.Began } });
					Host.Frame(FrameTime);
					Host.SetInput(new[] { new Touch { position = p, phase = TouchPhase.Ended } });
					break;
				case "wait":
					// Runs round(S / FrameTime) - 1 frames here, and the closing frame below
					// completes the count: wait 1 gives 29 + 1 = 30 frames, while wait 0, a
					// negative S or any S below 0.05 still runs one.
					for (int i = (int)Math.Round(Number(words[1]) / FrameTime); i > 1; i--) Host.Frame(FrameTime);
					break;
				// Escape is held for the one closing frame only, since the end of that frame also
				// empties the keys.
				case "back": Host.SetInput(new Touch[0], KeyCode.Escape); break;
				// OnApplicationPause reaches the behaviours at once, before the closing frame
				// runs.
				case "background": Host.Pause(true); break;
				case "foreground": Host.Pause(false); break;
				case "rate": case "remind": case "decline":
					// With no rate dialog open these words change nothing but still count as a
					// command, so a frame runs and the screen is shown.
					if (AndroidRateUsPopUp.open != null) AndroidRateUsPopUp.open.Answer(words[0] == "rate" ? AndroidDialogResult.RATED : words[0] == "remind" ? AndroidDialogResult.REMIND : AndroidDialogResult.DECLINED);
					break;
				case "quit": Application.Quit(); break;
				default: return false;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			return false;
		}
		// Every accepted command ends with one more frame, so its input is read and its effects
		// settle before Show.
		Host.Frame(FrameTime);
		return true;
	}

	/// <summary>
	/// The invariant culture makes 0.5 parse the same whatever the machine's locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>The shown screen, each text and sprite on the screen with its position in pixels, then the
	/// background colour and the light's range.</summary>
	public static string Show()
	{
		StringBuilder s = new StringBuilder(screens[Manager<SceneTransitionManager>.Instance._currentIndex]).AppendLine();
		foreach (GameObject go in Host.Objects)
		{
			// While the main camera stays at (0, 0, -10) with orthographic size 5, the half width
			// is 5 * 480 / 800 = 3 units, so the circle at (0, -2) maps to x = (0 / 3 + 1) / 2 *
			// 480 = 240 and y = (-2 / 5 + 1) / 2 * 800 = 240.
			Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
			// Inactive objects and those projected outside the screen are left out; a point
			// exactly on an edge is kept.
			if (!go.activeInHierarchy || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) continue;
			string where = string.Format(CultureInfo.InvariantCulture, "  {0} ({1:F0}, {2:F0})", go.name, p.x, p.y);
			if (go.GetComponent<tk2dTextMesh>() != null) s.AppendLine(where + " \"" + go.GetComponent<tk2dTextMesh>().text + "\"");
			if (go.GetComponent<tk2dBaseSprite>() != null) s.AppendLine(where + " alpha " + go.GetComponent<tk2dBaseSprite>().color.a.ToString("F2", CultureInfo.InvariantCulture));
		}
		return s.Append("  background " + background.backgroundColor + ", light range " + light.range.ToString("F2", CultureInfo.InvariantCulture)).ToString();
	}

	static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// The parent is set first so that x, y and z become offsets from it; the parent setter
		// keeps the world position, which the localPosition line then replaces.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static tk2dTextMesh Text(string name, string text, float x, float y, GameObject parent = null)
	{
		tk2dTextMesh t = Make(name, x, y, 0, parent).AddComponent<tk2dTextMesh>();
		t.text = text;
		return t;
	}

	static GameObject Sprite(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject go = Make(name, x, y, z, parent);
		go.AddComponent<tk2dSprite>();
		return go;
	}

	static PutOnScreen Panel(string name, Camera camera, PutOnScreen.Position x, PutOnScreen.Position y, float offset, PutOnScreen.SlideDirection direction, float z = 0)
	{
		// The panel object starts at the origin, at depth z; where it ends up is left to
		// PutOnScreen, which gets the camera, the anchor, and the offset as its y field.
		PutOnScreen panel = Make(name, 0, 0, z).AddComponent<PutOnScreen>();
		panel.cameraK = camera;
		panel.inPosition = new PutOnScreen.XYPosition(x, y);
		panel.x = 0;
		panel.y = offset;
		panel.slideDirection = direction;
		return panel;
	}

	static T Clickable<T>(GameObject go) where T : SAOnClickAction
	{
		// The collider lets touch raycasts hit the object, and DefaultPreviewButton raises its
		// click event when it gets OnTouchUp.
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<DefaultPreviewButton>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Runs inside Host.LoadScene, where no component wakes until this method returns, so fields
	/// set after AddComponent are in place for every Awake and OnEnable; components then wake
	/// object by object, in the order they were added.
	/// </summary>
	public static void BuildScene()
	{
		// Tagged MainCamera so that Camera.main finds it; Show projects through it, and
		// LevelManager ends a level when the circle drops below its view.
		GameObject mainCamera = Make("Main Camera", 0, 0, -10);
		mainCamera.tag = "MainCamera";
		Camera camera = mainCamera.AddComponent<Camera>();
		TouchInput touch = mainCamera.AddComponent<TouchInput>();
		touch.camera = camera;
		// Every bit but bit 8 is set, so a raycast with this mask passes over the title's
		// collider.
		touch.touchInputMask.value = ~(1 << TitleLayer);

		// Left untagged, so Camera.main never returns it; Show prints its colour, which the
		// CameraColor steps at 5, 15 and 30 s of a level change.
		background = Make("Background Camera", 0, 0, -20).AddComponent<Camera>();
		background.backgroundColor = new Color(0.1f, 0.1f, 0.3f);
		BackgroundCameraManager steps = background.gameObject.AddComponent<BackgroundCameraManager>();
		steps.cameraBackground = background;
		steps.cameraColors = new[] {
			new CameraColor { timeStep = 5, color = new Color(0.2f, 0.1f, 0.4f) },
			new CameraColor { timeStep = 15, color = new Color(0.6f, 0.2f, 0.3f) },
			new CameraColor { timeStep = 30, color = new Color(0.9f, 0.5f, 0.2f) } };

		GameObject managers = Make("Managers", 0, 0, 0);
		managers.AddComponent<GameManager>();
		// Components wake in this order after the build, so SceneTransitionManager has had Awake
		// and OnEnable before LevelManager's OnEnable subscribes to its evtShowScene.
		managers.AddComponent<SceneTransitionManager>();
		LevelManager level = managers.AddComponent<LevelManager>();
		managers.AddComponent<AdMobManager>();

		// Depth 5 puts it behind everything else here, and Physics2D.Raycast keeps the lowest z,
		// so any collider in front wins over one on the tap area.
		GameObject tapArea = Make("Tap Area", 0, 0, 5);
		tapArea.AddComponent<MakeBCFullscreen>().camerak = camera;
		tapArea.AddComponent<Taper>();

		// Circle's Awake records (0, -2) as its start, so Height, and with it the score, count up
		// from there.
		level.Circle = Sprite("Circle", 0, -2, 0).AddComponent<Circle>();
		// Sits over the circle, one unit nearer the camera; range 2 is its starting value, which
		// Show prints.
		light = Make("Light", 0, -2, -1).AddComponent<Light>();
		light.range = 2;
		PointLightFlicker flicker = light.gameObject.AddComponent<PointLightFlicker>();
		flicker.light = light;
		flicker.time = 0.5f;

		tk2dTextMesh score = Text("Score", "0", 0, 0);
		score.gameObject.AddComponent<UpdateScore>().score = score;
		score.transform.ScreenPlacement(ScreenPosition.UpperMiddle, new Vector2(0, 60));
		tk2dTextMesh fps = Text("FPS", "", 0, 0);
		fps.gameObject.AddComponent<HUDFPS>().tm = fps;
		fps.transform.ScreenPlacement(ScreenPosition.UpperLeft, new Vector2(60, 30));
		GameObject pause = Sprite("Pause", 0, 0, -1);
		Button btnPause = pause.AddComponent<Button>();
		pause.transform.ScreenPlacement(ScreenPosition.UpperRight, new Vector2(40, 40));

		MainMenuGUI menu = Make("Main Menu", 0, 0, 0).AddComponent<MainMenuGUI>();
		PutOnScreen titlePanel = Panel("Title Panel", camera, PutOnScreen.Position.Center, PutOnScreen.Position.Max, -2, PutOnScreen.SlideDirection.Up);
		tk2dTextMesh title = Text("Title", "UP!", 0, 0, titlePanel.gameObject);
		title.gameObject.layer = TitleLayer;
		title.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
		title.gameObject.AddComponent<XScaleModifayer>().XMaxSize = 60;
		titlePanel.gameObject.AddComponent<TextContainer>().title = title;
		PutOnScreen bottomPanel = Panel("Bottom Panel", camera, PutOnScreen.Position.Center, PutOnScreen.Position.Min, 2.5f, PutOnScreen.SlideDirection.Down);
		menu.tapToPlayContainer = Sprite("Tap To Play", 0, 0, 0, bottomPanel.gameObject);
		menu.tapToPlayContainer.AddComponent<TapToPlayAnim>();
		menu.scoreContainer = Make("Score Panel", 0, 0, 0, bottomPanel.gameObject);
		UScore uScore = menu.scoreContainer.AddComponent<UScore>();
		uScore.score = Text("Last Score", "SCORE", 0, 0.5f, menu.scoreContainer);
		uScore.bestScore = Text("Best Score", "Best", 0, -0.5f, menu.scoreContainer);
		SASendMessageOnClick leaderboard = Clickable<SASendMessageOnClick>(Sprite("Leaderboard", -1.5f, -1.5f, -1, menu.scoreContainer));
		leaderboard.Reciver = managers;
		leaderboard.MethodName = "ShowLeaderboard";
		Clickable<SAOpenUrlOnClick>(Sprite("Rate", 1.5f, -1.5f, -1, menu.scoreContainer)).url = GameManager.rateUrl;
		menu.mainMenuGUIs = new[] { titlePanel, bottomPanel };

		menu.tutorial = Make("Tutorial", 0, 0, 0).AddComponent<Tutorial>();
		menu.tutorial.tutorialGO = Make("Tutorial Panel", 0, 0, -1, menu.tutorial.gameObject);
		menu.tutorial.tutorialGO.AddComponent<FadeInTK>();
		Sprite("Tutorial Arrow", 0, 1, 0, menu.tutorial.tutorialGO);
		Sprite("Tutorial Hand", 0, -1, 0, menu.tutorial.tutorialGO);

		PausedGUI paused = Make("Paused GUI", 0, 0, 0).AddComponent<PausedGUI>();
		PutOnScreen pausePanel = Panel("Pause Panel", camera, PutOnScreen.Position.Center, PutOnScreen.Position.Center, 0, PutOnScreen.SlideDirection.Up, -2);
		paused.btnContinue = Sprite("Continue", 0, 0.8f, 0, pausePanel.gameObject).AddComponent<Button>();
		Sprite("Home", 0, -0.8f, 0, pausePanel.gameObject).AddComponent<GoToScene>();
		paused.pausedGUIs = new[] { pausePanel };
		paused.btnPause = btnPause;
	}
}
