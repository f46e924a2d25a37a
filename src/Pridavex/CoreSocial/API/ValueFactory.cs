using System;
using System.Collections;
using System.Collections.Generic;

class ValueFactory : IJsonWriter
{
  private NumericMode numericMode;

  private ValueFactory()
  {
    SetNumericMode(NumericMode.Default);
  }

  protected ValueFactory(NumericMode mode)
  {
    SetNumericMode(mode);
  }

  internal static IJsonWriter CreateFor(NumericMode mode)
  {
    NumericMode selectedMode = mode;
    switch (selectedMode)
    {
      case NumericMode.Default:
        return new ValueFactory();
      case NumericMode.AsInt32:
        return new Int32Descriptor();
      case NumericMode.AsInt64:
        return new LongValue();
      case NumericMode.AsDouble:
        return new DoubleValueFactory();
      case NumericMode.AsDecimal:
        return new DecimalValueFactory();
      default:
        throw new ArgumentOutOfRangeException(StringTable2.art(-582803368), StringTable2.art(-582803419) + mode + StringTable2.art(-582797856));
    }
  }

  public NumericMode __nf23cfb8daff31c90a2040764()
  {
    return this.numericMode;
  }

  private void SetNumericMode(NumericMode mode)
  {
    numericMode = mode;
  }

  public object __nf23cfb8daff31c90a2040764(List<object> value)
  {
    return new ValueList((ICollection<object>)value);
  }

  public object __nf23cfb8daff31c90a2040764(Dictionary<string, object> value)
  {
    return new MapValue(value);
  }

  public object __nf23cfb8daff31c90a2040764(LabeledValue value)
  {
    return value.Payload();
  }

  public object __nf23cfb8daff31c90a2040764(string value)
  {
    return new ValueWriter(value);
  }

  public virtual object WriteRaw(string value)
  {
    return NumberReader.ReadNumber(this, value);
  }

  public object __nf23cfb8daff31c90a2040764(Int32 value)
  {
    return new IntegerValue(value);
  }

  public object __nf23cfb8daff31c90a2040764(Int64 value)
  {
    return new ScalarValue(value);
  }

  public object __nf23cfb8daff31c90a2040764(UInt64 value)
  {
    return new ULongValue(value);
  }

  public object __nf23cfb8daff31c90a2040764(Double value)
  {
    return new DoubleValue(value);
  }

  public object __nf23cfb8daff31c90a2040764(Decimal value)
  {
    return new DecimalValue2(value);
  }
}
