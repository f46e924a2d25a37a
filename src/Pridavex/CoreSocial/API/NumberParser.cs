using System.Globalization;

/// <summary>
/// Double, decimal, int and long parse with the invariant culture. The unsigned forms take no provider, so
/// they use the current culture.
/// </summary>
internal static class NumberParser
{

	public static bool TryParseDouble(string text, NumberStyles styles, out double result)
	{
		return double.TryParse(text, styles, CultureInfo.InvariantCulture, out result);
	}

	public static bool TryParseDecimal(string text, NumberStyles styles, out decimal result)
	{
		return decimal.TryParse(text, styles, CultureInfo.InvariantCulture, out result);
	}

	public static bool TryParseInt(string text, out int result)
	{
		return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
	}

	public static bool TryParseUInt(string text, out uint result)
	{
		return uint.TryParse(text, out result);
	}

	public static bool TryParseLong(string text, out long result)
	{
		return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
	}

	public static bool TryParseULong(string text, out ulong result)
	{
		return ulong.TryParse(text, out result);
	}

	/// <summary>
	/// Despite its name this reads hexadecimal digits only, e.g. "00e9" gives 233.
	/// </summary>
	public static bool TryParseIntLenient(string text, out int result)
	{
		return int.TryParse(text, NumberStyles.HexNumber, null, out result);
	}
}
