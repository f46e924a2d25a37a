/*
 * Records one log message. The timestamp comes from local DateTime.Now at construction, and the
 * source, message and exception are stored as given with no setter exposed.
 */
using System;

internal sealed class LogEntry
{
	private DateTime timestamp;

	private string source;

	private string message;

	private Exception exception;

	public LogEntry(string source, string message, Exception exception)
	{
        SetTimestamp(System.DateTime.Now);
		SetSource(source);
		SetMessage(message);
		SetException(exception);
	}

	public DateTime GetTimestamp()
	{
		return timestamp;
	}

	private void SetTimestamp(DateTime value)
	{
		timestamp = value;
	}

	public string GetSource()
	{
		return source;
	}

	private void SetSource(string value)
	{
		source = value;
	}

	public string GetMessage()
	{
		return message;
	}

	private void SetMessage(string value)
	{
		message = value;
	}

	public Exception GetException()
	{
		return exception;
	}

	private void SetException(Exception value)
	{
		exception = value;
	}

	/// <summary>
	/// Returns null when no exception is attached. An exception that was never thrown also has a
	/// null StackTrace.
	/// </summary>
	public string GetStackTrace()
	{
		if (GetException() == null)
		{
			return null;
		}
		return GetException().StackTrace;
	}

	public bool HasStackTrace()
	{
		return GetException() != null && !string.IsNullOrEmpty(GetException().StackTrace);
	}

	/// <summary>
	/// Joins the source and the message with a fixed StringTable2 separator; the timestamp and the
	/// exception are left out.
	/// </summary>
	public override string ToString()
	{
        return GetSource() + StringTable2.Get(-582800642) + GetMessage();
	}
}
