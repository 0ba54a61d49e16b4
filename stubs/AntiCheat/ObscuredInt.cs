// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt): written from the game's callers,
// not from the toolkit's source. Behaves as a plain int (no memory obfuscation).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
	{
		int value;

		ObscuredInt(int value)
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

		public static ObscuredInt operator --(ObscuredInt input)
		{
			return new ObscuredInt(input.value - 1);
		}

		public bool Equals(ObscuredInt other)
		{
			return value == other.value;
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredInt && Equals((ObscuredInt)obj);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public int CompareTo(ObscuredInt other)
		{
			return value.CompareTo(other.value);
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}

namespace CodeStage.AntiCheat.Storage
{
	/// <summary>Imported by BingoStoryMapData.cs; nothing of it is called.</summary>
	public static class ObscuredPrefs
	{
	}
}
