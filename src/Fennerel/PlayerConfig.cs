using System.Collections.Generic;
using UnityEngine;

namespace Fennerel
{
	[System.Serializable]
	public class PlayerConfig
	{
        public List<float> SpeedShifts;

		public float DefaultComboTime = 5;
		/// <summary>
		/// Time that allows to keep in touch with coin series
		/// </summary>
		public float SerialHitTime = 5;

		public float InvincibleTime = 1.5f;
	}
}
