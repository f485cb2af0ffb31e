/*
 * Keeps the current screen as an index (tutorial, main menu, gameplay, pause) and moves between
 * screens on taps, the Escape key and app pause. It raises hide and show events around each
 * change. Taps during gameplay go to the level's Circle, and each move sends an analytics view
 * name.
 */
using UnityEngine;

public class SceneTransitionManager : Manager<SceneTransitionManager>
{
    public Scene[] scenes = new Scene[] { Scene.Tutorial, Scene.MainMenu, Scene.GamePlay };
    public bool isFirstTime = true;

    public const int TUTORIAL = 0;
    public const int MAIN_MENU = 1;
    public const int GAME_PLAY = 2;
    public const int PAUSE = 3;

    public event Utils.DoNextInt evtShowScene;
    public event Utils.DoNextInt evtHideScene;

    public int _currentIndex;

    private Circle _circle;

    /// <summary>
    /// Sets MAIN_MENU without raising any events; DoTap in GAME_PLAY relies on the Circle cached
    /// here.
    /// </summary>
    void Start()
    {
        _circle = LevelManager.Instance.Circle;
        _currentIndex = MAIN_MENU;
        AndroidGoogleAnalytics.instance.SendView("MAIN_MENU");
    }

    /// <summary>
    /// On first run, a menu tap goes to TUTORIAL while isFirstTime is still true, and the next tap
    /// goes to GAME_PLAY and clears the flag. After that, a menu tap goes straight to GAME_PLAY and
    /// a tutorial tap returns to MAIN_MENU. Taps in PAUSE are ignored.
    /// </summary>
    public void DoTap()
    {
        if (_currentIndex == PAUSE)
            return;

        if (_currentIndex == TUTORIAL)
        {
            AudioController.Play("Click");
            if (isFirstTime)
            {
                GoToScene(GAME_PLAY);
                isFirstTime = false;
            }
            else
                GoToScene(MAIN_MENU);
            return;
        }

        if (_currentIndex == MAIN_MENU)
        {
            AudioController.Play("Click");
            if (isFirstTime)
                GoToScene(TUTORIAL);
			else
				GoToScene(GAME_PLAY);
            return;
        }

        if (_currentIndex == GAME_PLAY)
        {
            _circle.DoTap();
            return;
        }
    }

    public void GoToTutorial()
    {
        GoToScene(TUTORIAL);
    }

    public void GoToGamePlay()
    {
        GoToScene(GAME_PLAY);
    }

    public void GoToPause()
    {
        GoToScene(PAUSE);
    }

    public void GoToMainMenu()
    {
        GoToScene(MAIN_MENU);
    }

    void GoToScene(int i)
    {
        // The hide event fires with the old index before the switch and the show event with the
        // new one after it, so listeners can tell which screen was left and which was entered.
        if (evtHideScene != null)
            evtHideScene(_currentIndex);

        _currentIndex = i;
        if (evtShowScene != null)
            evtShowScene(_currentIndex);

        if (_currentIndex == MAIN_MENU)
        {
            AndroidGoogleAnalytics.Instance.SendView("MAIN_MENU");
        }
        if (_currentIndex == GAME_PLAY)
        {
            AndroidGoogleAnalytics.Instance.SendView("GAME_PLAY");
        }
        if (_currentIndex == PAUSE)
        {
            AndroidGoogleAnalytics.Instance.SendView("PAUSE");
        }
        if (_currentIndex == TUTORIAL)
        {
            AndroidGoogleAnalytics.Instance.SendView("TUTORIAL");
        }
    }

    void Update()
    {
        // Escape quits from the menu, toggles between gameplay and pause, and returns from the
        // tutorial to the menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (_currentIndex == MAIN_MENU)
            {
                Application.Quit();
                return;
            }
            else

                if (_currentIndex == GAME_PLAY)
                {
                    GoToPause();
                    return;
                }
                else

                    if (_currentIndex == PAUSE)
                    {
                        GoToGamePlay();
                        return;
                    }
                    else

                        if (_currentIndex == TUTORIAL)
                        {
                            GoToMainMenu();
                            return;
                        }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only an unfinished level in gameplay is paused when the app goes to the background.
        if (pauseStatus && _currentIndex == GAME_PLAY && !LevelManager.Instance.endLevel)
        {
            GoToPause();
            return;
        }
    }
}
