/*
 * Base binder that takes values as a sequence, a dictionary, a message handler or a single object.
 */
using System;


internal interface IParameterBinder : System.IDisposable
{
	void Bind(System.Collections.IEnumerable values);

	void Bind(System.Collections.IDictionary values);

	void Bind(IMessageHandler handler);

	void Bind(object value);
}
