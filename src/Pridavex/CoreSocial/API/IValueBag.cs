/*
 * Read side of a value tree. It checks for empty, null and read-only, converts the current value
 * to a Type or a DateTime, and reads children by index or by name with a typed default. Duplicate
 * returns a writable IRecordBuilder.
 */
using System;


[System.Reflection.DefaultMemberAttribute("Item")]
internal interface IValueBag
{
	bool IsEmpty();

	bool IsNull();

	bool IsReadOnly();

	System.DateTime GetValue(TimestampFormat format);

	object GetValue(Type type);

	IValueBag GetValue(int index);

	/// <summary>
	/// Each named getter takes a default of its own type, but the result is still an IValueBag, not
	/// the raw value.
	/// </summary>
	IValueBag GetValue(string name, IValueBag defaultValue);

	IValueBag GetValue(string name, string defaultValue);

	/// <summary>
	/// strict appears only on the string overload.
	/// </summary>
	IValueBag GetValue(string name, string defaultValue, bool strict);

	IValueBag GetValue(string name, int defaultValue);

	IValueBag GetValue(string name, uint defaultValue);

	IValueBag GetValue(string name, long defaultValue);

	IValueBag GetValue(string name, ulong defaultValue);

	IValueBag GetValue(string name, float defaultValue);

	IValueBag GetValue(string name, double defaultValue);

	IValueBag GetValue(string name, decimal defaultValue);

	IValueBag GetValue(string name, System.DateTime defaultValue);

	IValueBag GetValue(string name, System.DateTime defaultValue, TimestampFormat format);

	IValueBag GetValue(string name, System.TimeSpan defaultValue);

	IValueBag GetValue(string name, System.Guid defaultValue);

	IValueBag GetValue(string name, bool defaultValue);

	bool Contains();

	IRecordBuilder Duplicate();
}
