/*
 * Turns screen touches into touch messages sent to objects. Each frame, every touch is raycast at
 * its world point against touchInputMask. The collider that is hit gets OnTouchDown, OnTouchStay,
 * OnTouchUp or OnTouchExit through SendMessage. touchComplexList pairs each finger with the object
 * it pressed, so that Stay goes only to that object and Exit goes to it after the finger leaves
 * it.
 */
using UnityEngine;
using System.Collections.Generic;


public class TouchInput: Manager<TouchInput>
{
	 	
		 

		public LayerMask touchInputMask;
		private List<TouchComplex> touchComplexList = new List<TouchComplex>();
		private GameObject[] touchesOld;
		private RaycastHit2D hit;
		public Camera camera;


		void Update()
		{
						if (Input.touchCount > 0)
						{
								foreach (Touch touch in Input.touches)
								{
										// A zero direction makes this a point test that returns
										// the collider under the touch.
										hit = Physics2D.Raycast(camera.ScreenToWorldPoint(touch.position), Vector2.zero, 1000, touchInputMask.value);
										if (hit.collider != null)
										{
												GameObject recipient = hit.transform.gameObject;
												if (touch.phase == TouchPhase.Began)
												{
														recipient.SendMessage("OnTouchDown", hit.point, SendMessageOptions.DontRequireReceiver);

														TouchComplex c;
														c = new TouchComplex();
														c.fingerID = touch.fingerId;
														c.go = recipient;
														touchComplexList.Add(c);
												}
												if (touch.phase == TouchPhase.Ended)
												{

														recipient.SendMessage("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);

														// Ending on any collider drops all of this finger's
														// records, even when OnTouchUp went to a different
														// object.
														touchComplexList.RemoveAll(y => y.fingerID == touch.fingerId);
												}

												if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
												{
														// Stay is sent only while the finger is still on the
														// object it pressed, so a finger sliding onto a new
														// object gives that object neither Down nor Stay.
														int index = touchComplexList.FindIndex(y => y.fingerID == touch.fingerId && y.go == recipient);
														if (index != -1)
														{
																recipient.SendMessage("OnTouchStay", hit.point, SendMessageOptions.DontRequireReceiver);
														}

														// Records for this finger on other objects mean it
														// slid off them, so each gets OnTouchExit and its
														// record is dropped.
														List<TouchComplex> list = touchComplexList.FindAll(y => y.fingerID == touch.fingerId && y.go != recipient);
														foreach (TouchComplex item in list)
														{
																item.go.SendMessage("OnTouchExit", hit.point, SendMessageOptions.DontRequireReceiver);
																touchComplexList.Remove(item);
														}
								

								
												}

												if (touch.phase == TouchPhase.Canceled)
												{

														recipient.SendMessage("OnTouchExit", hit.point, SendMessageOptions.DontRequireReceiver);
														touchComplexList.RemoveAll(y => y.fingerID == touch.fingerId);

												}
										}
										else
										{
												// Records are kept here until the finger is lifted or
												// cancelled, so OnTouchExit repeats every frame the
												// finger stays off all colliders.
												List<TouchComplex> list = touchComplexList.FindAll(y => y.fingerID == touch.fingerId);
												foreach (TouchComplex item in list)
												{
														item.go.SendMessage("OnTouchExit", hit.point, SendMessageOptions.DontRequireReceiver);
												}
												if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
												{
														touchComplexList.RemoveAll(y => y.fingerID == touch.fingerId);
												}
								
												
										}


										
								}

						}

		}




}
