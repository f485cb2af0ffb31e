/*
 * Drives the pause overlay: button clicks only ask the scene-transition manager to change scene,
 * and the manager's hide and show notifications for the PAUSE scene then slide the panels and swap
 * which button is usable. Start parks every panel out of view at zero duration, so the overlay
 * begins hidden.
 */
using UnityEngine;

public class PausedGUI : MonoBehaviour {

	public PutOnScreen[] pausedGUIs;
	public Button btnPause;
	public Button btnContinue;

	private void OnEnable() {
		Manager<SceneTransitionManager>.Instance.evtHideScene += HideScene;
		Manager<SceneTransitionManager>.Instance.evtShowScene += ShowScene;

		btnPause.evtClickEvent += Paused;
		btnContinue.evtClickEvent += Continue;
	}

	private void OnDisable() {
		// Only the manager subscriptions are guarded against a null instance; the button handlers
		// are removed regardless.
		if(Manager<SceneTransitionManager>.Instance != null) {
			Manager<SceneTransitionManager>.Instance.evtHideScene -= HideScene;
			Manager<SceneTransitionManager>.Instance.evtShowScene -= ShowScene;
		}

		btnPause.evtClickEvent -= Paused;
		btnContinue.evtClickEvent -= Continue;
	}

	private void HideScene(int i) {
		if(i == SceneTransitionManager.PAUSE) {
			PausedOut();
		}
	}

	private void ShowScene(int i) {
		if(i == SceneTransitionManager.PAUSE) {
			PausedIn();
		}
	}

	private void Paused() {

		if(!Manager<LevelManager>.Instance.endLevel) {
			Manager<SceneTransitionManager>.Instance.GoToPause();
		}
	}

	private void Continue() {
		if(!Manager<LevelManager>.Instance.endLevel) {
			Manager<SceneTransitionManager>.Instance.GoToGamePlay();
		}
		else {
			Manager<SceneTransitionManager>.Instance.GoToMainMenu();
		}
	}

	private void PausedIn() {

		btnPause.Disable(true,0.3f);
		btnContinue.Disable(false,0.3f);

		// Halts coroutines still running on the panels from an earlier transition before the new
		// slide begins.
		StopAllElementsCoroutines();
		for(int i=0; i<pausedGUIs.Length; i++) {
			pausedGUIs[i].SlideIn(0.7f);
		}
	}

	private void PausedOut() {

		btnPause.Disable(false,0.3f);
		btnContinue.Disable(true,0.3f);

		StopAllElementsCoroutines();
		for(int i=0; i<pausedGUIs.Length; i++) {
			pausedGUIs[i].SlideOut(0.7f);
		}
	}

	private void StopAllElementsCoroutines() {
		for(int i=0; i<pausedGUIs.Length; i++) {
			pausedGUIs[i].StopAllCoroutines();
		}
	}

	private void Start() {
		for(int i=0; i<pausedGUIs.Length; i++) {
			pausedGUIs[i].SlideOut(0);
		}
	}
}
