/*
 * Wraps a single unsigned 32-bit or 64-bit integer so it can serve both as an IRecordBuilder that
 * edits it and as an IValueBag that reads it. Each class reports Contains as true and duplicates
 * itself into a fresh instance holding the current value. Each accepted scalar SetValue input is
 * converted to the class's own integer type and stored through the base's SetValue2. Guid input
 * throws InvalidOperationException, and so does every member that addresses, adds, removes, opens
 * or clears something by index or by name, leaving whole-value replacement as the only supported
 * edit.
 */
using System;

/// <summary>
/// Keeps its uint in UIntValueBase: GetValue from the base supplies the current value for
/// Duplicate, and every accepted SetValue overload goes through the single setter SetValue2.
/// </summary>
internal sealed class UIntValue : UIntValueBase, IRecordBuilder, IValueBag {
	public UIntValue(uint value) : base(value) {
	}

	/// <summary>
	/// Returns true unconditionally; no state of the instance can make it report false.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	bool IValueBag.Contains() {
		return true;
	}

	/// <summary>
	/// Returns a new copy, so edits through the returned builder leave this value as it is.
	/// </summary>
	IRecordBuilder IValueBag.Duplicate() {
		return new UIntValue(GetValue());
	}

	/// <summary>
	/// Parses with uint.Parse, so text that is empty, non-numeric, negative or above 4294967295
	/// throws instead of storing anything, and a null string throws ArgumentNullException.
	/// </summary>
	void IRecordBuilder.SetValue(string value) {
		SetValue2(uint.Parse(value));
	}

	/// <summary>
	/// In the default unchecked context the cast keeps the bit pattern, so -1 is stored as
	/// 4294967295.
	/// </summary>
	void IRecordBuilder.SetValue(int value) {
		SetValue2((uint)value);
	}
	void IRecordBuilder.SetValue(uint value) {
		SetValue2(value);
	}
	/// <summary>
	/// Keeps only the low 32 bits: 4294967296 becomes 0 and 4294967297 becomes 1.
	/// </summary>
	void IRecordBuilder.SetValue(long value) {
		SetValue2((uint)value);
	}
	void IRecordBuilder.SetValue(ulong value) {
		SetValue2((uint)value);
	}
	/// <summary>
	/// Truncates toward zero, so 3.9f stores 3; for negative, NaN or too-large inputs the language
	/// leaves the result unspecified in an unchecked context.
	/// </summary>
	void IRecordBuilder.SetValue(float value) {
		SetValue2((uint)value);
	}
	void IRecordBuilder.SetValue(double value) {
		SetValue2((uint)value);
	}
	/// <summary>
	/// Public rather than explicit, so it can be called on the class itself; the decimal cast
	/// truncates (3.9m gives 3) and throws OverflowException whenever the whole part falls outside
	/// 0 to uint.MaxValue, whether or not the context is checked.
	/// </summary>
	public void SetValue(decimal value) {
		SetValue2((uint)value);
	}
	/// <summary>
	/// Converts through UnixTime.ToUnixTime with TimestampFormat.Default and narrows the result to
	/// uint; the overload below does the same with a format the caller chooses.
	/// </summary>
	void IRecordBuilder.SetValue(DateTime value) {
		SetValue2((uint)UnixTime.ToUnixTime(value, TimestampFormat.Default));
	}
	public void SetValue(DateTime value, TimestampFormat format) {
		SetValue2((uint)UnixTime.ToUnixTime(value, format));
	}
	/// <summary>
	/// Stores raw ticks of 100 nanoseconds narrowed to 32 bits: one second is 10,000,000 ticks, so
	/// spans longer than about 429.5 seconds wrap around.
	/// </summary>
	void IRecordBuilder.SetValue(TimeSpan value) {
		SetValue2((uint)value.Ticks);
	}
	/// <summary>
	/// true stores 1 and false stores 0.
	/// </summary>
	void IRecordBuilder.SetValue(bool value) {
		SetValue2(value ? 1u : 0u);
	}
	/// <summary>
	/// A Guid has no uint form, so this overload always throws.
	/// </summary>
	void IRecordBuilder.SetValue(Guid value) {
		throw new InvalidOperationException();
	}
	void IRecordBuilder.SetValue(IValueBag value) {
		// A null bag stores 0; otherwise the bag's value is unboxed as uint or int, which throws
		// InvalidCastException when the boxed value is any other type.
		object boxed = value != null ? value.GetValue() : 0;
		SetValue2(boxed is uint ? (uint)boxed : (uint)(int)boxed);
	}
	/// <summary>
	/// The parameterless setter resets the stored value to 0, the same value a null bag produces
	/// above.
	/// </summary>
	void IRecordBuilder.SetValue() {
		SetValue2(0u);
	}

	/// <summary>
	/// From here on, every overload that takes an index throws InvalidOperationException, because a
	/// single uint has no positions to set, add, open or clear.
	/// </summary>
	void IRecordBuilder.SetValue(int index, string value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, int value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, uint value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, long value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, ulong value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, float value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, double value) {
		throw new InvalidOperationException();
	}

	public void SetValue(int index, decimal value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, DateTime value) {
		throw new InvalidOperationException();
	}

	public void SetValue(int index, DateTime value, TimestampFormat format) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, TimeSpan value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, bool value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, Guid value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, IValueBag value) {
		throw new InvalidOperationException();
	}

	/// <summary>
	/// Selecting or creating a child by index throws as well, so callers can never descend below
	/// this value.
	/// </summary>
	void IRecordBuilder.AddValue(int index) {
		throw new InvalidOperationException();
	}

	IRecordBuilder IRecordBuilder.SelectChild(int index) {
		throw new InvalidOperationException();
	}

	IRecordBuilder IRecordBuilder.AddChild(int index) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, string value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, int value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, uint value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, long value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, ulong value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, float value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, double value) {
		throw new InvalidOperationException();
	}

	public void AddValue(int index, decimal value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, DateTime value) {
		throw new InvalidOperationException();
	}

	public void AddValue(int index, DateTime value, TimestampFormat format) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, TimeSpan value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, bool value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, Guid value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, IValueBag value) {
		throw new InvalidOperationException();
	}

	/// <summary>
	/// Removing, opening or clearing an entry by index fails in the same way.
	/// </summary>
	void IRecordBuilder.RemoveEntry(int index) {
		throw new InvalidOperationException();
	}

	IRecordBuilder IRecordBuilder.OpenGroup(int index) {
		throw new InvalidOperationException();
	}

	IRecordBuilder IRecordBuilder.OpenNested(int index) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.ClearAt(int index) {
		throw new InvalidOperationException();
	}

	/// <summary>
	/// The parameterless AddValue throws too; only the parameterless SetValue is available for
	/// resetting.
	/// </summary>
	void IRecordBuilder.AddValue() {
		throw new InvalidOperationException();
	}

	/// <summary>
	/// Every name-keyed setter, selector and remover below throws InvalidOperationException, since
	/// the value has no named members.
	/// </summary>
	void IRecordBuilder.SetValue(string name, string value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, int value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, uint value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, long value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, ulong value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, float value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, double value) {
		throw new InvalidOperationException();
	}

	public void SetValue(string name, decimal value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, DateTime value) {
		throw new InvalidOperationException();
	}

	public void SetValue(string name, DateTime value, TimestampFormat format) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, TimeSpan value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, bool value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, Guid value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, IValueBag value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(string name) {
		throw new InvalidOperationException();
	}

	/// <summary>
	/// Lookup by name or by path throws before the argument is read.
	/// </summary>
	IRecordBuilder IRecordBuilder.SelectByName(string name) {
		throw new InvalidOperationException();
	}

	IRecordBuilder IRecordBuilder.SelectByPath(string name) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.RemoveByName(string name) {
		throw new InvalidOperationException();
	}
}

