/*
 * Converts between DateTime and long timestamps counted from the Unix epoch in milliseconds or
 * seconds, or given as raw ticks, and parses timestamp strings. Each DateTime built from a
 * timestamp is created as UTC and returned in local time, and ToUnixTime converts to UTC before
 * subtracting. ParseTimeWithFormat tries wrapped forms first, then a bare integer, then
 * DateTime.Parse.
 */
using System;
using System.Globalization;

internal static class UnixTime
{

	/// <summary>
	/// Ticks at the Unix epoch. One millisecond is 10,000 ticks and one second is 10,000,000.
	/// </summary>
	internal static readonly long UnixEpochTicks = 621355968000000000L;

	public static DateTime ParseTimeWithFormat(string value, IFormatProvider provider, DateTimeStyles styles, TimestampFormat format)
	{
		if (!string.IsNullOrEmpty(value))
		{
			// The two table substrings are removed before the wrapper checks; the integer fallback
			// below still parses the original value.
			string text = value.Replace(StringTable2.art(-582800784), string.Empty).Replace(StringTable2.art(-582800776), string.Empty);
			if (text.Length > 2)
			{
				// "@1500@" yields "1500", read as 1500 ms after the epoch.
				if (text[0] == '@' && text[text.Length - 1] == '@')
				{
					return ParseMilliseconds(text.Substring(1, text.Length - 2));
				}
				if (text.StartsWith(StringTable2.art(-582800832), StringComparison.OrdinalIgnoreCase) && text.EndsWith(StringTable2.art(-582800814)))
				{
					// Keeps the text between the first 7 and last 3 characters; the next branch
					// drops 6 and 2.
					return ParseDateComponents(text.Substring(7, text.Length - 10));
				}
				if (text.StartsWith(StringTable2.art(-582800808), StringComparison.OrdinalIgnoreCase) && text.EndsWith(StringTable2.art(-582800859)))
				{
					return ParseDateComponents(text.Substring(6, text.Length - 8));
				}
			}
		}
		long number;
		if (NumberParser.TryParseLong(value, out number))
		{
			return FromUnixTime(number, format);
		}
		// Text that is neither wrapped nor an integer goes to DateTime.Parse, which throws for
		// null or unparseable input.
		return DateTime.Parse(value, provider, styles);
	}

