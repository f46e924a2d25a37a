/*
 * Argument guards that throw ArgumentOutOfRangeException with a message built from table strings
 * and the limits. Doubles must lie within -2147483648 to 4294967295 inclusive, the span from
 * int.MinValue to uint.MaxValue; NaN passes because both comparisons are false. Counts must not
 * exceed 2147483647, but the first count may also be uint.MaxValue, so 4294967295u passes as first
 * and throws as second.
 */
using System;

internal static class RangeChecker
{

	internal static void CheckDoubleRange(double value)
	{
		if (value < -2147483648.0 || value > 4294967295.0)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582810326), StringTable2.art(-582783043) + -2147483648.0 + StringTable2.art(-582807653) + 4294967295.0 + StringTable2.art(-582795597));
		}
	}

	/// <summary>
	/// first is checked before second, so when both are out of range only first's parameter key is
	/// reported.
	/// </summary>
	internal static void CheckDoubleRangePair(double first, double second)
	{
		if (first < -2147483648.0 || first > 4294967295.0)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582810326), StringTable2.art(-582783043) + -2147483648.0 + StringTable2.art(-582807653) + 4294967295.0 + StringTable2.art(-582795597));
		}
		if (second < -2147483648.0 || second > 4294967295.0)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582783083), StringTable2.art(-582783043) + -2147483648.0 + StringTable2.art(-582807653) + 4294967295.0 + StringTable2.art(-582795597));
		}
	}

	/// <summary>
	/// Values 0 to 2147483647 and uint.MaxValue pass; 2147483648u throws.
	/// </summary>
	internal static void CheckUIntRange(uint value)
	{
		if (value > 2147483647u && value != uint.MaxValue)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582808991), StringTable2.art(-582783125) + 2147483647u + StringTable2.art(-582795597));
		}
	}

	internal static void CheckUIntRangePair(uint first, uint second)
	{
		if (first > 2147483647u && first != uint.MaxValue)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582808991), StringTable2.art(-582783125) + 2147483647u + StringTable2.art(-582795597));
		}
		if (second > 2147483647u)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582809169), StringTable2.art(-582783125) + 2147483647u + StringTable2.art(-582795597));
		}
	}

	/// <summary>
	/// Both counts are checked before either value, so a bad count is reported ahead of a bad
	/// value.
	/// </summary>
	internal static void CheckDoubleUIntRangePair(double firstValue, double secondValue, uint firstCount, uint secondCount)
	{
		if (firstCount > 2147483647u && firstCount != uint.MaxValue)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582808991), StringTable2.art(-582783125) + 2147483647u + StringTable2.art(-582795597));
		}
		if (secondCount > 2147483647u)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582809169), StringTable2.art(-582783125) + 2147483647u + StringTable2.art(-582795597));
		}
		if (firstValue < -2147483648.0 || firstValue > 4294967295.0)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582810326), StringTable2.art(-582783043) + -2147483648.0 + StringTable2.art(-582807653) + 4294967295.0 + StringTable2.art(-582795597));
		}
		if (secondValue < -2147483648.0 || secondValue > 4294967295.0)
		{
			throw new ArgumentOutOfRangeException(StringTable2.art(-582783083), StringTable2.art(-582783043) + -2147483648.0 + StringTable2.art(-582807653) + 4294967295.0 + StringTable2.art(-582795597));
		}
	}
}
