// Stand-in for NGUI's EventDelegate: a call to make later, either a Callback or a method of a MonoBehaviour named
// by a string (found by reflection, public or not, taking no arguments). Two EventDelegates are equal when they
// make the same call.
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	private MonoBehaviour _target;
	private string _methodName;
	private Callback _callback;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		_target = target;
		_methodName = methodName;
	}

	internal EventDelegate(Callback callback)
	{
		_callback = callback;
	}

	// Makes the call; a method of a destroyed target is not called.
	internal void Execute()
	{
		if (_callback != null)
		{
			_callback();
			return;
		}
		if (_target == null)
			return;
		for (System.Type type = _target.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo method = type.GetMethod(_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(_target, null);
				return;
			}
		}
		Debug.LogError("EventDelegate: " + _target.GetType().Name + " has no method " + _methodName + "()");
	}

	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other == null)
			return false;
		if (_callback != null)
			return _callback.Equals(other._callback);
		return other._callback == null && ReferenceEquals(_target, other._target) && _methodName == other._methodName;
	}

	public override int GetHashCode()
	{
		return _callback != null ? _callback.GetHashCode() : (_methodName ?? "").GetHashCode();
	}
}
