// Stand-in for TouchKit's TKTouch: one finger as TouchKit hands it to the recognizers. TouchKit keeps one TKTouch
// per finger from its press to its release and updates it every frame.
using UnityEngine;

public class TKTouch
{
	// Screen position in pixels.
	public Vector2 position;

	internal int fingerId;
	internal TouchPhase phase;

	internal TKTouch(int fingerId)
	{
		this.fingerId = fingerId;
	}
}
