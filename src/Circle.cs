using UnityEngine;

/// <summary>
/// The player's circle: it moves only up and down, falls while a level runs, and a tap sends it up.
/// </summary>
public class Circle : MonoBehaviour {

	public float gravity = 15f;
	public float tapSpeed = 9f;
	public float speed;

	Vector3 _startPosition;

	void Awake() {
		_startPosition = transform.position;
	}

	/// <summary>
	/// Back to where the scene placed it, at rest.
	/// </summary>
	public void Restart() {
		transform.position = _startPosition;
		speed = 0;
	}

	/// <summary>
	/// How far above its start it is.
	/// </summary>
	public float Height() {
		return transform.position.y - _startPosition.y;
	}

	public void DoTap() {
		speed = tapSpeed;
	}

	void Update() {
		if(!Manager<LevelManager>.Instance.IsRunning())
			return;

		speed -= gravity * Time.deltaTime;
		transform.position = transform.position + new Vector3(0, speed * Time.deltaTime, 0);
	}
}
