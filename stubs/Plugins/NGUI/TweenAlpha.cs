// Stand-in for NGUI's TweenAlpha: tweens the alpha of its object's UI element (UIRect) from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null)
			rect.alpha = Mathf.Lerp(from, to, factor);
	}
}
