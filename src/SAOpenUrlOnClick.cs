/*
 * Opens the url field with Application.OpenURL when its button is clicked.
 */
using UnityEngine;

public class SAOpenUrlOnClick : SAOnClickAction {
	public string url;
	

	protected override void OnClick ()
	{
		Application.OpenURL(url);
	}
}
