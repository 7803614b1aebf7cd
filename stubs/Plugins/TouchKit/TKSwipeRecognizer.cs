// Stand-in for TouchKit's TKSwipeRecognizer: recognizes a swipe, a touch that gets minimumDistance away from where
// it began within timeToSwipe seconds. Its direction is the axis it moved along most (Left/Right or Up/Down); a
// swipe in a direction not asked for fails. The event fires once per swipe, as soon as the distance is reached
// (or when the touch is released there). maximumNumberOfTouches: the swipe fails once more fingers than this are down.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TKSwipeRecognizer : TKAbstractGestureRecognizer
{
	public event Action<TKSwipeRecognizer> gestureRecognizedEvent;

	private TKSwipeDirection _swipesToDetect;
	private float _minimumDistance;
	private float _timeToSwipe;
	private int _maximumNumberOfTouches;

	private Vector2 _startPoint;
	private float _startTime;

	public TKSwipeDirection completedSwipeDirection { get; private set; }

	// minimumDistance is in TouchKit's design points (see TouchKit.runtimeDistanceModifier).
	public TKSwipeRecognizer(TKSwipeDirection swipesToDetect, float minimumDistance, float timeToSwipe, int maximumNumberOfTouches)
	{
		_swipesToDetect = swipesToDetect;
		_minimumDistance = minimumDistance * TouchKit.instance.runtimeDistanceModifier;
		_timeToSwipe = timeToSwipe;
		_maximumNumberOfTouches = maximumNumberOfTouches;
	}

	internal override void fireRecognizedEvent()
	{
		if (gestureRecognizedEvent != null)
			gestureRecognizedEvent(this);
	}

	internal override bool touchesBegan(List<TKTouch> touches)
	{
		if (state == TKGestureRecognizerState.Possible)
		{
			_startPoint = touches[0].position;
			_startTime = Time.realtimeSinceStartup;
			state = TKGestureRecognizerState.Began;
		}
		if (state == TKGestureRecognizerState.Began)
		{
			_trackingTouches.AddRange(touches);
			if (_trackingTouches.Count > _maximumNumberOfTouches)
				state = TKGestureRecognizerState.FailedOrEnded;
		}
		return false;
	}

	internal override void touchesMoved(List<TKTouch> touches)
	{
		if (state == TKGestureRecognizerState.Began)
			checkForSwipe(_trackingTouches[0]);
	}

	internal override void touchesEnded(List<TKTouch> touches)
	{
		if (state == TKGestureRecognizerState.Began && touches.Contains(_trackingTouches[0]))
			checkForSwipe(_trackingTouches[0]);
		if (state == TKGestureRecognizerState.Began)
			state = TKGestureRecognizerState.FailedOrEnded;
	}

	private void checkForSwipe(TKTouch touch)
	{
		if (Time.realtimeSinceStartup - _startTime > _timeToSwipe)
		{
			state = TKGestureRecognizerState.FailedOrEnded;
			return;
		}

		Vector2 moved = touch.position - _startPoint;
		if (moved.sqrMagnitude < _minimumDistance * _minimumDistance)
			return;

		TKSwipeDirection direction;
		if (Mathf.Abs(moved.x) >= Mathf.Abs(moved.y))
			direction = moved.x < 0f ? TKSwipeDirection.Left : TKSwipeDirection.Right;
		else
			direction = moved.y < 0f ? TKSwipeDirection.Down : TKSwipeDirection.Up;

		if ((direction & _swipesToDetect) != 0)
		{
			completedSwipeDirection = direction;
			fireRecognizedEvent();
		}
		state = TKGestureRecognizerState.FailedOrEnded;
	}
}
