/*
 * Event data carrying one listener and the log entries for one dispatch; a null for either throws
 * ArgumentNullException. The array is stored as given, so GetEntries returns the caller's own
 * array.
 */
using System;

internal sealed class LogDispatchEventArgs : EventArgs
{
	private IItemProvider listener;

	private LogEntry[] entries;

	public LogDispatchEventArgs(IItemProvider listener, LogEntry[] entries)
	{
		if (listener == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582800697));
		}
		if (entries == null)
		{
            throw new ArgumentNullException(StringTable2.Get(-582800682));
		}
		SetListener(listener);
		SetEntries(entries);
	}

	public IItemProvider GetListener()
	{
		return listener;
	}

	private void SetListener(IItemProvider value)
	{
		listener = value;
	}

	public LogEntry[] GetEntries()
	{
		return entries;
	}

	private void SetEntries(LogEntry[] value)
	{
		entries = value;
	}
}
