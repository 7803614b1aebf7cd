// Stand-in for NGUI's TweenRotation: tweens its object's localRotation from `from` to `to`.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Quaternion from = Quaternion.identity;
	public Quaternion to = Quaternion.identity;

	// Turns go from its present rotation to rot over duration seconds.
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = go.transform.localRotation;
		comp.to = rot;
		return comp;
	}

	protected override void Sample(float factor)
	{
		transform.localRotation = Quaternion.Slerp(from, to, factor);
	}
}
