// Stand-in for PigeonCoopToolkit's TrailRenderer_Base (Effects.Trails): while Emit is on, the trail lays a point
// at its object's position every frame; each point lasts Lifetime seconds. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public abstract class TrailRenderer_Base : MonoBehaviour
	{
		private const float Lifetime = 1f;

		public bool Emit;

		private List<Vector3> _points = new List<Vector3>();
		private List<float> _times = new List<float>();

		private void Update()
		{
			while (_times.Count > 0 && Time.time - _times[0] > Lifetime)
			{
				_points.RemoveAt(0);
				_times.RemoveAt(0);
			}
			if (Emit)
			{
				_points.Add(transform.position);
				_times.Add(Time.time);
			}
		}

		// Removes every point of the trail and sets Emit to emitState.
		public void ClearSystem(bool emitState)
		{
			_points.Clear();
			_times.Clear();
			Emit = emitState;
		}
	}
}
