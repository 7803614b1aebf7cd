// Stand-in for NGUI's UICamera: the camera that turns touches on the UI into NGUI events (OnPress, OnClick,
// OnDragStart, OnDrag, OnDragEnd) sent as messages to the touched widget's object. Each frame the first enabled
// UICamera reads the touches of UnityEngine.Input, as on a phone: a finger that goes down presses the topmost object
// under it, the last in hierarchy order (NGUI gives later widgets the higher depth) that a touch reaches and whose box
// collider holds the point in the UI's space (one unit a screen pixel, the camera at the screen's centre: the
// stand-in's UIRoot does not scale). A finger that moves past the threshold drags that object; lifted (or no longer
// among Input's touches) it releases it, and clicks it if it moved less than the threshold and is still under it.
// Tests and the start may also name the touched object (Click/Press/Drag). A touch reaches nothing while the object
// is inactive, while a collider on it is off, or while the UICamera above it is disabled (input blocked); a drag, once
// begun, stays with its object.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// The touch the event being sent belongs to (-1: the left mouse button).
	public static int currentTouchID = -1;

	// The drag movement of the OnDrag event being sent, in UI pixels.
	public static Vector2 currentDelta;

	// NGUI's touch threshold, in pixels: a finger that moved farther drags, one that moved less clicks.
	private const float TouchThreshold = 40f;

	private class Finger
	{
		public GameObject pressed;
		public Vector2 position;
		public Vector2 totalDelta;
		public bool dragStarted;
	}

	private static Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();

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

	private void Update()
	{
		if ((Input.touchCount == 0 && fingers.Count == 0) || Cameras()[0] != this)
			return;
		List<int> down = new List<int>();
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			currentTouchID = touch.fingerId;
			down.Add(touch.fingerId);
			Finger finger;
			if (touch.phase == TouchPhase.Began)
			{
				finger = new Finger { position = touch.position, pressed = Pick(touch.position) };
				fingers[touch.fingerId] = finger;
				Notify(finger.pressed, "OnPress", true);
			}
			else if (fingers.TryGetValue(touch.fingerId, out finger))
			{
				Move(finger, touch.position);
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					Release(touch.fingerId, finger);
			}
		}
		foreach (KeyValuePair<int, Finger> left in new List<KeyValuePair<int, Finger>>(fingers))
		{
			if (down.Contains(left.Key))
				continue;
			currentTouchID = left.Key;
			Release(left.Key, left.Value);
		}
		currentTouchID = -1;
	}

	private static void Move(Finger finger, Vector2 to)
	{
		Vector2 delta = to - finger.position;
		finger.position = to;
		if (delta.sqrMagnitude == 0f)
			return;
		finger.totalDelta = finger.totalDelta + delta;
		if (!finger.dragStarted)
		{
			if (finger.totalDelta.sqrMagnitude <= TouchThreshold * TouchThreshold)
				return;
			finger.dragStarted = true;
			delta = finger.totalDelta;
			Notify(finger.pressed, "OnDragStart", null);
		}
		currentDelta = delta;
		Notify(finger.pressed, "OnDrag", delta);
		currentDelta = new Vector2();
	}

	private static void Release(int fingerId, Finger finger)
	{
		fingers.Remove(fingerId);
		if (finger.dragStarted)
			Notify(finger.pressed, "OnDragEnd", null);
		Notify(finger.pressed, "OnPress", false);
		if (!finger.dragStarted && finger.pressed != null && Pick(finger.position) == finger.pressed)
			Notify(finger.pressed, "OnClick", null);
	}

	// The enabled UI cameras, in the order they were made (the first handles the touches).
	private static List<UICamera> Cameras()
	{
		List<UICamera> cameras = new List<UICamera>();
		foreach (UICamera cam in FindObjectsOfType(typeof(UICamera)))
		{
			if (cam.enabled)
				cameras.Add(cam);
		}
		return cameras;
	}

	// The topmost object under the screen point that a touch reaches, or null.
	private static GameObject Pick(Vector2 at)
	{
		GameObject top = null;
		foreach (UICamera cam in Cameras())
		{
			Vector3 point = cam.transform.position + new Vector3(at.x - Screen.width / 2f, at.y - Screen.height / 2f, 0f);
			foreach (BoxCollider box in cam.GetComponentsInChildren<BoxCollider>())
			{
				Vector3 center = box.transform.TransformPoint(box.center);
				Vector3 scale = box.transform.lossyScale;
				if (System.Math.Abs(point.x - center.x) < System.Math.Abs(box.size.x * scale.x) / 2f
					&& System.Math.Abs(point.y - center.y) < System.Math.Abs(box.size.y * scale.y) / 2f
					&& Reaches(box.gameObject))
					top = box.gameObject;
			}
		}
		return top;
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

	// An event of a finger's touch: NGUI sends it while the object is active.
	private static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
			Send(go, funcName, obj);
	}

	private static void Send(GameObject go, string funcName, object obj)
	{
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
