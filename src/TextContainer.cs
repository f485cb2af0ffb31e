using UnityEngine;

/// <summary>
/// Only holds references to the title and score text meshes; Start and Update are empty.
/// </summary>
public class TextContainer : MonoBehaviour {
	public tk2dTextMesh title;
	public tk2dTextMesh score;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
