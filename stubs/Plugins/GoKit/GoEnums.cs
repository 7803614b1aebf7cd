// Stand-in for GoKit's GoLoopType and GoShakeType enums.

// How the iterations of a tween follow each other: PingPong runs every second iteration backwards.
public enum GoLoopType
{
	PingPong
}

// What a shake moves: Eulers turns the Transform's euler angles.
public enum GoShakeType
{
	Eulers
}
