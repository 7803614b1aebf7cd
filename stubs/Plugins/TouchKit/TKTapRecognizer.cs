// Stand-in for TouchKit's TKTapRecognizer: recognizes a tap, a single touch released within MaxDuration seconds
// of its press without moving more than MaxMovement design points (see TouchKit.runtimeDistanceModifier).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A second finger pressed before release fails the tap; the event fires straight from
/// touchesEnded, then the state ends, so the base class returns it to Possible.
/// </summary>
public class TKTapRecognizer : TKAbstractGestureRecognizer
{
	private const float MaxDuration = 0.5f;
	private const float MaxMovement = 5f;

	public event Action<TKTapRecognizer> gestureRecognizedEvent;

	private Vector2 _startPoint;
	private float _startTime;

	internal override void fireRecognizedEvent()
	{
		if (gestureRecognizedEvent != null)
			gestureRecognizedEvent(this);
	}

	internal override bool touchesBegan(List<TKTouch> touches)
	{
		if (state == TKGestureRecognizerState.Possible)
		{
			_trackingTouches.Add(touches[0]);
			_startPoint = touches[0].position;
			_startTime = Time.realtimeSinceStartup;
			state = TKGestureRecognizerState.Began;
		}
		else if (state == TKGestureRecognizerState.Began)
		{
			state = TKGestureRecognizerState.FailedOrEnded;
		}
		return false;
	}

	internal override void touchesMoved(List<TKTouch> touches)
	{
		if (state == TKGestureRecognizerState.Began && movedTooFar(touches[0]))
			state = TKGestureRecognizerState.FailedOrEnded;
	}

	internal override void touchesEnded(List<TKTouch> touches)
	{
		if (state == TKGestureRecognizerState.Began && !movedTooFar(touches[0]) && Time.realtimeSinceStartup - _startTime <= MaxDuration)
			fireRecognizedEvent();
		state = TKGestureRecognizerState.FailedOrEnded;
	}

	private bool movedTooFar(TKTouch touch)
	{
		float maxMovement = MaxMovement * TouchKit.instance.runtimeDistanceModifier;
		return (touch.position - _startPoint).sqrMagnitude > maxMovement * maxMovement;
	}
}
