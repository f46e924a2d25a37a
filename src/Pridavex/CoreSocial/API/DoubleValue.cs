using System;
using System.Globalization;

sealed class DoubleValue : DoubleValue3, IRecordBuilder, IValueBag
{
  public DoubleValue(double doubleValue) : base(doubleValue)
  {
  }

  bool IValueBag.Contains()
  {
    return true;
  }

  IRecordBuilder IValueBag.Duplicate()
  {
    return new DoubleValue(((IValueBag)this).__nbc1cd1113cdeb30ac7da2e22());
  }

  #region IRecordBuilder Members

  void IRecordBuilder.SetValue(string value)
  {
    SetValue6(Double.Parse(value, CultureInfo.InvariantCulture));
  }

  void IRecordBuilder.SetValue(Int32 value)
  {
    SetValue6(value);
  }

  void IRecordBuilder.SetValue(UInt32 value)
  {
    SetValue6(value);
  }

  void IRecordBuilder.SetValue(Int64 value)
  {
    SetValue6(value);
  }

  void IRecordBuilder.SetValue(UInt64 value)
  {
    SetValue6(value);
  }

  void IRecordBuilder.SetValue(Single value)
  {
    SetValue6(value);
  }

  void IRecordBuilder.SetValue(Double value)
  {
    SetValue6(value);
  }

  public void SetValue(Decimal value)
  {
    SetValue6((Double)value);
  }

  void IRecordBuilder.SetValue(DateTime value)
  {
    SetValue6(UnixTime.ToUnixTime(value, TimestampFormat.Default));
  }

  public void SetValue(DateTime value, TimestampFormat format)
  {
    SetValue6(UnixTime.ToUnixTime(value, format));
  }

  void IRecordBuilder.SetValue(TimeSpan value)
  {
    SetValue6(value.Ticks);
  }

  void IRecordBuilder.SetValue(bool value)
  {
    SetValue6(value ? 1.0 : 0.0);
  }

  void IRecordBuilder.SetValue(Guid value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(IValueBag value)
  {
    SetValue6(value != null ? value.__nbc1cd1113cdeb30ac7da2e22() : 0);
  }

  void IRecordBuilder.SetValue()
  {
    SetValue6(0);
  }

  void IRecordBuilder.SetValue(int index, string value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(int index, Int32 value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(int index, UInt32 value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(int index, Int64 value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(int index, UInt64 value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(int index, Single value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(int index, Double value)
  {
    throw new InvalidOperationException();
  }

  public void SetValue(int index, Decimal value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(int index, DateTime value)
  {
    throw new InvalidOperationException();
  }

  public void SetValue(int index, DateTime value, TimestampFormat format)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(int index, TimeSpan value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(int index, bool value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(int index, Guid value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(int index, IValueBag value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index)
  {
    throw new InvalidOperationException();
  }

  IRecordBuilder IRecordBuilder.SelectChild(int index)
  {
    throw new InvalidOperationException();
  }

  IRecordBuilder IRecordBuilder.__ncb49344471feacd2bfb42623(int index)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, string value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, int value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, uint value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, long value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, ulong value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, float value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, double value)
  {
    throw new InvalidOperationException();
  }

  public void AddValue(int index, decimal value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, DateTime value)
  {
    throw new InvalidOperationException();
  }

  public void AddValue(int index, DateTime value, TimestampFormat format)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, TimeSpan value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, bool value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, Guid value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(int index, IValueBag value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.RemoveEntry(int index)
  {
    throw new InvalidOperationException();
  }

  IRecordBuilder IRecordBuilder.OpenGroup(int index)
  {
    throw new InvalidOperationException();
  }

  IRecordBuilder IRecordBuilder.OpenNested(int index)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.ClearAt(int index)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue()
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, string value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, int value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, uint value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, long value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, ulong value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, float value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, double value)
  {
    throw new InvalidOperationException();
  }

  public void SetValue(string name, decimal value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, DateTime value)
  {
    throw new InvalidOperationException();
  }

  public void SetValue(string name, DateTime value, TimestampFormat format)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, TimeSpan value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, bool value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, Guid value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.SetValue(string name, IValueBag value)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.AddValue(string name)
  {
    throw new InvalidOperationException();
  }

  IRecordBuilder IRecordBuilder.SelectByName(string name)
  {
    throw new InvalidOperationException();
  }

  IRecordBuilder IRecordBuilder.SelectByPath(string name)
  {
    throw new InvalidOperationException();
  }

  void IRecordBuilder.RemoveByName(string name)
  {
    throw new InvalidOperationException();
  }

  #endregion
}
