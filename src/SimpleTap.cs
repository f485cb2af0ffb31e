/*
 * Turns touch callbacks into a click: touch down records a press, and touch up fires the action
 * only if no exit cleared that press in between.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class SimpleTap : MonoBehaviour {

	#region Delegates and events

	public event Utils.DoSomething evtClickEvent;
	public event Utils.DoSomethingWithGO evtClickEventFrom;
	#endregion

	private bool _isPressed;
	protected bool _disable;

	private void Start() {}

	public virtual void Disable(bool value, float alpha = 0.3f) {
		_disable = value;
	}

	protected virtual void OnTouchDown(Vector2 point) {

		// While disabled, down and up are ignored, but an exit still clears the press.
		if(_disable) return;

		_isPressed = true;
	}

	protected virtual void OnTouchExit() {
		_isPressed = false;
	}

	protected virtual void OnTouchUp(Vector2 point) {

		if(_disable) return;

		if(_isPressed) {
			DoAction();
		}
		_isPressed = false;
	}

	private void DoAction() {
		this.SendMessage("DoActionFromClick", SendMessageOptions.DontRequireReceiver); //llama a una funcion del hijo
		// SendMessage runs synchronously, so components on this object handle the click before
		// either event is raised.
		if(evtClickEvent != null) evtClickEvent();
		if(evtClickEventFrom != null) evtClickEventFrom(this.gameObject);
	}

}
