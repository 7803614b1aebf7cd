/*
 * A singleton asset holding the lane width, difficulty segments and player tuning values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fennerel
{
	public class ScriptableGameConfig : ScriptableSingleton<ScriptableGameConfig>
	{
		[SerializeField]
		public float	PlatformLaneWidth;

		[SerializeField]
		public List<int> DifficultySegments;

		[SerializeField]
		public PlayerConfig Player;
	}
}
