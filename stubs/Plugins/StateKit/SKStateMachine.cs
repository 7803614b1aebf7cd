// Stand-in for Prime31 StateKit's SKStateMachine<T>: holds one instance of each added state and runs the current one.
// IsInState<S>() and revertToPreviousState() belong to the machine here because the game calls them on it.
using System;
using System.Collections.Generic;

namespace Prime31.StateKit
{
	public class SKStateMachine<T>
	{
		private T _context;
		private Dictionary<Type, SKState<T>> _states = new Dictionary<Type, SKState<T>>();
		private SKState<T> _currentState;
		private SKState<T> _previousState;

		// Starts in initialState: it is added and begun.
		public SKStateMachine(T context, SKState<T> initialState)
		{
			_context = context;
			addState(initialState);
			_currentState = initialState;
			_currentState.begin();
		}

		public void addState(SKState<T> state)
		{
			state.setContext(_context);
			_states[state.GetType()] = state;
		}

		// Lets the current state reason about a change, then updates it.
		public void update(float deltaTime)
		{
			_currentState.reason();
			_currentState.update(deltaTime);
		}

		// Ends the current state and begins the added state of type R; nothing happens when R is already current.
		public R changeState<R>() where R : SKState<T>
		{
			Type newType = typeof(R);
			if (_currentState.GetType() == newType)
				return (R)_currentState;

			SKState<T> next;
			if (!_states.TryGetValue(newType, out next))
				throw new Exception(GetType().Name + ": state " + newType.Name + " does not exist. Did you forget to add it by calling addState?");

			return (R)enter(next);
		}

		public bool IsInState<S>() where S : SKState<T>
		{
			return _currentState.GetType() == typeof(S);
		}

		// Goes back to the state the machine was in before the current one (nothing happens if there was none).
		public void revertToPreviousState()
		{
			if (_previousState != null)
				enter(_previousState);
		}

		private SKState<T> enter(SKState<T> next)
		{
			_currentState.end();
			_previousState = _currentState;
			_currentState = next;
			_currentState.begin();
			return _currentState;
		}
	}
}
