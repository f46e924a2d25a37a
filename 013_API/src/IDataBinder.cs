using System;


/// <summary>
/// Positional binding; the parameterless overload binds no value.
/// </summary>
internal interface IDataBinder : System.IDisposable, IParameterBinder
{
	void BindValue(DBNull value);

	void BindValue(string value);

	void BindValue(int value);

	void BindValue(uint value);

	void BindValue(long value);

	void BindValue(ulong value);

	void BindValue(float value);

	void BindValue(double value);

	void BindValue(decimal value);

	void BindValue(System.DateTime value);

	/// <summary>
	/// Takes TimeFormat, a separate type from the TimestampFormat used by the record interfaces.
	/// </summary>
	void BindValue(System.DateTime value, TimeFormat format);

	void BindValue(System.TimeSpan value);

	void BindValue(bool value);

	void BindValue(System.Guid value);

	void BindValue();

	void BindValue(object value);
}
