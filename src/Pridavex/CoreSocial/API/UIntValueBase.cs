/*
 * Holds one uint and answers each typed getter of PrimitiveValue by converting it. CreateCopy
 * yields another UIntValueBase, and CreateKind yields a UIntValue holding the same number.
 */
using System.Globalization;

internal class UIntValueBase : PrimitiveValue, IMessageHandler
{
    private uint value;

    public UIntValueBase(uint value)
    {
        this.value = value;
    }

    protected uint GetValue()
    {
        return this.value;
    }

    protected void SetValue(uint value)
    {
        this.value = value;
    }

    protected override IRecordBuilder CreateKind()
    {
        return new UIntValue(this.value);
    }

    protected override IValueBag CreateCopy()
    {
        return new UIntValueBase(this.value);
    }

    protected override string GetStringValue()
    {
        return this.value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The cast is unchecked, so values above int.MaxValue wrap around: 4000000000 reads as
    /// -294967296.
    /// </summary>
    protected override int GetInt32Value()
    {
        return (int)this.value;
    }

    protected override uint GetUInt32Value()
    {
        return this.value;
    }

    protected override long GetInt64Value()
    {
        return this.value;
    }

    protected override ulong GetUInt64Value()
    {
        return this.value;
    }

    /// <summary>
    /// A float holds integers exactly only up to 2^24, so 16777217 reads back as 16777216; the
    /// double conversion below is exact for every uint.
    /// </summary>
    protected override float GetSingleValue()
    {
        return this.value;
    }

    protected override double GetDoubleValue()
    {
        return this.value;
    }

    protected override decimal GetDecimalValue()
    {
        return new decimal(this.value);
    }

    /// <summary>
    /// Any nonzero value reads as true, and zero as false.
    /// </summary>
    protected override bool GetBooleanValue()
    {
        return this.value != 0u;
    }

    protected override object GetObjectValue()
    {
        return this.value;
    }

    /// <summary>
    /// Casts the session to IDataBinder and hands it the raw uint; a session of any other type
    /// throws InvalidCastException.
    /// </summary>
    void IMessageHandler.__n7b61ac81a49388edbff00ec3(ICommandSession session)
    {
        ((IDataBinder)session).__n88babf1004499b495cc2a3d7(this.value);
    }
}
