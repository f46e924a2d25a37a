/// <summary>
/// Stores a timestamp as a scalar record value: the numeric and text readers convert it to UTC
/// first, while AsDateTime returns it unconverted.
/// </summary>
internal sealed class DateTimeValue : ScalarValue2
{
    private readonly System.DateTime timestamp;

    public DateTimeValue(string name, System.DateTime timestamp) : base(name, ValueKind.DateTime)
    {
        this.timestamp = timestamp;
    }

    protected override int RawInt()
    {
        System.DateTime time = this.timestamp;
        // ToUniversalTime treats a Local or Unspecified value as local time. The long tick count
        // is then cast to int, which in an unchecked context keeps only its low 32 bits.
        return (int)time.ToUniversalTime().Ticks;
    }

    protected override string RawText()
    {
        System.DateTime time = this.timestamp;
        return time.ToUniversalTime().ToString(StringTable2.Get(-582801313), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
    }

    protected override double RawDouble()
    {
        System.DateTime time = this.timestamp;
        return time.ToUniversalTime().Ticks;
    }

    protected override System.DateTime RawDateTime()
    {
        return this.timestamp;
    }

    protected override bool RawBool()
    {
        // Only DateTime.MaxValue counts as false, matching what BooleanValue produces for
        // false; true maps to DateTime.MinValue.
        return this.timestamp != System.DateTime.MaxValue;
    }
}
