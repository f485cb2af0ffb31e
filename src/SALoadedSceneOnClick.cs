/*
 * Loads the level named by levelName through SALevelLoader when its button is clicked.
 */
using UnityEngine;

public class SALoadedSceneOnClick : SAOnClickAction {

	public string levelName;

	protected override void OnClick ()
	{
		SALevelLoader.instance.LoadLevel(levelName);
	}
}
