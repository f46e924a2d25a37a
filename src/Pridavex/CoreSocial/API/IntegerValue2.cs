/*
 * Scalar record value that holds an int. Text uses the invariant culture, and the other kinds are
 * derived from the number.
 */
using System;
using System.Globalization;

internal sealed class IntegerValue2 : ScalarValue2
{

    private readonly int value;

    public IntegerValue2(string name, int value)
        : base(name, ValueKind.IntegerNumber)
    {

        this.value = value;
    }

    protected override int RawInt()
    {
        return this.value;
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
        // Reads the int as ticks: 10000000 is one second after DateTime.MinValue, and a negative
        // value throws.
        return new DateTime((long)this.value, DateTimeKind.Utc);
    }

    protected override bool RawBool()
    {
        // Zero is false; any other value is true.
        return this.value != 0;
    }
}
