/*
 * Scalar record value that holds text and parses it with the invariant culture whenever another
 * kind is requested, so every read parses again.
 */
using System;
using System.Globalization;

internal sealed class StringValue : ScalarValue2
{

    private readonly string value;

    public StringValue(string name, string value)
        : base(name, ValueKind.String)
    {

        this.value = value;
    }

    protected override int RawInt()
    {
        // Accepts an optional sign and surrounding whitespace; "12.5" or a null value throws.
        return int.Parse(this.value, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    protected override string RawText()
    {
        return this.value;
    }

    protected override double RawDouble()
    {
        return double.Parse(this.value, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A string without a zone or offset is taken as UTC.
    /// </summary>
    protected override DateTime RawDateTime()
    {
        return DateTime.Parse(this.value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
    }

    protected override bool RawBool()
    {
        // Only "true" or "false" parse, in any letter case and with surrounding whitespace; "1"
        // throws.
        return bool.Parse(this.value);
    }
}
