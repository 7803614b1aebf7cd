// Stand-in for GoKit's GoTweenConfig: what a tween changes (end values of named properties, or a shake), how many
// times it runs and what it calls on each update. Each setter returns the config so calls can be chained.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
	internal class Property
	{
		public string name;
		public object endValue;
	}

	internal class Shake
	{
		public Vector3 magnitude;
	}

	internal List<Property> properties = new List<Property>();
	internal Shake shakeSettings;
	internal int iterations = 1;
	internal GoLoopType loopType;
	internal Action<AbstractGoTween> onUpdateHandler;

	public GoTweenConfig floatProp(string propName, float endValue)
	{
		properties.Add(new Property { name = propName, endValue = endValue });
		return this;
	}

	public GoTweenConfig colorProp(string propName, Color endValue)
	{
		properties.Add(new Property { name = propName, endValue = endValue });
		return this;
	}

	// Shakes the target Transform's euler angles by up to shakeMagnitude, fading out over the tween.
	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType)
	{
		shakeSettings = new Shake { magnitude = shakeMagnitude };
		return this;
	}

	// Runs the tween this many times (-1: forever), looping as loopType says.
	public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}

	public GoTweenConfig onUpdate(Action<AbstractGoTween> onUpdate)
	{
		onUpdateHandler = onUpdate;
		return this;
	}
}
