/*
 * Converts numeric text into the value produced by the writer's __nf23cfb8daff31c90a2040764
 * overload for the parsed type, returning null when parsing fails.
 */
using System;
using System.Globalization;

internal static class NumberReader
{
    internal static object ReadNumber(IJsonWriter writer, string text)
    {
        long longValue;
        ulong ulongValue;
        // Only non-empty text with no decimal point or exponent tries the integer types. Text must
        // be non-null, since its length is read.
        if (text.Length > 0 && text.IndexOf('.') == -1 && text.IndexOf('e') == -1 && text.IndexOf('E') == -1)
        {
            // The round-trip check admits a long only when its invariant string equals the text
            // exactly, so forms such as 007 or -0 fall through to double.
            if (NumberParser.TryParseLong(text, out longValue) && string.Compare(longValue.ToString(CultureInfo.InvariantCulture), text, StringComparison.Ordinal) == 0)
            {
                return writer.__nf23cfb8daff31c90a2040764(longValue);
            }
            // Covers values above long.MaxValue: 9223372036854775808 fails as a long but
            // round-trips as a ulong. A leading minus skips this branch.
            if (text[0] != '-' && NumberParser.TryParseULong(text, out ulongValue) && string.Compare(ulongValue.ToString(CultureInfo.InvariantCulture), text, StringComparison.Ordinal) == 0)
            {
                return writer.__nf23cfb8daff31c90a2040764(ulongValue);
            }
        }
        double doubleValue;
        // Reached for fractional or exponent text, and for integers that failed both round trips.
        if (NumberParser.TryParseDouble(text, NumberStyles.Float, out doubleValue))
        {
            return writer.__nf23cfb8daff31c90a2040764(doubleValue);
        }
        return null;
    }

    internal static object ReadDecimal(IJsonWriter writer, string text)
    {
        decimal value;
        if (NumberParser.TryParseDecimal(text, NumberStyles.Float, out value))
        {
            return writer.__nf23cfb8daff31c90a2040764(value);
        }
        return null;
    }

    internal static object ReadDouble(IJsonWriter writer, string text)
    {
        double value;
        if (NumberParser.TryParseDouble(text, NumberStyles.Float, out value))
        {
            return writer.__nf23cfb8daff31c90a2040764(value);
        }
        return null;
    }

    internal static object ReadLong(IJsonWriter writer, string text)
    {
        long value;
        if (NumberParser.TryParseLong(text, out value))
        {
            return writer.__nf23cfb8daff31c90a2040764(value);
        }
        return null;
    }

    internal static object ReadInt(IJsonWriter writer, string text)
    {
        int value;
        if (NumberParser.TryParseInt(text, out value))
        {
            return writer.__nf23cfb8daff31c90a2040764(value);
        }
        return null;
    }
}
