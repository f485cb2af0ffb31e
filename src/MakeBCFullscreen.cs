/*
 * Sizes a BoxCollider2D on this object, adding one if needed, to cover the world rectangle that
 * Utils.ScreenToWorldRect gives for camerak.
 */
using UnityEngine;

public class MakeBCFullscreen : MonoBehaviour {
	
		public Camera camerak;
		
		
		// Use this for initialization
		void Start () {
				BoxCollider2D bc = transform.GetOrAddComponent<BoxCollider2D>();
				Rect r = Utils.ScreenToWorldRect(camerak);
			
				bc.size = new Vector2(r.width, r.height);
				// The centre is moved into the object's local frame by subtracting its position.
				bc.center = new Vector2(r.center.x-transform.position.x, r.center.y - transform.position.y);
		}
}
