/*
 * Writes values one after another without names: one overload for each primitive, DateTime,
 * TimeSpan, Guid and DBNull, on top of IParameterBinder.
 */
using System;


internal interface IDataBinder : System.IDisposable, IParameterBinder
{
	void Write(DBNull value);

	void Write(string value);

	void Write(int value);

	void Write(uint value);

	void Write(long value);

	void Write(ulong value);

	void Write(float value);

	void Write(double value);

	void Write(decimal value);

	void Write(System.DateTime value);

	/// <summary>
	/// Uses TimeFormat, a different enum from the TimestampFormat used by IRecordBuilder and
	/// IValueBag.
	/// </summary>
	void Write(System.DateTime value, TimeFormat format);

	void Write(System.TimeSpan value);

	void Write(bool value);

	void Write(System.Guid value);

	void Write();

	void Write(object value);
}
