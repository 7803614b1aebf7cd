// Stand-in for NGUI's UIDragScrollView: a widget that scrolls scrollView when dragged (the game's subclass does
// the scrolling). When scrollView is not set, Awake takes the first UIScrollView on this object's parents.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	private void Awake()
	{
		if (scrollView == null)
			scrollView = NGUITools.FindInParents<UIScrollView>(transform);
	}
}
