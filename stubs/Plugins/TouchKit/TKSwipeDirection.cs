// Stand-in for TouchKit's TKSwipeDirection: swipe directions as flags, so a recognizer can accept several.
[System.Flags]
public enum TKSwipeDirection
{
	Left = 1,
	Right = 2,
	Up = 4,
	Down = 8,
	All = Left | Right | Up | Down
}
