/*
 * Hooks OnClick to ActionClick of a DefaultPreviewButton on the same object, if one is present.
 */
using UnityEngine;

public abstract class SAOnClickAction : MonoBehaviour {

	void Awake() {
		var btn = GetComponent<DefaultPreviewButton>();
		if(btn != null) btn.ActionClick += OnClick;
	}

	protected abstract void OnClick();
}
