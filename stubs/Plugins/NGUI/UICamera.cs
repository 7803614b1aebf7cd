// Stand-in for NGUI's UICamera: the camera that turns touches on the UI into NGUI events (OnPress, OnClick,
// OnDragStart, OnDrag, OnDragEnd) sent as messages to the touched widget's object. Here the touch is named by whoever
// plays the person's part (a test, the start program) through Click/Press/Drag. A touch reaches nothing while the
// object is inactive, while a collider on it is off, or while the UICamera above it is disabled (input blocked);
// a drag, once begun, stays with its object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// The touch the event being sent belongs to (-1: the left mouse button).
	public static int currentTouchID = -1;

	// The drag movement of the OnDrag event being sent, in UI pixels.
	public static Vector2 currentDelta;

	public static void Click(GameObject go)
	{
		if (Reaches(go))
			Send(go, "OnClick", null);
	}

	public static void Press(GameObject go, bool isPressed)
	{
		if (Reaches(go))
			Send(go, "OnPress", isPressed);
	}

	// One whole drag of go by delta: OnDragStart, OnDrag(delta), OnDragEnd. The drag stays with go once begun.
	public static void Drag(GameObject go, Vector2 delta)
	{
		if (!Reaches(go))
			return;
		Send(go, "OnDragStart", null);
		currentDelta = delta;
		Send(go, "OnDrag", delta);
		currentDelta = new Vector2();
		Send(go, "OnDragEnd", null);
	}

	// Whether a touch on go gets to it.
	private static bool Reaches(GameObject go)
	{
		if (go == null || !go.activeInHierarchy)
			return false;
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && !collider.enabled)
			return false;
		UICamera cam = go.transform.GetComponentInParent<UICamera>();
		return cam == null || cam.enabled;
	}

	private static void Send(GameObject go, string funcName, object obj)
	{
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
