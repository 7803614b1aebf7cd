// Stand-in for TouchKit's TKAbstractGestureRecognizer: the base of every gesture recognizer. TouchKit hands it the
// touches of each frame; it passes on those that began, and of the others those it tracks, sorted by phase to the
// touchesBegan/Moved/Stationary/Ended overrides. Released touches stop being tracked, and once it tracks none the
// recognizer waits for a new gesture (state Possible). Setting state to RecognizedAndStillRecognizing fires the event.
using System.Collections.Generic;
using UnityEngine;

public abstract class TKAbstractGestureRecognizer
{
	protected List<TKTouch> _trackingTouches = new List<TKTouch>();

	private TKGestureRecognizerState _state = TKGestureRecognizerState.Possible;

	public TKGestureRecognizerState state
	{
		get { return _state; }
		protected set
		{
			_state = value;
			if (value == TKGestureRecognizerState.RecognizedAndStillRecognizing)
				fireRecognizedEvent();
		}
	}

	// Takes the touches that began. The answer (true: the touches are taken) is not used by TouchKit here.
	internal virtual bool touchesBegan(List<TKTouch> touches)
	{
		return false;
	}

	internal virtual void touchesMoved(List<TKTouch> touches)
	{
	}

	internal virtual void touchesStationary(List<TKTouch> touches)
	{
	}

	internal virtual void touchesEnded(List<TKTouch> touches)
	{
	}

	internal abstract void fireRecognizedEvent();

	internal void recognizeTouches(List<TKTouch> touches)
	{
		List<TKTouch> began = new List<TKTouch>();
		List<TKTouch> moved = new List<TKTouch>();
		List<TKTouch> stationary = new List<TKTouch>();
		List<TKTouch> ended = new List<TKTouch>();
		foreach (TKTouch touch in touches)
		{
			if (touch.phase == TouchPhase.Began)
				began.Add(touch);
			else if (!_trackingTouches.Contains(touch))
				continue;
			else if (touch.phase == TouchPhase.Moved)
				moved.Add(touch);
			else if (touch.phase == TouchPhase.Stationary)
				stationary.Add(touch);
			else
				ended.Add(touch);
		}

		if (began.Count > 0)
			touchesBegan(began);
		if (moved.Count > 0)
			touchesMoved(moved);
		if (stationary.Count > 0)
			touchesStationary(stationary);
		if (ended.Count > 0)
		{
			touchesEnded(ended);
			foreach (TKTouch touch in ended)
				_trackingTouches.Remove(touch);
		}

		if (_trackingTouches.Count == 0 && _state != TKGestureRecognizerState.Possible)
			_state = TKGestureRecognizerState.Possible;
	}
}
