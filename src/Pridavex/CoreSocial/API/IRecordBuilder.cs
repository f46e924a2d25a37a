/*
 * Writable value tree that extends IValueBag. Values are set on the current node, at an int index
 * or under a string name. Indexed or named slots can be added, removed or cleared. Child builders
 * are reached by index, name or path and come back as IRecordBuilder, so calls can be chained into
 * nested records.
 */
using System;


internal interface IRecordBuilder : IValueBag
{
	void SetValue(string value);

	void SetValue(int value);

	void SetValue(uint value);

	void SetValue(long value);

	void SetValue(ulong value);

	void SetValue(float value);

	void SetValue(double value);

	void SetValue(decimal value);

	void SetValue(System.DateTime value);

	/// <summary>
	/// DateTime setters take a TimestampFormat, for example UnixEpochSeconds, not the TimeFormat
	/// used by the binders.
	/// </summary>
	void SetValue(System.DateTime value, TimestampFormat format);

	void SetValue(System.TimeSpan value);

	void SetValue(bool value);

	void SetValue(System.Guid value);

	/// <summary>
	/// Accepts a whole IValueBag, so a bag read through GetValue can be written back in.
	/// </summary>
	void SetValue(IValueBag value);

	/// <summary>
	/// Carries no value, as do AddValue() and AddValue(int) below; the interface does not fix what
	/// they store.
	/// </summary>
	void SetValue();

	void SetValue(int index, string value);

	void SetValue(int index, int value);

	void SetValue(int index, uint value);

	void SetValue(int index, long value);

	void SetValue(int index, ulong value);

	void SetValue(int index, float value);

	void SetValue(int index, double value);

	void SetValue(int index, decimal value);

	void SetValue(int index, System.DateTime value);

	void SetValue(int index, System.DateTime value, TimestampFormat format);

	void SetValue(int index, System.TimeSpan value);

	void SetValue(int index, bool value);

	void SetValue(int index, System.Guid value);

	void SetValue(int index, IValueBag value);

	void AddValue(int index);

	/// <summary>
	/// SelectChild, CreateChild, OpenGroup and OpenNested all take an index and return a builder
	/// for further calls; the signatures alone do not tell existing children from new ones.
	/// </summary>
	IRecordBuilder SelectChild(int index);

	IRecordBuilder CreateChild(int index);

	void AddValue(int index, string value);

	void AddValue(int index, int value);

	void AddValue(int index, uint value);

	void AddValue(int index, long value);

	void AddValue(int index, ulong value);

	void AddValue(int index, float value);

	void AddValue(int index, double value);

	void AddValue(int index, decimal value);

	void AddValue(int index, System.DateTime value);

	void AddValue(int index, System.DateTime value, TimestampFormat format);

	void AddValue(int index, System.TimeSpan value);

	void AddValue(int index, bool value);

	void AddValue(int index, System.Guid value);

	void AddValue(int index, IValueBag value);

	/// <summary>
	/// RemoveEntry and ClearAt both take only an index and are declared as separate operations.
	/// </summary>
	void RemoveEntry(int index);

	IRecordBuilder OpenGroup(int index);

	IRecordBuilder OpenNested(int index);

	void ClearAt(int index);

	void AddValue();

	/// <summary>
	/// Named setters mirror the indexed ones, with a string key in place of the int.
	/// </summary>
	void SetValue(string name, string value);

	void SetValue(string name, int value);

	void SetValue(string name, uint value);

	void SetValue(string name, long value);

	void SetValue(string name, ulong value);

	void SetValue(string name, float value);

	void SetValue(string name, double value);

	void SetValue(string name, decimal value);

	void SetValue(string name, System.DateTime value);

	void SetValue(string name, System.DateTime value, TimestampFormat format);

	void SetValue(string name, System.TimeSpan value);

	void SetValue(string name, bool value);

	void SetValue(string name, System.Guid value);

	void SetValue(string name, IValueBag value);

	void AddValue(string name);

	IRecordBuilder SelectByName(string name);

	/// <summary>
	/// Takes one string path, while SelectByName takes a single name; this interface does not set
	/// the path syntax.
	/// </summary>
	IRecordBuilder SelectByPath(string path);

	void RemoveByName(string name);
}
