/*
 * Shared delegates, easing, distance and rect helpers, plus a delayed-callback coroutine;
 * DoNextInt types SceneTransitionManager's scene events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Utils
{
    public delegate void DoSomething();
    public delegate void DoSomethingWithGO(GameObject go = null);
    public delegate void DoNext();
    public delegate void DoNextInt(int i);
    
    public enum EaseType { None, In, Out, InOut }
    /// <summary>
    /// Maps t in 0..1 to eased progress. At t 0.5, In gives 1 - cos(pi/4) ≈ 0.293, Out gives
    /// sin(pi/4) ≈ 0.707 and InOut gives 0.5. Lerp and SmoothStep clamp to 0..1, but None returns t
    /// unchanged.
    /// </summary>
    public static float Ease(float t, Utils.EaseType easeType)
    {
        if (easeType == Utils.EaseType.None)
        {
            return t;
        }
        else if (easeType == Utils.EaseType.In)
        {
            return Mathf.Lerp(0f, 1f, 1f - Mathf.Cos(t * Mathf.PI * 1f/2f));
        }
        else if (easeType == Utils.EaseType.Out)
        {
            return Mathf.Lerp(0f, 1f, Mathf.Sin(t * Mathf.PI * 1f/2f));
        }
        else
        {
            return Mathf.SmoothStep(0f, 1f, t);
        }
    }

    /// <summary>
    /// Length of the vector (a, b); for example, 3 and 4 give 5.
    /// </summary>
    public static float Distance(float a, float b) { 
        return Mathf.Sqrt(a * a + b * b); 
    }

    /// <summary>
    /// Distance in the x-y plane only; z is ignored.
    /// </summary>
    public static float Distance(Vector3 a, Vector3 b)
    {
        return Mathf.Sqrt( (a.x - b.x) *(a.x - b.x) + (a.y - b.y) * (a.y - b.y)) ;
    }

    /// <summary>
    /// Must be started with StartCoroutine. It waits time seconds, then calls doNext unless it is
    /// null.
    /// </summary>
    public static IEnumerator DoThisIn(Utils.DoNext doNext, float time)
    {
        yield return new WaitForSeconds(time);
        if (doNext != null)
            doNext();
    }

    /// <summary>
    /// World rect built from the collider's position, offset and size, ignoring the transform's
    /// scale and rotation.
    /// </summary>
    public static Rect RectFromBoxCollider2D(BoxCollider2D bc)
    {
        return new Rect(
            bc.transform.position.x + bc.center.x - bc.size.x / 2.0f,
            bc.transform.position.y + bc.center.y - bc.size.y / 2.0f,
            bc.size.x,
            bc.size.y
        );
    }

    public static Rect ScreenToWorldRect(Camera camera)
    {
        Vector3 startPos = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 endPos = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth, camera.pixelHeight, 0));
        return new Rect(startPos.x, startPos.y, endPos.x - startPos.x, endPos.y - startPos.y);
    }

}
