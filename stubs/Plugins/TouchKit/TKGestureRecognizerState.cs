// Stand-in for TouchKit's TKGestureRecognizerState: where a recognizer is in reading one gesture.
public enum TKGestureRecognizerState
{
	// Waiting for a gesture to start.
	Possible,
	// Touches are being tracked; the gesture is not recognized yet.
	Began,
	// The gesture is recognized and goes on; entering this state fires the recognizer's event.
	RecognizedAndStillRecognizing,
	// The gesture failed or is over; once its touches are released the recognizer waits again.
	FailedOrEnded
}
