/*
 * Persistent back button that records the level it first started in and loads that level again
 * when clicked; it is hidden and unclickable while that level is loaded.
 */
using UnityEngine;
using System;

public class SA_BackButton : DefaultPreviewButton {
	public static string firstLevel = string.Empty;
	
	void Start () {
			
		// Any instance that starts after the first finds a level already recorded and removes
		// itself, so only one survives.
		if(firstLevel != string.Empty) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		if(firstLevel == String.Empty) {
			firstLevel = Application.loadedLevelName;
		}
	}
	
	void FixedUpdate () {
		if(Application.loadedLevelName.Equals(firstLevel)) {
			GetComponent<Renderer>().enabled = false;
			GetComponent<Collider>().enabled = false;
		} else {
			GetComponent<Renderer>().enabled = true;
			GetComponent<Collider>().enabled = true;
		}
	}

	protected override void OnClick ()
	{
		base.OnClick ();
		GoBack();
	}
	
	void GoBack () {
		SALevelLoader.instance.LoadLevel(firstLevel);
	}
}
