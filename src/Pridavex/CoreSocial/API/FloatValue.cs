/*
 * Scalar record value that holds a double and converts it to the other kinds on demand.
 */
using System;
using System.Globalization;

internal sealed class FloatValue : ScalarValue2
{

    private readonly double value;

    public FloatValue(string name, double value)
        : base(name, ValueKind.FloatingNumber)
    {

        this.value = value;
    }

    protected override int RawInt()
    {
        // Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
        return (int)this.value;
    }

    protected override string RawText()
    {
        return this.value.ToString(CultureInfo.InvariantCulture);
    }

    protected override double RawDouble()
    {
        return this.value;
    }

    protected override DateTime RawDateTime()
    {
        // Treats the number as ticks, truncated: 1.9 gives one tick after DateTime.MinValue, and
        // negative values throw.
        return new DateTime((long)this.value, DateTimeKind.Utc);
    }

    protected override bool RawBool()
    {
        // Any nonzero value, including NaN, counts as true.
        return this.value != 0;
    }
}
