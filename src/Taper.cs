/*
 * Forwards each OnTouchDown sent by TouchInput to SceneTransitionManager.DoTap.
 */
using UnityEngine;

public class Taper: MonoBehaviour {
		
		void OnTouchDown (Vector2 v)
		{
				Manager<SceneTransitionManager>.Instance.DoTap();
		}
		
		
}
