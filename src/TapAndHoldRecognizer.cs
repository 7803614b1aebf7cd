/*
 * Recognizes a tap-and-hold. It begins on a touch, becomes recognized while that touch stays
 * still, and fires gestureCompleteEvent and ends when the touches end. Movement does not cancel
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TapAndHoldRecognizer : TKAbstractGestureRecognizer
{
    public TapAndHoldRecognizer()
    {
    }
    public event Action<TapAndHoldRecognizer> gestureRecognizedEvent;
    public event Action<TapAndHoldRecognizer> gestureCompleteEvent;

    internal override void fireRecognizedEvent()
    {
        if (gestureRecognizedEvent != null)
            gestureRecognizedEvent(this);
    }

    internal override bool touchesBegan(List<TKTouch> touches)
    {
        // Only the first touch is tracked, and only when the recognizer is waiting in Possible.
        if (state == TKGestureRecognizerState.Possible)
        {
            _trackingTouches.Add(touches[0]);
            state = TKGestureRecognizerState.Began;
        }

        return false;
    }

    internal override void touchesStationary(List<TKTouch> touches)
    {
        if (state == TKGestureRecognizerState.RecognizedAndStillRecognizing || state == TKGestureRecognizerState.Began)
            state = TKGestureRecognizerState.RecognizedAndStillRecognizing;
    }

    internal override void touchesMoved(List<TKTouch> touches)
    {

    }


    internal override void touchesEnded(List<TKTouch> touches)
    {
        if (gestureCompleteEvent != null)
            gestureCompleteEvent(this);
        // Completion fires before the state is set to FailedOrEnded, even if the hold was never
        // recognized.
        state = TKGestureRecognizerState.FailedOrEnded;
    }
}
