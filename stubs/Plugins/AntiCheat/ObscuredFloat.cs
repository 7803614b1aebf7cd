// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredFloat: here a plain float value, kept in memory as it is.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredFloat
	{
		private float value;

		private ObscuredFloat(float value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.value;
		}
	}
}
