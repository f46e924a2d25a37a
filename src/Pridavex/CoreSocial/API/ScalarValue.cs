/*
 * Wraps one 64-bit value from ValueBase and lets the record-builder interfaces write into it. Each
 * numeric setter converts its argument to long and passes it to vm. The date, time span, bool and
 * bag setters then make a second vm call with a companion value. Duplicate returns this same
 * instance, so writes through the copy land here. The Guid setter and every indexed, keyed, add,
 * remove and child-navigation member throw InvalidOperationException.
 */
using System;

internal sealed class ScalarValue : ValueBase, IRecordBuilder, IValueBag
{
	public ScalarValue(long value) : base(value)
	{
	}

	/// <summary>
	/// In an unchecked context the cast keeps the bit pattern, so ulong.MaxValue becomes -1.
	/// </summary>
	public ScalarValue(ulong value) : base((long)value)
	{
	}

	public ScalarValue(long value, String modeName) : base(value, modeName)
	{
	}

	public ScalarValue(System.DateTime dateTimeValue, TimestampFormat localStorageFormat) : base(dateTimeValue, localStorageFormat)
	{
	}

	public ScalarValue(System.TimeSpan value) : base(value)
	{
	}

	#region IStorageWritable interface

	bool IValueBag.Contains()
	{
		return true;
	}

	/// <summary>
	/// Returns this same object rather than a copy, so a caller writing through the result changes
	/// this value; SingleValue2 returns a fresh copy instead.
	/// </summary>
	IRecordBuilder IValueBag.Duplicate()
	{
		return this;
	}

	/// <summary>
	/// Int64.Parse uses the current culture. It throws ArgumentNullException on null,
	/// FormatException on "4.2" and OverflowException beyond the long range; "42" stores 42.
	/// </summary>
	void IRecordBuilder.SetValue(string stringValue)
	{
		this.vm(Int64.Parse(stringValue));
	}

	void IRecordBuilder.SetValue(int int32Value)
	{
		this.vm((long)int32Value);
	}

	/// <summary>
	/// Every uint fits in long, so 4294967295 stays 4294967295.
	/// </summary>
	void IRecordBuilder.SetValue(uint uint32Value)
	{
		this.vm((long)uint32Value);
	}

	void IRecordBuilder.SetValue(long int64Value)
	{
		this.vm(int64Value);
	}

	/// <summary>
	/// In an unchecked context, values above long.MaxValue wrap negative; 9223372036854775808
	/// becomes long.MinValue.
	/// </summary>
	void IRecordBuilder.SetValue(ulong uint64Value)
	{
		this.vm((long)uint64Value);
	}

	/// <summary>
	/// The cast truncates toward zero: 2.9f gives 2 and -2.9f gives -2.
	/// </summary>
	void IRecordBuilder.SetValue(float floatValue)
	{
		this.vm((long)floatValue);
	}

	/// <summary>
	/// As with float, the fraction is dropped, so 7.99 gives 7.
	/// </summary>
	void IRecordBuilder.SetValue(double doubleValue)
	{
		this.vm((long)doubleValue);
	}

	/// <summary>
	/// Decimal-to-long conversion truncates toward zero and throws OverflowException outside the
	/// long range, whatever the checked context.
	/// </summary>
	public void SetValue(decimal decimalValue)
	{
		this.vm((long)decimalValue);
	}

	/// <summary>
	/// Makes two vm calls in order: first the Unix time computed with TimestampFormat.Default, then
	/// the value DateTimeTicks.buy derives from the same date.
	/// </summary>
	void IRecordBuilder.SetValue(System.DateTime dateTimeValue)
	{
		this.vm(UnixTime.ToUnixTime(dateTimeValue, TimestampFormat.Default));
		this.vm(DateTimeTicks.buy(dateTimeValue));
	}

	/// <summary>
	/// Same two calls as the interface overload, but the caller's format goes to the first call;
	/// the second call does not use it.
	/// </summary>
	public void SetValue(System.DateTime dateTimeValue, TimestampFormat localStorageFormat)
	{
		this.vm(UnixTime.ToUnixTime(dateTimeValue, localStorageFormat));
		this.vm(DateTimeTicks.buy(dateTimeValue));
	}

	/// <summary>
	/// The first call gets raw ticks, so one second passes 10,000,000.
	/// </summary>
	void IRecordBuilder.SetValue(System.TimeSpan timeSpanValue)
	{
		this.vm(timeSpanValue.Ticks);
		this.vm(DateTimeTicks.buy(timeSpanValue));
	}

	/// <summary>
	/// true passes 1 and false passes 0, followed by the DateTimeTicks.cxy result for the same
	/// flag.
	/// </summary>
	void IRecordBuilder.SetValue(bool boolValue)
	{
		this.vm(boolValue ? 1L : 0L);
		this.vm(DateTimeTicks.cxy(boolValue));
	}

	/// <summary>
	/// Always throws InvalidOperationException; no Guid is stored.
	/// </summary>
	void IRecordBuilder.SetValue(System.Guid guidValue)
	{
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(IValueBag writableComponent)
	{
		// A ValueBase source passes both its vm() and ceh() results across. Any other bag passes
		// its __nbc1cd1113cdeb30ac7da2e22() result with a null string. A null argument fails the
		// as-cast, takes the else branch and throws NullReferenceException.
		ValueBase rank = writableComponent as ValueBase;

		if (rank != null)
		{
			this.vm(rank.vm());
			this.vm(rank.ceh());
		}
		else
		{
			this.vm(writableComponent.__nbc1cd1113cdeb30ac7da2e22());
			this.vm((String)null);
		}
	}

	void IRecordBuilder.SetValue()
	{
		// Passes zero followed by a fixed string from StringTable2.
		this.vm(0L);
		this.vm(StringTable2.art(-582801361));
	}

	/// <summary>
	/// From here on, every positional overload throws InvalidOperationException without reading its
	/// arguments, so index is never range-checked.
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
	/// AddValue by index and the positional child accessors below throw as well, so a ScalarValue
	/// cannot be used as a list.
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
	/// Positional AddValue overloads that carry a value throw too.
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
	/// RemoveEntry, OpenGroup, OpenNested and ClearAt throw and leave the stored value unchanged.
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
	/// The parameterless AddValue throws, unlike the parameterless SetValue above, which writes
	/// zero.
	/// </summary>
	void IRecordBuilder.AddValue()
	{
		throw new InvalidOperationException();
	}

	/// <summary>
	/// Every keyed overload throws InvalidOperationException whatever the key, including a null or
	/// empty key.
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
	/// Name and path lookups throw rather than returning null, so callers get an exception, not an
	/// empty result.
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
