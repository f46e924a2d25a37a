/// <summary>
/// Boolean as a scalar: true reads as 1 or 1.0, false as 0 or 0.0, and text uses the framework's
/// "True" and "False".
/// </summary>
internal sealed class BooleanValue : ScalarValue2
{
    private readonly bool value;

    public BooleanValue(string name, bool value) : base(name, ValueKind.Boolean)
    {
        this.value = value;
    }

    protected override int RawInt()
    {
        if (!this.value)
        {
            return 0;
        }
        return 1;
    }

    protected override string RawText()
    {
        if (!this.value)
        {
            return bool.FalseString;
        }
        return bool.TrueString;
    }

    protected override double RawDouble()
    {
        if (!this.value)
        {
            return 0.0;
        }
        return 1.0;
    }

    /// <summary>
    /// False maps to DateTime.MaxValue and true to MinValue; DateTimeValue reads only MaxValue as
    /// false, so the mapping round-trips.
    /// </summary>
    protected override System.DateTime RawDateTime()
    {
        if (!this.value)
        {
            return System.DateTime.MaxValue;
        }
        return System.DateTime.MinValue;
    }

    protected override bool RawBool()
    {
        return this.value;
    }
}
