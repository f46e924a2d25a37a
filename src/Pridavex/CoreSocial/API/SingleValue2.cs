/*
 * Wraps one float from SingleValue and lets the record-builder interfaces write into it. Each
 * numeric, date, time span and bool setter converts its argument to float and hands it to
 * WriteValue once, so large integers and timestamps lose low digits. Duplicate returns a new
 * SingleValue2 built from ReadValue, so the copy and this value change independently. The Guid
 * setter and every indexed, keyed, add, remove and child-navigation member throw
 * InvalidOperationException.
 */
using System;

internal sealed class SingleValue2 : SingleValue, IRecordBuilder, IValueBag
{
	#region Construction

	public SingleValue2(float value) : base(value)
	{
	}

	#endregion

	#region IStorageWritable interface

	/// <summary>
	/// Reports true unconditionally.
	/// </summary>
	bool IValueBag.Contains()
	{
		return true;
	}

	/// <summary>
	/// Returns a new writable copy, so writes through the result leave this value as it is.
	/// </summary>
	IRecordBuilder IValueBag.Duplicate()
	{
		return new SingleValue2(this.ReadValue());
	}

	void IRecordBuilder.SetValue(string stringValue)
	{
		// Single.Parse uses the invariant culture and throws on null or bad text.
		this.WriteValue(Single.Parse(stringValue, System.Globalization.CultureInfo.InvariantCulture));
	}

	void IRecordBuilder.SetValue(int int32Value)
	{
		// Floats keep 24 bits of precision, so ints above 16,777,216 round: 16,777,217 is stored
		// as 16,777,216.
		this.WriteValue((float)int32Value);
	}

	void IRecordBuilder.SetValue(uint uint32Value)
	{
		// uint.MaxValue, 4,294,967,295, rounds to 4,294,967,296.
		this.WriteValue((float)uint32Value);
	}

	void IRecordBuilder.SetValue(long int64Value)
	{
		// Longs round the same way, but stay finite, since float reaches about 3.4e38.
		this.WriteValue((float)int64Value);
	}

	void IRecordBuilder.SetValue(ulong uint64Value)
	{
		this.WriteValue((float)uint64Value);
	}

	void IRecordBuilder.SetValue(float floatValue)
	{
		this.WriteValue(floatValue);
	}

	void IRecordBuilder.SetValue(double doubleValue)
	{
		// Doubles round to the nearest float, and values beyond float range become infinity: 1e39
		// gives PositiveInfinity.
		this.WriteValue((float)doubleValue);
	}

	public void SetValue(decimal decimalValue)
	{
		// Decimal rounds to the nearest float, and decimal's range fits inside float's, so this
		// cast never overflows.
		this.WriteValue((float)decimalValue);
	}

	void IRecordBuilder.SetValue(System.DateTime dateTimeValue)
	{
		// The Unix time from TimestampFormat.Default is cast to float. Near 1,000,000,000 floats
		// are 64 apart, so 1,000,000,001 is stored as 1,000,000,000.
		this.WriteValue((float)UnixTime.ToUnixTime(dateTimeValue, TimestampFormat.Default));
	}

	public void SetValue(System.DateTime dateTimeValue, TimestampFormat localStorageFormat)
	{
		// Same conversion, using the caller's format.
		this.WriteValue((float)UnixTime.ToUnixTime(dateTimeValue, localStorageFormat));
	}

	void IRecordBuilder.SetValue(System.TimeSpan timeSpanValue)
	{
		// Ticks are stored as float: one second's 10,000,000 stays exact, while a day's
		// 864,000,000,000 ticks is rounded.
		this.WriteValue((float)timeSpanValue.Ticks);
	}

	void IRecordBuilder.SetValue(bool boolValue)
	{
		// true stores 1.0 and false 0.0; unlike ScalarValue, no second value is written.
		this.WriteValue(boolValue ? 1.0f : 0.0f);
	}

