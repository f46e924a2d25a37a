using System;
using System.Globalization;

class UInt64Value : PrimitiveValue, IMessageHandler
{
    private ulong mValue;

    public UInt64Value(ulong value)
    {
        mValue = value;
    }

    protected ulong GetValue()
    {
        return mValue;
    }

    protected void SetValue2(ulong value)
    {
        mValue = value;
    }

    #region PrimitiveValue Members

    protected override IRecordBuilder CreateKind()
    {
        return new ULongValue(this.GetValue());
    }

    protected override IValueBag CreateCopy()
    {
        return new UInt64Value(this.GetValue());
    }

    protected override string GetStringValue()
    {
        return this.GetValue().ToString(CultureInfo.InvariantCulture);
    }

    protected override Int32 GetInt32Value()
    {
        return (Int32)GetValue();
    }

    protected override UInt32 GetUInt32Value()
    {
        return (UInt32)GetValue();
    }

    protected override Int64 GetInt64Value()
    {
        return (Int64)GetValue();
    }

    protected override UInt64 GetUInt64Value()
    {
        return (UInt64)GetValue();
    }

    protected override float GetSingleValue()
    {
        return (float)GetValue();
    }

    protected override double GetDoubleValue()
    {
        return (double)GetValue();
    }

    protected override decimal GetDecimalValue()
    {
        return (decimal)GetValue();
    }

    protected override bool GetBooleanValue ()
    {
        return GetValue () != 0;
    }

    protected override object GetObjectValue()
    {
        return this.GetValue();
    }

    #endregion

    #region IMessageHandler Members

    void IMessageHandler.CopyTo(ICommandSession coder)
    {
        ((IDataBinder)coder).CopyValue(GetValue());
    }

    #endregion
}
