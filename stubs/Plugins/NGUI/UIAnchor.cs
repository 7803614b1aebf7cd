// Stand-in for NGUI's UIAnchor: names the side of the screen its object is kept on.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		Center
	}

	public Side side = Side.Center;
}