	void IRecordBuilder.SetValue(System.Guid guidValue)
	{
		// Always throws InvalidOperationException; no Guid is stored.
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(IValueBag writableComponent)
	{
		// A null bag stores 0.0 instead of throwing; otherwise its __nbc1cd1113cdeb30ac7da2e22()
		// result is stored.
		this.WriteValue((writableComponent != null) ? writableComponent.__nbc1cd1113cdeb30ac7da2e22() : 0.0f);
	}

	void IRecordBuilder.SetValue()
	{
		// Resets the value to 0.0.
		this.WriteValue(0.0f);
	}

	/// <summary>
	/// Every positional overload from here on throws InvalidOperationException without reading
	/// index or value, so no range check happens.
	/// </summary>
	void IRecordBuilder.SetValue(int index, string stringValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(int index, int int32Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(int index, uint uint32Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(int index, long int64Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(int index, ulong uint64Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(int index, float floatValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(int index, double doubleValue)
	{
		throw new InvalidOperationException();
	}

	public void SetValue(int index, decimal decimalValue)
	{
		throw new InvalidOperationException();
	}
	void IRecordBuilder.SetValue(int index, System.DateTime dateTimeValue)
	{
		throw new InvalidOperationException();
	}

	public void SetValue(int index, System.DateTime dateTimeValue, TimestampFormat localStorageFormat)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(int index, System.TimeSpan timeSpanValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(int index, bool boolValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(int index, Guid guidValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(int index, IValueBag writableComponent)
	{
		throw new InvalidOperationException();
	}

	/// <summary>
	/// AddValue by index and the positional child accessors below throw too.
	/// </summary>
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

	/// <summary>
	/// Positional AddValue overloads that carry a value also throw.
	/// </summary>
	void IRecordBuilder.AddValue(int index, string stringValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.AddValue(int index, int int32Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.AddValue(int index, uint uint32Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.AddValue(int index, long int64Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.AddValue(int index, ulong uint64Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.AddValue(int index, float floatValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.AddValue(int index, double doubleValue)
	{
		throw new InvalidOperationException();
	}

	public void AddValue(int index, decimal decimalValue)
	{
		throw new InvalidOperationException();
	}
	void IRecordBuilder.AddValue(int index, System.DateTime dateTimeValue)
	{
		throw new InvalidOperationException();
	}

	public void AddValue(int index, System.DateTime dateTimeValue, TimestampFormat localStorageFormat)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.AddValue(int index, System.TimeSpan timeSpanValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.AddValue(int index, bool boolValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.AddValue(int index, Guid guidValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.AddValue(int index, IValueBag writableComponent)
	{
		throw new InvalidOperationException();
	}

	/// <summary>
	/// RemoveEntry, OpenGroup, OpenNested and ClearAt throw and leave the float unchanged.
	/// </summary>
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

	/// <summary>
	/// The parameterless AddValue throws, whereas the parameterless SetValue writes 0.0.
	/// </summary>
	void IRecordBuilder.AddValue()
	{
		throw new InvalidOperationException();
	}

	/// <summary>
	/// Every keyed overload throws for any key, including a null or empty key.
	/// </summary>
	void IRecordBuilder.SetValue(string key, string stringValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(string key, int int32Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(string key, uint uint32Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(string key, long int64Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(string key, ulong uint64Value)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(string key, float floatValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(string key, double doubleValue)
	{
		throw new InvalidOperationException();
	}

	public void SetValue(string key, decimal decimalValue)
	{
		throw new InvalidOperationException();
	}
	void IRecordBuilder.SetValue(string key, System.DateTime dateTimeValue)
	{
		throw new InvalidOperationException();
	}

	public void SetValue(string key, System.DateTime dateTimeValue, TimestampFormat localStorageFormat)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(string key, System.TimeSpan timeSpanValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(string key, bool boolValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(string key, Guid guidValue)
	{
		throw new InvalidOperationException();
	}

    void IRecordBuilder.SetValue(string key, IValueBag writableComponent)
	{
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(string key)
	{
		throw new InvalidOperationException();
	}

	/// <summary>
	/// Name and path lookups throw rather than returning null.
	/// </summary>
	IRecordBuilder IRecordBuilder.SelectByName(string key)
	{
		throw new InvalidOperationException();
	}

	IRecordBuilder IRecordBuilder.SelectByPath(string key)
	{
		throw new InvalidOperationException();
	}

	/// <summary>
	/// RemoveByName throws as well, so nothing is ever removed.
	/// </summary>
	void IRecordBuilder.RemoveByName(string key)
	{
		throw new InvalidOperationException();
	}

	#endregion
}
