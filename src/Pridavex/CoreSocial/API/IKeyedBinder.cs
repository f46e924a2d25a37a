/*
 * Binds parameters by name, with one BindNamed overload for each supported type, and can unbind a
 * name again.
 */
using System;


internal interface IKeyedBinder : System.IDisposable, IParameterBinder
{
	void BindNamed(string name, DBNull value);

	void BindNamed(string name, string value);

	void BindNamed(string name, int value);

	void BindNamed(string name, uint value);

	void BindNamed(string name, long value);

	void BindNamed(string name, ulong value);

	void BindNamed(string name, float value);

	void BindNamed(string name, double value);

	void BindNamed(string name, decimal value);

	void BindNamed(string name, System.DateTime value);

	void BindNamed(string name, System.DateTime value, TimeFormat format);

	void BindNamed(string name, System.TimeSpan value);

	void BindNamed(string name, bool value);

	void BindNamed(string name, System.Guid value);

	/// <summary>
	/// Binds a name with no value; BindNamed(name, DBNull) is the overload that passes an explicit
	/// database null.
	/// </summary>
	void BindNamed(string name);

	void UnbindNamed(string name);
}
