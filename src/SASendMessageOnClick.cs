/*
 * On click, calls MethodName on Reciver through SendMessage; a missing method is ignored without
 * error.
 */
using UnityEngine;

public class SASendMessageOnClick : SAOnClickAction {
	public GameObject Reciver;
	public string MethodName;
	
	protected override void OnClick ()
	{
		Reciver.SendMessage(MethodName, SendMessageOptions.DontRequireReceiver);
	}
}
