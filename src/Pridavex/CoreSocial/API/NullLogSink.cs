/*
 * Error sink that discards every message and exception. Its name falls back to a fixed
 * StringTable2 string when null or empty.
 */
using System;

internal sealed class NullLogSink : IErrorSink
{
	private readonly string name;

	internal NullLogSink(string name)
	{
        this.name = string.IsNullOrEmpty(name) ? StringTable2.Get(-582808456) : name;
	}

	public void ReportError(string message)
	{
	}

	public void ReportError(Exception exception)
	{
	}
}
