// Stand-in for GoKit's GoTween: tweens named float and Color properties (or fields) of any object, found by
// reflection, from the values they have when the tween is made to the config's end values, and shakes a Transform.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class GoTween : AbstractGoTween
{
	private object _target;
	private List<GoTweenConfig.Property> _properties = new List<GoTweenConfig.Property>();
	private List<object> _startValues = new List<object>();
	private GoTweenConfig.Shake _shake;
	private Vector3 _shakeOffset;

	internal GoTween(object target, float duration, GoTweenConfig config)
	{
		_target = target;
		this.duration = duration;
		iterations = config.iterations;
		loopType = config.loopType;
		onUpdateHandler = config.onUpdateHandler;
		_shake = config.shakeSettings;

		foreach (GoTweenConfig.Property property in config.properties)
		{
			object start = getValue(property.name);
			if (start == null)
			{
				Debug.LogError("GoTween: " + target.GetType().Name + " has no property named " + property.name);
				continue;
			}
			_properties.Add(property);
			_startValues.Add(start);
		}
	}

	protected override void apply(float t, bool complete)
	{
		for (int i = 0; i < _properties.Count; i++)
		{
			object start = _startValues[i];
			object end = _properties[i].endValue;
			if (start is float)
				setValue(_properties[i].name, Mathf.Lerp((float)start, (float)end, t));
			else
				setValue(_properties[i].name, lerp((Color)start, (Color)end, t));
		}

		if (_shake != null)
			applyShake(t, complete);
	}

	// Turns the transform's euler angles by a random offset within the magnitude, shrinking to nothing by the end.
	// The previous offset is taken back first, so whatever else turns the transform keeps its effect.
	private void applyShake(float t, bool complete)
	{
		Transform transform = (Transform)_target;
		Vector3 offset = Vector3.zero;
		if (!complete && t > 0f)
		{
			Vector3 magnitude = _shake.magnitude * (1f - t);
			offset = new Vector3(Random.Range(-magnitude.x, magnitude.x), Random.Range(-magnitude.y, magnitude.y), Random.Range(-magnitude.z, magnitude.z));
		}
		transform.localEulerAngles = transform.localEulerAngles - _shakeOffset + offset;
		_shakeOffset = offset;
	}

	private static Color lerp(Color a, Color b, float t)
	{
		return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
	}

	private object getValue(string name)
	{
		PropertyInfo property = _target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (property != null)
			return property.GetValue(_target, null);
		FieldInfo field = _target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (field != null)
			return field.GetValue(_target);
		return null;
	}

	private void setValue(string name, object value)
	{
		PropertyInfo property = _target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (property != null)
			property.SetValue(_target, value, null);
		else
			_target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(_target, value);
	}
}
