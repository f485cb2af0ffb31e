using UnityEngine;

/// <summary>
/// Runs a level: it starts when the game screen is shown after the last level ended, keeps the time and the
/// highest point the circle reached, and ends when the circle falls below the main camera's view.
/// </summary>
public class LevelManager : Manager<LevelManager> {

	public Circle Circle;

	public float time;
	public float distance;

	/// <summary>
	/// True while no level runs.
	/// </summary>
	public bool endLevel = true;

	void OnEnable() {
		Manager<SceneTransitionManager>.Instance.evtShowScene += ShowScene;
	}

	void OnDisable() {
		if(Manager<SceneTransitionManager>.Instance != null)
			Manager<SceneTransitionManager>.Instance.evtShowScene -= ShowScene;
	}

	void ShowScene(int i) {
		if(i == SceneTransitionManager.GAME_PLAY && endLevel) {
			time = 0;
			distance = 0;
			Circle.Restart();
			endLevel = false;
			Manager<GameManager>.Instance.PlayMusic();
		}
	}

	/// <summary>
	/// A level runs only while the game screen is shown and the game is not paused.
	/// </summary>
	public bool IsRunning() {
		return !endLevel && Manager<SceneTransitionManager>.Instance._currentIndex == SceneTransitionManager.GAME_PLAY
			&& !Manager<GameManager>.Instance.isPaused;
	}

	public int GetScore() {
		return (int)distance;
	}

	void Update() {
		if(!IsRunning())
			return;

		time += Time.deltaTime;
		if(Circle.Height() > distance)
			distance = Circle.Height();

		if(Circle.transform.position.y < Utils.ScreenToWorldRect(Camera.main).yMin) {
			endLevel = true;
			Manager<GameManager>.Instance.SaveCurrentScore(GetScore());
			Manager<SceneTransitionManager>.Instance.GoToMainMenu();
		}
	}
}
