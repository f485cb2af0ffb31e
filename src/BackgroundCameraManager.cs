/*
 * Tints the background camera through a list of colour stops as the level clock advances, and
 * raises the camera at a constant rate. Start picks the first stop from the level's distance, and
 * a GAME_PLAY scene event restarts the sequence from the first stop. Update blends from the last
 * reached colour toward the current stop, then moves to the next stop once its time has passed.
 */
using UnityEngine;

public class BackgroundCameraManager : MonoBehaviour {

	[SerializeField]
	private int currentIndex = -1;

	[SerializeField]
	public CameraColor[] cameraColors;

	public Camera cameraBackground;

	public float cameraMoveSpeed = 0.1f;

	private Color lastCameraColor;
	private Color initialColor;
	private float lastTimeStep;

	private Vector3 initialPos;


	void OnEnable () {
		Manager<SceneTransitionManager>.Instance.evtShowScene += ShowScene;
	}

	void OnDisable() {
		// Guards against the scene manager instance being null before unsubscribing.
		if (Manager <SceneTransitionManager>.Instance == null)
			return;

		Manager<SceneTransitionManager>.Instance.evtShowScene -= ShowScene;
	}

	void Start () {

		initialPos = cameraBackground.transform.position;

		initialColor = cameraBackground.backgroundColor;
		if (cameraColors != null) {
			for (int i=0; i<cameraColors.Length; i++) {
				// Takes the first stop whose timeStep is still ahead of the level distance. If
				// there is none, currentIndex stays -1 and Update never changes the colour.
				if (Manager<LevelManager>.Instance.distance < cameraColors[i].timeStep) {
					currentIndex = i;
					lastCameraColor = cameraBackground.backgroundColor;
					lastTimeStep = 0f;
					break;
				}
			}

		}
	
	}

	/// <summary>
	/// Restarts the colour sequence from the camera's starting colour when gameplay is shown.
	/// </summary>
	private void ShowScene (int i) {
		if (i == SceneTransitionManager.GAME_PLAY) {
			currentIndex = 0;
			lastCameraColor = initialColor;
			lastTimeStep = 0f;
		}

	}

	// Update is called once per frame
	void Update () {



		// Once the last stop is passed, currentIndex equals Length and the colour stays fixed.
		if (currentIndex != -1 && currentIndex < cameraColors.Length) {

			if (cameraColors[currentIndex].timeStep > Manager<LevelManager>.Instance.time) {
				// With lastTimeStep 0, timeStep 10 and time 5, lerp is 0.5, which gives the colour
				// halfway between the two.
				float lerp = (Manager<LevelManager>.Instance.time - lastTimeStep)/(cameraColors[currentIndex].timeStep - lastTimeStep);
				cameraBackground.backgroundColor = Color.Lerp(lastCameraColor, cameraColors[currentIndex].color, lerp );

			} else {
				lastCameraColor = cameraColors[currentIndex].color;
				lastTimeStep = cameraColors[currentIndex].timeStep;
				// The next stop blends from this stop's colour and time.
				currentIndex ++;
			}
		}

		// With speed 0.1 and time 20, the camera sits 2 units above its start height.
		cameraBackground.transform.position = new Vector3 (initialPos.x, initialPos.y+ cameraMoveSpeed * Manager<LevelManager>.Instance.time, initialPos.z);
	
	}
}
