/*
 * Moves a GameObject or Transform to one of nine screen anchors, optionally inset by a pixel
 * offset and rendered by a given camera. Every overload forwards to DoScreenPlacement and fills in
 * Camera.main and a zero offset when they are omitted, so Camera.main must exist in that case.
 */
using UnityEngine;


public static class ScreenPlacementExtension {

	public static void ScreenPlacement(this GameObject target, ScreenPosition position) {
	    DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }
    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) {
	    DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) {
	    DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }
    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
	    DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position) {
	    DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) {
	    DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) {
	    DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
	    DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }

    static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
    	var result = Vector3.zero;
    	// Depth along z from camera to target, passed to ScreenToWorldPoint as the distance. A
    	// camera at z -10 and a target at 0 give 10, so an unrotated camera looking down +z keeps
    	// the target at z 0.
    	var z = -renderingCamera.transform.position.z + target.position.z;
	    // Offsets move inward from the left and bottom edges and are subtracted at the right and
	    // top edges; middle anchors add x and subtract y. Example on an 800x600 screen, UpperRight
	    // with offset (20,30): screen point (780,570).
	    switch(position) {
		    case ScreenPosition.UpperLeft :
			    result = renderingCamera.ScreenToWorldPoint(new Vector3( pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, z ));
			    break;
		    case ScreenPosition.UpperMiddle:
			    // Screen.width / 2 is integer division, so an odd width of 801 gives 400.
			    result = renderingCamera.ScreenToWorldPoint(new Vector3( Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, z ));
			    break;
		    case ScreenPosition.UpperRight:
			    result = renderingCamera.ScreenToWorldPoint(new Vector3( Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, z ));
			    break;
		    case ScreenPosition.Left:
			    result = renderingCamera.ScreenToWorldPoint(new Vector3( pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, z ));
			    break;
		    case ScreenPosition.Middle:
			    result = renderingCamera.ScreenToWorldPoint(new Vector3( Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, z ));
			    break;
		    case ScreenPosition.Right:
			    result = renderingCamera.ScreenToWorldPoint(new Vector3( Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, z ));
			    break;
		    case ScreenPosition.LowerLeft:
			    result = renderingCamera.ScreenToWorldPoint(new Vector3( pixelsFromEdge.x, pixelsFromEdge.y, z ));
			    break;
		    case ScreenPosition.LowerMiddle:
			    result = renderingCamera.ScreenToWorldPoint(new Vector3( Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, z ));
			    break;
		    case ScreenPosition.LowerRight:
			    result = renderingCamera.ScreenToWorldPoint(new Vector3( Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, z ));
			    break;
	    }
	    // A position outside the nine cases leaves result at Vector3.zero, which moves the target
	    // to the world origin.
	    target.transform.position = result;
    }
}
