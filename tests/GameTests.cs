/*
 * Plays the game headless under xUnit. Each test starts the game with PlayerPrefs kept in a
 * temporary folder of its own, then drives it with text commands, single-frame touches and timed
 * waits. It checks the shown screen index, positions, sprite alphas, text meshes and the lines the
 * services write to Host.log. The helpers read state through Manager<T>.Instance and find objects
 * by their scene names, so renaming a scene object breaks these lookups. Dispose removes the prefs
 * folder after each test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scene that the start builds, with empty PlayerPrefs in a folder of its own.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// Copied from SceneTransitionManager so the asserts compare against the index that Shown
	/// reads.
	/// </summary>
	const int TUTORIAL = SceneTransitionManager.TUTORIAL, MAIN_MENU = SceneTransitionManager.MAIN_MENU, GAME_PLAY = SceneTransitionManager.GAME_PLAY, PAUSE = SceneTransitionManager.PAUSE;
	/// <summary>
	/// The exact log line for the scheduled notification; 86400 s is one day.
	/// </summary>
	const string Notification = "Notifications: 'Hey' 'Let's make a new highscore' in 86400 s";
	/// <summary>
	/// A new GUID per test instance keeps saved best scores and play counts from leaking between
	/// tests; the "N" format drops the hyphens.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "tapgame-" + Guid.NewGuid().ToString("N"));

	public GameTests()
	{
		// A static field outlives the test that set it, so it is reset before every start.
		SA_BackButton.firstLevel = string.Empty;
		TapGame.Start(prefs);
	}

	public void Dispose()
	{
		// Directory.Delete throws on a missing folder, and the folder may never have been made.
		if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
	}

	static void Do(params string[] commands)
	{
		// The command text is the assertion message, so a failure names the command that was not
		// accepted.
		foreach (string c in commands) Assert.True(TapGame.Command(c), c);
	}

	static void Touch(float x, float y, TouchPhase phase)
	{
		// The touch holds for one frame only, so a Began, Moved, Ended gesture takes three calls
		// and three frames.
		Host.SetInput(new[] { new Touch { position = new Vector2(x, y), phase = phase } });
		Host.Frame(TapGame.FrameTime);
	}

	static int Shown { get { return Manager<SceneTransitionManager>.Instance._currentIndex; } }
	static GameManager Game { get { return Manager<GameManager>.Instance; } }
	/// <summary>
	/// First throws if no object has that name, which fails the test at the lookup.
	/// </summary>
	static GameObject Find(string name) { return Host.Objects.First(g => g.name == name); }
	static float Alpha(string name) { return Find(name).GetComponent<tk2dBaseSprite>().color.a; }
	static string Text(string name) { return Find(name).GetComponent<tk2dTextMesh>().text; }
	static float Y(string name) { return Find(name).transform.position.y; }
	/// <summary>
	/// Matches whole lines only; prefix checks use Host.log directly.
	/// </summary>
	static int Count(string line) { return Host.log.Count(l => l == line); }

	/// <summary>From the menu into a level, through the tutorial on the first run.</summary>
	static void StartLevel()
	{
		Do("tap");
		// Only the first run with empty prefs stops at the tutorial, which takes a second tap.
		if (Shown == TUTORIAL) Do("tap");
		Assert.Equal(GAME_PLAY, Shown);
	}

	/// <summary>A level with one tap, played until the menu is back; its score.</summary>
	static int PlayLevel()
	{
		StartLevel();
		// One tap, then 4 s is enough for the circle to fall and the menu to return.
		Do("tap", "wait 4");
		Assert.Equal(MAIN_MENU, Shown);
		return Game.GetCurrentScore();
	}

	[Fact]
	public void StartShowsTheMenuAndSetsUpTheServices()
	{
		Assert.Equal(MAIN_MENU, Shown);
		Assert.Equal(1, Count("Audio: music Music2"));
		Assert.Equal(1, Count("Analytics: view MAIN_MENU"));
		Assert.Equal(1, Count("GooglePlay: achievements loaded"));
		Assert.Equal(1, Count("AdMob: interstitial loaded"));
		Assert.Equal(1, Count("AdMob: banner 1 created LowerCenter SMART_BANNER"));
		// The Google Play connection shows up between 0.6 s and 0.8 s after the start.
		Do("wait 0.6");
		Assert.Equal(0, Count("GooglePlay: connected"));
		Do("wait 0.2");
		Assert.Equal(1, Count("GooglePlay: connected"));
	}

	[Fact]
	public void TheMenuLeadsThroughTheTutorialOnlyTheFirstTime()
	{
		Assert.True(Find("Tap To Play").activeSelf);
		Assert.False(Find("Score Panel").activeSelf);
		Do("tap");
		Assert.Equal(TUTORIAL, Shown);
		Assert.Equal(1, Count("Audio: play Click"));
		// The hand is still fading in right after the tap; after 1 s it is fully opaque.
		Assert.InRange(Alpha("Tutorial Hand"), 0.01f, 0.99f);
		Do("wait 1");
		Assert.Equal(1, Alpha("Tutorial Hand"));
		// Both panels stand 10 units off their menu places, 13 against 3 and -12.5 against -2.5.
		Assert.Equal(13, Y("Title Panel"), 0.01f);
		Assert.Equal(-12.5f, Y("Bottom Panel"), 0.01f);
		Assert.False(Find("Tap To Play").activeSelf);
		Assert.True(Find("Score Panel").activeSelf);
		Do("tap", "wait 0.5");
		Assert.Equal(GAME_PLAY, Shown);
		Assert.Equal(2, Count("Audio: play Click"));
		Assert.False(Find("Tutorial Panel").activeSelf);
		Do("wait 4");
		Assert.Equal(MAIN_MENU, Shown);
		Assert.Equal(3, Y("Title Panel"), 0.01f);
		Do("tap");
		Assert.Equal(GAME_PLAY, Shown);
		// A tutorial shown later leads back to the menu.
		Manager<SceneTransitionManager>.Instance.GoToTutorial();
		Do("tap");
		Assert.Equal(MAIN_MENU, Shown);
	}

	[Fact]
	public void TapsLiftTheCircleAndItsFallEndsTheLevel()
	{
		StartLevel();
		// The menu's Music2 plus one level track, matched by prefix because the level's track name
		// is not fixed here.
		Assert.Equal(2, Host.log.Count(l => l.StartsWith("Audio: music Music")));
		float start = Y("Circle");
		Do("tap", "wait 0.4");
		Assert.True(Y("Circle") > start);
		int score = int.Parse(Text("Score"));
		Assert.True(score > 0);
		// The level stands still while the game is paused.
		Game.isPaused = true;
		float y = Y("Circle");
		Do("wait 1");
		Assert.Equal(y, Y("Circle"));
		Game.isPaused = false;
		Do("wait 4");
		Assert.Equal(MAIN_MENU, Shown);
		Assert.True(Manager<LevelManager>.Instance.endLevel);
		// On a first play the last score is also the best, so both texts carry the same number.
		score = Manager<LevelManager>.Instance.GetScore();
		Assert.Equal("SCORE " + score, Text("Last Score"));
		Assert.Equal("Best " + score, Text("Best Score"));
	}

	[Fact]
	public void BestScorePlaysAndScoreSumSurviveARestart()
	{
		int score = PlayLevel();
		Assert.True(score > 0);
		// Starting again with the same folder reloads what the level saved.
		TapGame.Start(prefs);
		Assert.Equal(score, Game.GetBestScore());
		// The average is expected to be the mean of 5 and the played score: a score of 12 gives
		// 8.5.
		Assert.Equal((5 + score) / 2f, Game.avgScore);
	}

	[Fact]
	public void PauseAndContinue()
	{
		StartLevel();
		Assert.Equal(1, Alpha("Pause"));
		// The point 440, 760 is the pause button, whose alpha drops to 0.3 while paused.
		Do("tap 440 760");
		Assert.Equal(PAUSE, Shown);
		Assert.Equal(0.3f, Alpha("Pause"), 0.001f);
		float y = Y("Circle"), time = Manager<LevelManager>.Instance.time;
		// While paused, neither a plain tap nor a second tap on the pause button moves the circle
		// or leaves the pause, and the view count below shows the pause was not entered twice.
		Do("wait 1", "tap", "tap 440 760");
		Assert.Equal(y, Y("Circle"));
		Assert.Equal(PAUSE, Shown);
		Assert.Equal(1, Count("Analytics: view PAUSE"));
		Assert.Equal(0, Y("Pause Panel"), 0.01f);
		// The point 240, 464 is the continue button.
		Do("tap 240 464");
		Assert.Equal(GAME_PLAY, Shown);
		Assert.True(Manager<LevelManager>.Instance.time > time);
		Assert.Equal(1, Alpha("Pause"));
		Assert.Equal(0.3f, Alpha("Continue"), 0.001f);
		// On a level, back toggles between the pause and play screens.
		Do("back");
		Assert.Equal(PAUSE, Shown);
		Do("back");
		Assert.Equal(GAME_PLAY, Shown);
		// Going to the background during play pauses the level.
		Do("background");
		Assert.Equal(PAUSE, Shown);
		Do("back", "wait 4");
		Assert.Equal(MAIN_MENU, Shown);
		// On the menu, neither the pause spot nor going to the background leaves the menu.
		Do("tap 440 760", "background");
		Assert.Equal(MAIN_MENU, Shown);
	}

	[Fact]
	public void BackKeyLeavesTheTutorialAndQuitsFromTheMenu()
	{
		// The tap opens the tutorial on this first run, and back returns to the menu; a second
		// back quits and schedules the notification.
		Do("tap", "back");
		Assert.Equal(MAIN_MENU, Shown);
		Assert.False(Host.QuitCalled);
		Do("back");
		Assert.True(Host.QuitCalled);
		Assert.Equal(1, Count(Notification));
	}

	[Fact]
	public void GooglePlayGetsTheBestScoreAndAchievements()
	{
		Game.ShowLeaderboard();
		Assert.Equal(1, Count("GooglePlay: connected"));
		// A score of 30 unlocks achievement 2 but not 3.
		Game.SaveCurrentScore(30);
		Assert.Equal(1, Count("GooglePlay: submit 30 to YOUR_LEADERBOARD_ID"));
		Assert.Equal(1, Count("GooglePlay: unlock YOUR_ACHIEVEMENT_ID_2"));
		Assert.Equal(0, Count("GooglePlay: unlock YOUR_ACHIEVEMENT_ID_3"));
		// The leaderboard gets the best so far, so after 20 the submission is 30 again.
		Game.SaveCurrentScore(20);
		Assert.Equal(2, Count("GooglePlay: submit 30 to YOUR_LEADERBOARD_ID"));
		Assert.Equal(1, Count("GooglePlay: unlock YOUR_ACHIEVEMENT_ID_1"));
		Game.SaveCurrentScore(500);
		Assert.Equal(1, Count("GooglePlay: unlock YOUR_ACHIEVEMENT_ID_5"));
		Assert.Equal(1, Count("GooglePlay: unlock YOUR_ACHIEVEMENT_ID_4"));
		PlayLevel();
		// Taps at the bottom left and bottom right of the menu open the leaderboard and the rate
		// page, as the two log lines show.
		Do("tap 120 80", "tap 360 80");
		Assert.Equal(1, Count("GooglePlay: leaderboard YOUR_LEADERBOARD_ID best 500"));
		Assert.Equal(1, Count("Application: open " + GameManager.rateUrl));
	}

	[Fact]
	public void RateDialogComesEveryThirdNewBestAfterTenPlays()
	{
		Game.SaveCurrentScore(1);
		Game.SaveCurrentScore(2);
		Game.SaveCurrentScore(3);
		Assert.Null(AndroidRateUsPopUp.open);
		for (int i = 0; i < 6; i++) Game.SaveCurrentScore(0);
		// Scores 4 and 5 come on the 10th and 11th plays; the popup first opens on the 12th play,
		// the sixth new best.
		Game.SaveCurrentScore(4);
		Game.SaveCurrentScore(5);
		Assert.Null(AndroidRateUsPopUp.open);
		Game.SaveCurrentScore(6);
		Assert.NotNull(AndroidRateUsPopUp.open);
		// After "remind", three more new bests (7, 8, 9) bring the popup back.
		Do("remind");
		Game.SaveCurrentScore(7);
		Game.SaveCurrentScore(8);
		Game.SaveCurrentScore(9);
		Assert.NotNull(AndroidRateUsPopUp.open);
		Do("rate");
		Assert.Equal(1, Count("Application: open " + GameManager.rateUrl));
		// Once rated, the choice survives a restart: six more new bests open no popup.
		TapGame.Start(prefs);
		for (int i = 10; i < 16; i++) Game.SaveCurrentScore(i);
		Assert.Null(AndroidRateUsPopUp.open);
	}

	[Fact]
	public void GoingToTheBackgroundSchedulesANotification()
	{
		Do("background");
		Assert.Equal(1, Count("Notifications: cancel all"));
		Assert.Equal(1, Count(Notification));
		// Coming back to the foreground schedules nothing new.
		Do("foreground");
		Assert.Equal(1, Count(Notification));
	}

	[Fact]
	public void EachScreenChangeSendsAnAnalyticsView()
	{
		// Tap to the tutorial, tap into play, back to pause, back to play, then wait for the fall.
		Do("tap", "tap", "back", "back", "wait 4");
		Assert.Equal(new[] { "MAIN_MENU", "TUTORIAL", "GAME_PLAY", "PAUSE", "GAME_PLAY", "MAIN_MENU" },
			Host.log.Where(l => l.StartsWith("Analytics: view ")).Select(l => l.Substring(16)));
	}

	[Fact]
	public void BannerIsHiddenInTheGameAndInterstitialsComeOnTheMenu()
	{
		// Over 100 s counts as more than minTime too.
		Do("wait 101");
		StartLevel();
		// The banner hides for play and shows again on the menu, where the interstitial opens.
		Assert.Equal(1, Count("AdMob: banner 1 hidden"));
		Do("wait 4");
		Assert.Equal(1, Count("AdMob: banner 1 shown"));
		Assert.Equal(1, Count("AdMob: interstitial opened"));
		// The open interstitial pauses the game and mutes the audio; 5 s later both are undone.
		Assert.True(Game.isPaused);
		Assert.Equal(1, Count("Audio: volume 0"));
		Do("wait 5");
		Assert.False(Game.isPaused);
		Assert.Equal(1, Count("Audio: volume 1"));
		// After RemoveAds, a level with minTime 0 still shows no banner and no interstitial: both
		// counts stay at 1.
		Manager<AdMobManager>.Instance.RemoveAds();
		Assert.Equal(1, Count("AdMob: banner 1 destroyed"));
		Manager<AdMobManager>.Instance.minTime = 0;
		PlayLevel();
		Assert.Equal(1, Count("AdMob: banner 1 shown"));
		Assert.Equal(1, Count("AdMob: interstitial opened"));
		// Ads removed before the first frame: no banner is made, and levels still come and go.
		new GameObject("Ads").AddComponent<AdMobManager>().RemoveAds();
		PlayLevel();
	}

	[Fact]
	public void BackgroundColourAndHeightFollowTheLevelTime()
	{
		StartLevel();
		Do("tap", "wait 0.5");
		float time = Manager<LevelManager>.Instance.time;
		Camera background = Find("Background Camera").GetComponent<Camera>();
		Assert.InRange(time, 0.5f, 1);
		// Height is 0.1 × time and red is 0.1 + 0.02 × time: at time 0.75 that is y 0.075 and r
		// 0.115.
		Assert.Equal(0.1f * time, background.transform.position.y, 0.005f);
		Assert.Equal(0.1f + 0.1f * time / 5, background.backgroundColor.r, 0.005f);
	}

	[Fact]
	public void FramesPerSecondAreShownEveryHalfSecond()
	{
		Assert.Equal("", Text("FPS"));
		Do("wait 0.5");
		// The counter is updated first at 0.5 s and shows two decimals.
		Assert.Equal("30.00 FPS", Text("FPS"));
	}

	[Fact]
	public void TheLightFlickers()
	{
		Light light = Find("Light").GetComponent<Light>();
		// One chain, from the first frame on, between the range set at the start (2) and five times it.
		Assert.InRange(light.range, 2, 10);
		// 60 samples 0.05 s apart cover 3 s; over 30 distinct values shows the range keeps moving.
		float[] ranges = Enumerable.Range(0, 60).Select(i => { Do("wait 0.05"); return light.range; }).ToArray();
		Assert.True(ranges.Distinct().Count() > 30);
		Assert.All(ranges, r => Assert.InRange(r, 2, 10));
	}

	[Fact]
	public void ATouchClicksOnlyWhenItBeginsAndEndsOnAnEnabledButton()
	{
		StartLevel();
		// Leaving the button, onto another collider or onto none, cancels the press.
		Touch(440, 760, TouchPhase.Began);
		Touch(240, 400, TouchPhase.Moved);
		Touch(440, 760, TouchPhase.Ended);
		Touch(440, 760, TouchPhase.Began);
		Touch(-50, -50, TouchPhase.Moved);
		Touch(440, 760, TouchPhase.Ended);
		// A touch that began elsewhere does not click.
		Touch(240, 400, TouchPhase.Began);
		Touch(440, 760, TouchPhase.Moved);
		Touch(440, 760, TouchPhase.Ended);
		Assert.Equal(GAME_PLAY, Shown);
		// A Stationary frame between Began and Ended on the same button still clicks.
		Touch(440, 760, TouchPhase.Began);
		Touch(440, 760, TouchPhase.Stationary);
		Touch(440, 760, TouchPhase.Ended);
		Assert.Equal(PAUSE, Shown);
	}

	[Fact]
	public void LevelsLoadAndTheBackButtonReturnsToTheFirst()
	{
		GameManager first = Game;
		StartLevel();
		// Pause, then the button at 240, 336 reloads MainMenu, the second such load after the
		// start; the extra 0.03 s lets the load finish, and a new GameManager replaces the old
		// one.
		Do("tap 440 760", "wait 1", "tap 240 336", "wait 0.03");
		Assert.Equal(2, Count("Application: load level MainMenu"));
		Assert.NotSame(first, Game);
		Assert.Equal(MAIN_MENU, Shown);

		Host.RegisterScene("Level2", TapGame.BuildScene);
		// The screen is 480 × 800 pixels over a world of 6 × 10, so 80 px per unit: Back at x 2
		// sits at 400 px, and Next at x -2 at 80 px, both at y 400.
		GameObject back = new GameObject("Back");
		back.transform.position = new Vector3(2, 0, -5);
		back.AddComponent<BoxCollider2D>();
		back.AddComponent<Renderer>();
		back.AddComponent<SA_BackButton>();
		GameObject next = new GameObject("Next");
		next.transform.position = new Vector3(-2, 0, -5);
		next.AddComponent<BoxCollider2D>();
		next.AddComponent<DefaultPreviewButton>();
		next.AddComponent<SALoadedSceneOnClick>().levelName = "Level2";
		Do("wait 0.1");
		// The back button is hidden while the first level is loaded and shown in Level2.
		Assert.False(back.GetComponent<Renderer>().enabled);
		Do("tap 80 400", "wait 0.03");
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.True(back.GetComponent<Renderer>().enabled);
		Do("tap 400 400");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// An unregistered level only logs an error and leaves the loaded level as it was.
		SALevelLoader.instance.LoadLevel("Nowhere");
		Do("wait 0.1");
		Assert.Equal(1, Count("Error: Level 'Nowhere' is not registered"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		SALevelLoader.instance.Restart();
		Do("wait 0.1");
		// The start, the restart above, the back button and this Restart make four loads.
		Assert.Equal(4, Count("Application: load level MainMenu"));
	}

	[Fact]
	public void PanelsAndPlacementsSitOnTheirScreenAnchors()
	{
		Assert.Equal(3, Y("Title Panel"), 0.01f);
		Assert.Equal(-2.5f, Y("Bottom Panel"), 0.01f);
		BoxCollider2D area = Find("Tap Area").GetComponent<BoxCollider2D>();
		// The tap area covers the whole visible world, from -3 to 3 and -5 to 5.
		Assert.Equal(new Rect(-3, -5, 6, 10), Utils.RectFromBoxCollider2D(area));
		Assert.Equal(288, PreviewScreenUtil.getObjectBounds(Find("Title")).width, 0.5f);

		// Anchors (x, y) with offsets 1 and -1, and a slide out of the screen in each direction.
		PutOnScreen.Position min = PutOnScreen.Position.Min, max = PutOnScreen.Position.Max, center = PutOnScreen.Position.Center;
		var cases = new[] {
			(min, max, PutOnScreen.SlideDirection.Up, new Vector2(-2, 4), new Vector2(-2, 14)),
			(max, min, PutOnScreen.SlideDirection.Down, new Vector2(4, -6), new Vector2(4, -16)),
			(center, center, PutOnScreen.SlideDirection.Left, new Vector2(1, -1), new Vector2(-5, -1)),
			(min, center, PutOnScreen.SlideDirection.Right, new Vector2(-2, -1), new Vector2(4, -1)) };
		// With (min, max): x is -3 + 1 = -2 and y is 5 - 1 = 4; sliding up adds the screen height
		// of 10 to give 14, and sliding left or right moves by the width of 6.
		foreach (var (x, y, direction, inside, outside) in cases)
		{
			PutOnScreen panel = new GameObject("Probe").AddComponent<PutOnScreen>();
			panel.inPosition = new PutOnScreen.XYPosition(x, y);
			panel.y = -1;
			panel.slideDirection = direction;
			Do("wait 0.03");
			Assert.Equal(inside, (Vector2)panel.transform.position);
			// A duration of 0 puts the panel at its outside position at once, as the next assert
			// checks.
			panel.SlideOut(0);
			Assert.Equal(outside, (Vector2)panel.transform.position);
		}

		// ScreenPlacement, 40 pixels in from the side and 80 from the top or bottom.
		float[,] pixels = { { 40, 720 }, { 280, 720 }, { 440, 720 }, { 40, 320 }, { 280, 320 }, { 440, 320 }, { 40, 80 }, { 280, 80 }, { 440, 80 } };
		Transform probe = new GameObject("Placed").transform;
		foreach (ScreenPosition position in Enum.GetValues(typeof(ScreenPosition)))
		{
			probe.ScreenPlacement(position, new Vector2(40, 80));
			Vector3 p = Camera.main.WorldToScreenPoint(probe.position);
			Assert.Equal(pixels[(int)position, 0], p.x, 0.01f);
			Assert.Equal(pixels[(int)position, 1], p.y, 0.01f);
		}
	}

	/// <summary>
	/// Static fields are kept per closed generic type, so these two classes do not share an
	/// instance.
	/// </summary>
	class Keeper : ManagerPersistent<Keeper> { }
	class EarlyKeeper : ManagerPersistent<EarlyKeeper> { }

	[Fact]
	public void UtilsAndSingletons()
	{
		// Out and In at 0.5 give 0.7071 and 0.2929, which add up to 1.
		Assert.Equal(0.7071f, Utils.Ease(0.5f, Utils.EaseType.Out), 0.0001f);
		Assert.Equal(0.2929f, Utils.Ease(0.5f, Utils.EaseType.In), 0.0001f);
		Assert.Equal(0.1563f, Utils.Ease(0.25f, Utils.EaseType.InOut), 0.0001f);
		Assert.Equal(0.25f, Utils.Ease(0.25f, Utils.EaseType.None));
		Assert.Equal(5, Utils.Distance(3, 4));
		// The offsets are 3, 4 and 7, and the test expects 5, so the z offset is left out.
		Assert.Equal(5, Utils.Distance(new Vector3(1, 1, 7), new Vector3(4, 5, 0)));
		Assert.Equal(new Rect(-3, -5, 6, 10), Utils.ScreenToWorldRect(Camera.main));
		bool done = false;
		// The action must not run by 0.4 s and must have run by 0.6 s.
		Game.StartCoroutine(Utils.DoThisIn(() => done = true, 0.5f));
		Do("wait 0.4");
		Assert.False(done);
		Do("wait 0.2");
		Assert.True(done);

		Transform managers = Find("Managers").transform;
		BoxCollider2D added = managers.GetOrAddComponent<BoxCollider2D>();
		// The second call returns the component the first one added.
		Assert.Same(added, managers.GetOrAddComponent<BoxCollider2D>());

		Keeper keeper = new GameObject("Keeper").AddComponent<Keeper>();
		Keeper copy = new GameObject("Copy").AddComponent<Keeper>();
		Do("wait 0.1");
		// Compared with == rather than Assert.Null, since a destroyed object reads as null only
		// through the overloaded equality.
		Assert.True(copy == null);
		SALevelLoader.instance.LoadLevel("MainMenu");
		Do("wait 0.1");
		// The first Keeper survives a scene load and is still the instance.
		Assert.False(keeper == null);
		Assert.Same(keeper, Keeper.Instance);
		// Read before its Awake, as another script's Awake may, the one copy still claims the instance and is kept.
		Host.RegisterScene("Early", () => { new GameObject("Early").AddComponent<EarlyKeeper>(); Assert.NotNull(EarlyKeeper.Instance); });
		SALevelLoader.instance.LoadLevel("Early");
		Do("wait 0.1");
		SALevelLoader.instance.LoadLevel("MainMenu");
		Do("wait 0.1");
		Assert.NotNull(EarlyKeeper.Instance);
	}
}