/// <summary>
/// Follows the same pattern as UIntValue, but over a ulong held by UInt64Value, so conversions
/// widen or wrap to 64 bits instead of 32.
/// </summary>
internal sealed class ULongValue : UInt64Value, IRecordBuilder, IValueBag {
	public ULongValue(ulong value) : base(value) {
	}

	/// <summary>
	/// Returns true unconditionally, as UIntValue does.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	bool IValueBag.Contains() {
		return true;
	}

	/// <summary>
	/// Copies the current value into a new ULongValue, so later SetValue calls on either instance
	/// leave the other unchanged.
	/// </summary>
	IRecordBuilder IValueBag.Duplicate() {
		return new ULongValue(GetValue());
	}

	/// <summary>
	/// ulong.Parse accepts 0 through 18446744073709551615; a larger number, or a minus sign before
	/// a non-zero number, throws OverflowException.
	/// </summary>
	void IRecordBuilder.SetValue(string value) {
		SetValue2(ulong.Parse(value));
	}

	/// <summary>
	/// The unchecked cast sign-extends first, so -1 is stored as 18446744073709551615.
	/// </summary>
	void IRecordBuilder.SetValue(int value) {
		SetValue2((ulong)value);
	}
	void IRecordBuilder.SetValue(uint value) {
		SetValue2(value);
	}
	/// <summary>
	/// Negative longs keep their bit pattern: -2 becomes 18446744073709551614.
	/// </summary>
	void IRecordBuilder.SetValue(long value) {
		SetValue2((ulong)value);
	}
	void IRecordBuilder.SetValue(ulong value) {
		SetValue2(value);
	}
	/// <summary>
	/// Truncates toward zero, so 7.8f stores 7; results outside the ulong range are unspecified in
	/// an unchecked context.
	/// </summary>
	void IRecordBuilder.SetValue(float value) {
		SetValue2((ulong)value);
	}
	void IRecordBuilder.SetValue(double value) {
		SetValue2((ulong)value);
	}
	/// <summary>
	/// The decimal cast truncates and throws OverflowException when the whole part is negative or
	/// exceeds ulong.MaxValue.
	/// </summary>
	public void SetValue(decimal value) {
		SetValue2((ulong)value);
	}
	/// <summary>
	/// Uses TimestampFormat.Default; the public overload below lets the caller choose the format
	/// passed to UnixTime.ToUnixTime.
	/// </summary>
	void IRecordBuilder.SetValue(DateTime value) {
		SetValue2((ulong)UnixTime.ToUnixTime(value, TimestampFormat.Default));
	}
	public void SetValue(DateTime value, TimestampFormat format) {
		SetValue2((ulong)UnixTime.ToUnixTime(value, format));
	}
	/// <summary>
	/// Stores raw 100-nanosecond ticks with no narrowing, so one second stores 10,000,000; a
	/// negative span wraps to a large value.
	/// </summary>
	void IRecordBuilder.SetValue(TimeSpan value) {
		SetValue2((ulong)value.Ticks);
	}
	void IRecordBuilder.SetValue(bool value) {
		SetValue2(value ? 1ul : 0ul);
	}
	/// <summary>
	/// Guid input always throws.
	/// </summary>
	void IRecordBuilder.SetValue(Guid value) {
		throw new InvalidOperationException();
	}
	void IRecordBuilder.SetValue(IValueBag value) {
		// A null bag stores 0; otherwise the bag's value must be a boxed ulong or long or the
		// unboxing throws InvalidCastException.
		object boxed = value != null ? value.GetValue() : 0L;
		SetValue2(boxed is ulong ? (ulong)boxed : (ulong)(long)boxed);
	}
	/// <summary>
	/// Resets the stored value to 0.
	/// </summary>
	void IRecordBuilder.SetValue() {
		SetValue2(0ul);
	}

	/// <summary>
	/// Every index-based setter and adder below throws InvalidOperationException, as in UIntValue.
	/// </summary>
	void IRecordBuilder.SetValue(int index, string value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, int value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, uint value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, long value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, ulong value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, float value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, double value) {
		throw new InvalidOperationException();
	}

	public void SetValue(int index, decimal value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, DateTime value) {
		throw new InvalidOperationException();
	}

	public void SetValue(int index, DateTime value, TimestampFormat format) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, TimeSpan value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, bool value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, Guid value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(int index, IValueBag value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index) {
		throw new InvalidOperationException();
	}

	IRecordBuilder IRecordBuilder.SelectChild(int index) {
		throw new InvalidOperationException();
	}

	IRecordBuilder IRecordBuilder.AddChild(int index) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, string value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, int value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, uint value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, long value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, ulong value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, float value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, double value) {
		throw new InvalidOperationException();
	}

	public void AddValue(int index, decimal value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, DateTime value) {
		throw new InvalidOperationException();
	}

	public void AddValue(int index, DateTime value, TimestampFormat format) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, TimeSpan value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, bool value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, Guid value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(int index, IValueBag value) {
		throw new InvalidOperationException();
	}

	/// <summary>
	/// Removing, opening and clearing by index throw too.
	/// </summary>
	void IRecordBuilder.RemoveEntry(int index) {
		throw new InvalidOperationException();
	}

	IRecordBuilder IRecordBuilder.OpenGroup(int index) {
		throw new InvalidOperationException();
	}

	IRecordBuilder IRecordBuilder.OpenNested(int index) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.ClearAt(int index) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue() {
		throw new InvalidOperationException();
	}

	/// <summary>
	/// Name-based setters, lookups and removal also throw, so a ULongValue supports only
	/// whole-value replacement.
	/// </summary>
	void IRecordBuilder.SetValue(string name, string value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, int value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, uint value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, long value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, ulong value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, float value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, double value) {
		throw new InvalidOperationException();
	}

	public void SetValue(string name, decimal value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, DateTime value) {
		throw new InvalidOperationException();
	}

	public void SetValue(string name, DateTime value, TimestampFormat format) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, TimeSpan value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, bool value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, Guid value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.SetValue(string name, IValueBag value) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.AddValue(string name) {
		throw new InvalidOperationException();
	}

	IRecordBuilder IRecordBuilder.SelectByName(string name) {
		throw new InvalidOperationException();
	}

	/// <summary>
	/// Path lookup throws as well, and nothing is read from the argument.
	/// </summary>
	IRecordBuilder IRecordBuilder.SelectByPath(string name) {
		throw new InvalidOperationException();
	}

	void IRecordBuilder.RemoveByName(string name) {
		throw new InvalidOperationException();
	}
}
