// Stand-in for TouchKit's TouchKit: the object (made on first use, kept across scene loads) that reads the touches
// of UnityEngine.Input every frame (Update) and hands them to the added gesture recognizers. A finger that is no
// longer among Input's touches counts as released.
using System.Collections.Generic;
using UnityEngine;

public class TouchKit : MonoBehaviour
{
	// Recognizer distances are in points of a screen this many pixels wide.
	private const float DesignWidth = 320f;

	private static TouchKit _instance;

	private List<TKAbstractGestureRecognizer> _gestureRecognizers = new List<TKAbstractGestureRecognizer>();
	private Dictionary<int, TKTouch> _liveTouches = new Dictionary<int, TKTouch>();

	public static TouchKit instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("TouchKit").AddComponent<TouchKit>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	// Pixels of this screen per design point (Screen.width / 320).
	public float runtimeDistanceModifier
	{
		get { return Screen.width / DesignWidth; }
	}

	public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
	{
		instance._gestureRecognizers.Add(recognizer);
	}

	private void Update()
	{
		List<TKTouch> touches = new List<TKTouch>();
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			TKTouch tkTouch;
			if (!_liveTouches.TryGetValue(touch.fingerId, out tkTouch))
			{
				if (touch.phase != TouchPhase.Began)
					continue;
				tkTouch = new TKTouch(touch.fingerId);
				_liveTouches.Add(touch.fingerId, tkTouch);
			}
			tkTouch.position = touch.position;
			tkTouch.phase = touch.phase == TouchPhase.Canceled ? TouchPhase.Ended : touch.phase;
			touches.Add(tkTouch);
		}
		foreach (TKTouch tkTouch in _liveTouches.Values)
		{
			if (!touches.Contains(tkTouch))
			{
				tkTouch.phase = TouchPhase.Ended;
				touches.Add(tkTouch);
			}
		}
		foreach (TKTouch tkTouch in touches)
		{
			if (tkTouch.phase == TouchPhase.Ended)
				_liveTouches.Remove(tkTouch.fingerId);
		}

		if (touches.Count == 0)
			return;
		foreach (TKAbstractGestureRecognizer recognizer in _gestureRecognizers.ToArray())
			recognizer.recognizeTouches(touches);
	}
}
