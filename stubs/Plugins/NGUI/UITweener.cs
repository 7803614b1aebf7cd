// Stand-in for NGUI's UITweener: the base of the tweens. An enabled tween moves its value from its start to its end
// over duration seconds in the frame loop (Update, by Time.unscaledDeltaTime, so UI tweens go on while Time.timeScale
// is 0); when it gets there it turns itself off and calls its onFinished delegates (they stay, and are called again
// at each later finish). A finished tween stays at its end: turning it on again (enabled = true, or PlayForward) only
// finishes it again at the next frame; ResetToBeginning puts it back at the start, so that it plays again.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		// Plays once and stops.
		Once
	}

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	// How far the tween is, 0 (start) to 1 (end).
	private float _factor;

	private void Update()
	{
		_factor = duration > 0f ? Mathf.Min(1f, _factor + Time.unscaledDeltaTime / duration) : 1f;
		Sample(_factor);
		if (_factor >= 1f)
		{
			enabled = false;
			foreach (EventDelegate del in onFinished.ToArray())
				del.Execute();
		}
	}

	public void PlayForward()
	{
		enabled = true;
	}

	// Puts the value back at the start; the tween plays from there while it is on.
	public void ResetToBeginning()
	{
		_factor = 0f;
		Sample(0f);
	}

	public void AddOnFinished(EventDelegate.Callback callback)
	{
		AddOnFinished(new EventDelegate(callback));
	}

	// Adds del to onFinished unless an equal delegate is there already.
	public void AddOnFinished(EventDelegate del)
	{
		if (!onFinished.Contains(del))
			onFinished.Add(del);
	}

	// Starts a tween of type T on go from where it is now: duration set, finish delegates of an earlier tween cleared.
	internal static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.duration = duration;
		comp._factor = 0f;
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}

	// Sets the tweened value for factor (0..1).
	protected abstract void Sample(float factor);
}
