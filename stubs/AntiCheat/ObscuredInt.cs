// Stand-in for the Anti-Cheat Toolkit's ObscuredInt: holds the plain int.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt
	{
		/// <summary>
		/// The Anti-Cheat Toolkit keeps this value encrypted in memory; this stub keeps the plain
		/// int.
		/// </summary>
		private int value;

		private ObscuredInt(int value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.value;
		}

		public static ObscuredInt operator ++(ObscuredInt input)
		{
			return new ObscuredInt(input.value + 1);
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}
