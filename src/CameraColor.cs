using UnityEngine;

/// <summary>
/// The background colour reached at timeStep seconds of a level.
/// </summary>
[System.Serializable]
public class CameraColor {
	public float timeStep;
	public Color color;
}
