/*
 * Disposable sink that writes log messages as strings.
 */
using System;


internal interface ILogWriter : System.IDisposable
{
	void Write(string message);
}
