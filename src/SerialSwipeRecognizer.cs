/*
 * Tracks one finger's drag and reports each time it turns back. touchesBegan records the start
 * point. touchesMoved marks the gesture recognized once the finger is past the minimum distance
 * and runs the direction check. touchesEnded fires the complete event and zeroes the points. The
 * start and change points are shared by these callbacks and the check, which moves both forward on
 * every turn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// recognizes a continuous swipe and reports each change of its direction.
/// </summary>
public class SerialSwipeRecognizer : TKAbstractGestureRecognizer
{
    public event Action<SerialSwipeRecognizer> gestureCompleteEvent;
    public event Action<SerialSwipeRecognizer> gestureRecognizedEvent;

    /// <summary>
    /// event is fired the direction from swipe starting point to swipe end point changes
    /// </summary>
    public event Action OnDirectionChanged;

    public float swipeVelocity
    {
        get;
        private set;
    }

    float _minimumDistance;   //最小距离
    Vector2 _startPoint;      //开始坐标 
    Vector2 _endPoint;        //结束坐标
    Vector2 _changePoint;     //方向转向坐标


    /// <summary>
    /// gets the starting point of the swipe
    /// </summary>
    public Vector2 startPoint
    {
        get { return _startPoint; }
    }


    /// <summary>
    /// gets the ending point of the swipe
    /// </summary>
    public Vector2 endPoint
    {
        get { return _endPoint; }
    }

    public SerialSwipeRecognizer(float minimumDistance)
    {
        // Stored already multiplied by TouchKit's runtime distance modifier; every distance test
        // below uses this scaled value.
        _minimumDistance = minimumDistance * TouchKit.instance.runtimeDistanceModifier;
    }

    /// <summary>
    /// 手指划动时的轨迹
    /// </summary>
    /// <param name="touch"></param>
    /// <returns></returns>
    bool checkForSwipeDirection(TKTouch touch)
    {
        bool directionDidChange = false;  //方向改变标志
        float horizontalDistanceMoved = 0f;  //水平
        float verticalDistanceMoved = 0f;    //垂直 
        _endPoint = touch.position;    //当前坐标  

        // Skipped while either start coordinate is within 0.00075 of zero, which includes the
        // zeroed state that touchesEnded leaves.
        if (System.Math.Abs(_startPoint.x) > 0.00075f && System.Math.Abs(_startPoint.y) > 0.00075f)
        {
            horizontalDistanceMoved = Mathf.Abs(_endPoint.x - _startPoint.x);
            verticalDistanceMoved = Mathf.Abs(_endPoint.y - _startPoint.y);

            Vector2 dir1 = _startPoint - _changePoint;
            Vector2 dir2 = _endPoint - _changePoint;
            // The dot product is non-negative once the finger has swung back at least 90 degrees
            // from the last turn point. Example, minimum 40: start and change are (100,100) and
            // end is (150,100). dir1 is zero, so the dot is 0, and 50 > 40, so it counts and
            // change becomes (150,100). A later end of (200,100) gives a dot of -2500 and no turn.
            directionDidChange = Vector2.Dot(dir1, dir2) >= 0 && (horizontalDistanceMoved > _minimumDistance || verticalDistanceMoved > _minimumDistance);
        }

        if (directionDidChange)
        {
            _startPoint = _changePoint;
            _changePoint = _endPoint; 
        }

        return directionDidChange;
    }
		
    internal override void fireRecognizedEvent()
    {
        if (gestureRecognizedEvent != null)
        {
            gestureRecognizedEvent(this);
        }
    }


    internal override bool touchesBegan(List<TKTouch> touches)
    {
        if (state == TKGestureRecognizerState.Possible)
        {
            _startPoint = touches[0].position; //开始坐标
            _changePoint = _startPoint;

            _trackingTouches.Add(touches[0]);
            state = TKGestureRecognizerState.Began;

        }

        return false;
    }

    internal override void touchesMoved(List<TKTouch> touches)
    {
        if (state == TKGestureRecognizerState.Began ||
            state == TKGestureRecognizerState.RecognizedAndStillRecognizing)
        {
            // Compared squared to avoid a square root. The distance is measured from the start
            // point, which moves forward on each turn.
            if ((touches[0].position - _startPoint).sqrMagnitude >= _minimumDistance * _minimumDistance)
            {
                state = TKGestureRecognizerState.RecognizedAndStillRecognizing;
                // The check runs first, so the points advance even when nothing listens to
                // OnDirectionChanged.
                if (checkForSwipeDirection(touches[0]) && OnDirectionChanged != null)
                {
                    OnDirectionChanged();
                }
            }
        }
    }


    internal override void touchesEnded(List<TKTouch> touches)
    {
        if (gestureCompleteEvent != null)
        {
            gestureCompleteEvent(this);
        }

        state = TKGestureRecognizerState.FailedOrEnded;

        _startPoint.Set(0, 0);    //开始坐标 
        _changePoint = _startPoint;
    }

}
