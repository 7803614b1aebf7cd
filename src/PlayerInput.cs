/*
 * Turns touch gestures into game actions for a Player view component. Awake builds four
 * recognizers and registers them with TouchKit. OnEnable hooks their events to private handlers
 * and OnDisable unhooks the same set, so the handlers forward gestures only while the component is
 * enabled. Each handler re-raises one of the public actions that other code subscribes to, and
 * swipes are split by direction into four separate actions.
 */
using UnityEngine;

public class PlayerInput : Fennerel.ElementViewComponent<Player>
{
    /// <summary>
    /// 单击按键
    /// </summary>
    public System.Action OnTapScreen = delegate { };

    /// <summary>
    /// 按住
    /// </summary>
    public System.Action OnTapAndHoldScreen = delegate { };
    /// <summary>
    /// Raised from the tap-and-hold recognizer's gestureCompleteEvent.
    /// </summary>
    public System.Action OnTapAndHoldScreenCompleted = delegate { };

    /// <summary>
    /// 滑动完成
    /// </summary>
    public System.Action OnSerialSwipeScreenCompleted = delegate { };

    /// <summary>
    /// 方向变化
    /// </summary>
    public System.Action OnSwipeDirectionChanged = delegate { };

    /// <summary>
    /// 滑动手机屏幕
    /// </summary>
    public System.Action<Vector2> OnSerialSwipeSceen = delegate { };


    /// <summary>
    /// Only one of these four fires per recognized swipe, chosen by the recognizer's completed
    /// direction.
    /// </summary>
    public System.Action OnSwipeLeft = delegate { };
    public System.Action OnSwipeRight = delegate { };
    public System.Action OnSwipeUp = delegate { };
    public System.Action OnSwipeDown = delegate { };

    private TKTapRecognizer _tapRecognizer;
    private TKSwipeRecognizer _swipeRecognizer;
    private TapAndHoldRecognizer _tapAndHoldRecognizer;
    private SerialSwipeRecognizer _serialSwipeRecognizer;

    private void Awake()
    {
        // All four recognizers must exist by the end of Awake because OnEnable, which Unity runs
        // after Awake, subscribes to their events.
        _swipeRecognizer = new TKSwipeRecognizer(TKSwipeDirection.All, 8f, 8f, 10);
        _serialSwipeRecognizer = new SerialSwipeRecognizer(8f);
        _tapRecognizer = new TKTapRecognizer();
        _tapAndHoldRecognizer = new TapAndHoldRecognizer();

        TouchKit.addGestureRecognizer(_swipeRecognizer);
        TouchKit.addGestureRecognizer(_tapRecognizer);
        TouchKit.addGestureRecognizer(_tapAndHoldRecognizer);
        TouchKit.addGestureRecognizer(_serialSwipeRecognizer);
    }

    void Update()
    {
    }

    private void OnEnable()
    {
        // Each += here is matched by a -= in OnDisable; adding a subscription to one without the
        // other would leave a handler attached after disable, or attach it twice after re-enable.
        _swipeRecognizer.gestureRecognizedEvent += OnSwipe;
        _tapRecognizer.gestureRecognizedEvent += OnTap;
        _tapAndHoldRecognizer.gestureRecognizedEvent += OnTapAndHold;
        _tapAndHoldRecognizer.gestureCompleteEvent += OnTapAndHoldCompleted;
        _serialSwipeRecognizer.gestureRecognizedEvent += OnSerialSwipe;
        _serialSwipeRecognizer.OnDirectionChanged += OnDirectionChanged;
        _serialSwipeRecognizer.gestureCompleteEvent += OnSerialSwipeCompleted;
    }

    private void OnDisable()
    {
        _swipeRecognizer.gestureRecognizedEvent -= OnSwipe;
        _tapRecognizer.gestureRecognizedEvent -= OnTap;
        _tapAndHoldRecognizer.gestureRecognizedEvent -= OnTapAndHold;
        _tapAndHoldRecognizer.gestureCompleteEvent -= OnTapAndHoldCompleted;
        _serialSwipeRecognizer.gestureRecognizedEvent -= OnSerialSwipe;
        _serialSwipeRecognizer.OnDirectionChanged -= OnDirectionChanged;
        _serialSwipeRecognizer.gestureCompleteEvent -= OnSerialSwipeCompleted;
    }

    private void OnSwipe(TKSwipeRecognizer recognizer)
    {
        // Any direction other than the four cardinal ones falls through the switch and raises
        // nothing.
        switch (recognizer.completedSwipeDirection)
        {
            case TKSwipeDirection.Left:
                OnSwipeLeft();
                break;
            case TKSwipeDirection.Right:
                OnSwipeRight();
                break;
            case TKSwipeDirection.Up:
                OnSwipeUp();
                break;
            case TKSwipeDirection.Down:
                OnSwipeDown();
                break;
        }
    }

    private void OnSerialSwipeCompleted(SerialSwipeRecognizer recognizer)
    {
        // The null check covers a subscriber that replaced the empty default by assigning null to
        // the public field.
        if(OnSerialSwipeScreenCompleted != null)
           OnSerialSwipeScreenCompleted();
    }

    private void OnDirectionChanged()
    {
        if(OnSwipeDirectionChanged != null)
            OnSwipeDirectionChanged();
    }

    private void OnSerialSwipe(SerialSwipeRecognizer recognizer)
    {
        // Forwards the recognizer's endPoint as the swipe position.
        if(OnSerialSwipeSceen != null)
            OnSerialSwipeSceen(recognizer.endPoint);
    }

    private void OnTap(TKTapRecognizer recognizer)
    {
        OnTapScreen();
    }

    private void OnTapAndHold(TapAndHoldRecognizer recognizer)
    {
        OnTapAndHoldScreen();
    }

    private void OnTapAndHoldCompleted(TapAndHoldRecognizer recognizer)
    {
        OnTapAndHoldScreenCompleted();
    }
}
