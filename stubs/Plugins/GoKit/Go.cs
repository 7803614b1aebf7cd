// Stand-in for GoKit's Go: the tween runner. One Go object (made on first use, kept across scene loads) advances
// every tween by Time.deltaTime in its Update, so turning its GameObject off holds all tweens where they are.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
	private static Go _instance;
	private List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

	public static Go instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("GoKit").AddComponent<Go>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	// Starts tweening target's properties named in config over duration seconds.
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		instance._tweens.Add(tween);
		return tween;
	}

	// Stops the tween where it is; false if Go was not running it.
	public static bool removeTween(AbstractGoTween tween)
	{
		return instance._tweens.Remove(tween);
	}

	private void Update()
	{
		foreach (AbstractGoTween tween in _tweens.ToArray())
		{
			tween.update(Time.deltaTime);
			if (tween.isComplete && tween.autoRemoveOnComplete)
				_tweens.Remove(tween);
		}
	}
}