	/// <summary>
	/// Empty text yields DateTime.Now, and text without commas is read as milliseconds. Otherwise 3
	/// to 7 comma-separated integers give year, month, day, hour, minute, second and millisecond.
	/// Missing or empty trailing parts stay 0, so "Y,M,D,,30" has hour 0 and minute 30. Fields out
	/// of range make the DateTime constructor throw.
	/// </summary>
	private static DateTime ParseDateComponents(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return DateTime.Now;
		}
		if (value.IndexOf(',') == -1)
		{
			return ParseMilliseconds(value);
		}
		string[] parts = value.Split(new char[1] { ',' });
		if (parts == null || parts.Length < 3)
		{
			throw new FormatException(StringTable2.art(-582800846) + value + StringTable2.art(-582800909));
		}
		if (parts.Length > 7)
		{
			throw new FormatException(StringTable2.art(-582800904) + value + StringTable2.art(-582800909));
		}
		int hour = 0;
		int minute = 0;
		int second = 0;
		int millisecond = 0;
		int year;
		int month;
		int day;
		if (!NumberParser.TryParseInt(parts[0], out year))
		{
			throw new FormatException(StringTable2.art(-582800962) + parts[0] + StringTable2.art(-582800909));
		}
		if (!NumberParser.TryParseInt(parts[1], out month))
		{
			throw new FormatException(StringTable2.art(-582801008) + parts[1] + StringTable2.art(-582800909));
		}
		if (!NumberParser.TryParseInt(parts[2], out day))
		{
			throw new FormatException(StringTable2.art(-582801045) + parts[2] + StringTable2.art(-582800909));
		}
		if (parts.Length > 3 && !string.IsNullOrEmpty(parts[3]) && !NumberParser.TryParseInt(parts[3], out hour))
		{
			throw new FormatException(StringTable2.art(-582801028) + parts[3] + StringTable2.art(-582800909));
		}
		if (parts.Length > 4 && !string.IsNullOrEmpty(parts[4]) && !NumberParser.TryParseInt(parts[4], out minute))
		{
			throw new FormatException(StringTable2.art(-582801066) + parts[4] + StringTable2.art(-582800909));
		}
		if (parts.Length > 5 && !string.IsNullOrEmpty(parts[5]) && !NumberParser.TryParseInt(parts[5], out second))
		{
			throw new FormatException(StringTable2.art(-582801106) + parts[5] + StringTable2.art(-582800909));
		}
		if (parts.Length > 6 && !string.IsNullOrEmpty(parts[6]) && !NumberParser.TryParseInt(parts[6], out millisecond))
		{
			throw new FormatException(StringTable2.art(-582801146) + parts[6] + StringTable2.art(-582800909));
		}
		return new DateTime(year, month, day, hour, minute, second, millisecond, DateTimeKind.Utc).ToLocalTime();
	}

	private static DateTime ParseMilliseconds(string value)
	{
		long milliseconds;
		if (NumberParser.TryParseLong(value, out milliseconds))
		{
			return new DateTime(UnixEpochTicks + milliseconds * 10000, DateTimeKind.Utc).ToLocalTime();
		}
		throw new FormatException(StringTable2.art(-582801181) + value + StringTable2.art(-582801211));
	}

	public static DateTime ParseTime(string value, TimestampFormat format)
	{
		return ParseTimeWithFormat(value, CultureInfo.InvariantCulture, DateTimeStyles.None, format);
	}

	/// <summary>
	/// Default counts as milliseconds, and Ticks are absolute UTC ticks with no epoch offset. For
	/// example, 1500 as seconds is 1500 × 10,000,000 ticks past the epoch.
	/// </summary>
	public static DateTime FromUnixTime(long value, TimestampFormat format)
	{
		switch (format)
		{
		case TimestampFormat.Default:
		case TimestampFormat.UnixEpochMilliseconds:
			return new DateTime(UnixEpochTicks + value * 10000, DateTimeKind.Utc).ToLocalTime();
		case TimestampFormat.UnixEpochSeconds:
			return new DateTime(UnixEpochTicks + value * 10000000, DateTimeKind.Utc).ToLocalTime();
		case TimestampFormat.Ticks:
			return new DateTime(value, DateTimeKind.Utc).ToLocalTime();
		default:
			throw new FormatException(StringTable2.art(-582801186) + format + StringTable2.art(-582797856));
		}
	}

	/// <summary>
	/// The millisecond and second forms throw for times before the epoch. The division truncates,
	/// so 1999 ms past the epoch gives 1 second. A DateTime of unspecified kind is treated as local
	/// by ToUniversalTime.
	/// </summary>
	public static long ToUnixTime(DateTime value, TimestampFormat format)
	{
		DateTime dateTime = value.ToUniversalTime();
		long ticks = dateTime.Ticks;
		switch (format)
		{
		case TimestampFormat.Default:
		case TimestampFormat.UnixEpochMilliseconds:
			if (ticks < UnixEpochTicks)
			{
				throw new ArgumentOutOfRangeException(StringTable2.art(-582797325));
			}
			return (ticks - UnixEpochTicks) / 10000;
		case TimestampFormat.UnixEpochSeconds:
			if (ticks < UnixEpochTicks)
			{
				throw new ArgumentOutOfRangeException(StringTable2.art(-582797325));
			}
			return (ticks - UnixEpochTicks) / 10000000;
		case TimestampFormat.Ticks:
			return ticks;
		default:
			throw new FormatException(StringTable2.art(-582801186) + format + StringTable2.art(-582797856));
		}
	}
}
