// Stand-in for NGUI's UIScrollView: content that is scrolled by moving this object.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	// Scrolls by the drag delta of the touch UICamera is sending (UICamera.currentDelta).
	public void Drag()
	{
		MoveRelative(new Vector3(UICamera.currentDelta.x, UICamera.currentDelta.y, 0f));
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
	}
}
