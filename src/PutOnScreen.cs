/*
 * Places an object at an anchor on the camera's visible world rectangle, plus the x and y offsets,
 * and slides it one screen away and back. Start falls back to the main camera when none is
 * assigned, then Init puts the object at the anchor. The Slide coroutine eases between that anchor
 * and a point one screen width or height away in slideDirection. ExecuteInEditMode lets Start
 * place the object in the editor too.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class PutOnScreen : MonoBehaviour
{
	[System.Serializable]
	public struct XYPosition
	{
		public Position x;
		public Position y;
	
		public XYPosition(Position x, Position y)
		{
		    this.x = x;
			this.y = y;
		}
	}
	public Camera cameraK;
	bool isSlideOut = false;
	public SlideDirection slideDirection = SlideDirection.Up;
	/// <summary>
	/// World-unit offsets added to the anchor edge or center that inPosition picks.
	/// </summary>
	public float x = 1;
	public float y = 1;
	public XYPosition inPosition = new XYPosition();
	
	public enum Position
	{
		Min,
		Max,
		Center
	}
	
	public enum SlideDirection
	{
		Up,
		Down,
		Left,
		Right
	}
	
	void Start()
	{
		if(cameraK == null)
		{
			cameraK = Camera.main;
		}
		Init();
	}
	
	void Init()
	{
		
		if(!isSlideOut)
		{
			transform.position = GetTransformPostion(inPosition, transform.position.z);
		}
	}

	/// <summary>
	/// Each axis matches exactly one of the three Position values. For example, an x of Min with
	/// xMin at -5 and x = 1 gives -4. The y set by the x branch is always replaced by one of the y
	/// branches.
	/// </summary>
	Vector3 GetTransformPostion(XYPosition p, float z)
	{
		Rect cameraRect = Utils.ScreenToWorldRect(cameraK);
		Vector3 returnPosition = new Vector3();
		if(p.x == Position.Center)
		{
			returnPosition = new Vector3(x+cameraRect.center.x, 0, z);
		}
		if(p.x == Position.Min)
		{
			returnPosition = new Vector3(x+cameraRect.xMin, 0, z);
		}
		if(p.x == Position.Max)
		{
			returnPosition = new Vector3(x+cameraRect.xMax, 0, z);
		}		
		if(p.y == Position.Center)
		{
			returnPosition = new Vector3(returnPosition.x, y+cameraRect.center.y, z);
		}
		if(p.y == Position.Min)
		{
			returnPosition = new Vector3(returnPosition.x, y+cameraRect.yMin, z);
		}
		if(p.y == Position.Max)
		{
			returnPosition = new Vector3(returnPosition.x, y+cameraRect.yMax, z);
		}	
		
		return returnPosition;
	}
	
	public void SlideOut(float time = 0.7f)
	{
		StartCoroutine(Slide(time));
	}
	
	public void SlideIn(float time = 0.7f)
	{
		StartCoroutine(Slide(time, false));
	}
	
	/// <summary>
	/// inPos ends up as the off-screen point and outPos as the anchor. With Up and a screen height
	/// of 10, an anchor y of 2 gives an off-screen y of 12. SlideIn eases from 12 to 2 and SlideOut
	/// from 2 to 12.
	/// </summary>
	IEnumerator Slide(float time, bool slideOut = true)
	{
		isSlideOut = true;
		Rect screen = Utils.ScreenToWorldRect(cameraK);
		Vector3 inPos = GetTransformPostion(inPosition, transform.position.z);
		float x = inPos.x;
		float y = inPos.y;
		if(slideDirection == SlideDirection.Up)
		{
			inPos.y += screen.height;
		}
		if(slideDirection == SlideDirection.Down)
		{
			inPos.y -= screen.height;
		}
		if(slideDirection == SlideDirection.Left)
		{
			inPos.x -= screen.width;
		}
		if(slideDirection == SlideDirection.Right)
		{
			inPos.x += screen.width;
		}
		Vector3 outPos = new Vector3(x, y, transform.position.z);
		float timePassed = 0;
		//while timepassed < time
		while(timePassed < time)
		{
			// The last step can push timePassed past time, so the position is set to the exact end
			// point after the loop.
			timePassed+=Time.deltaTime;
			if(!slideOut)
			{
				transform.position = Vector3.Lerp(inPos, outPos, Utils.Ease(timePassed/time, Utils.EaseType.Out));
			}
			else
			{
				transform.position = Vector3.Lerp(outPos, inPos, Utils.Ease(timePassed/time, Utils.EaseType.Out));
			}
			yield return new WaitForEndOfFrame();
		}
		if(!slideOut)
		{
			transform.position = outPos;
		}
		else
		{
			transform.position = inPos;
		}
		// True only after a completed SlideOut. A Slide that is stopped early leaves the flag
		// true.
		isSlideOut = slideOut;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
