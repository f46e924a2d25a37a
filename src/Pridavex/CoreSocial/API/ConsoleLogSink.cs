/*
 * Prints each entry's message to the console, adding a separator and the stack trace when
 * HasStackTrace is true.
 */
using System;

internal sealed class ConsoleLogSink : IItemProvider
{

	public string Prefix()
	{
		return StringTable2.art(-582800736);
	}

	public void Write(LogEntry entry)
	{
		string text = entry.GetMessage();
		if (entry.HasStackTrace())
		{
			text = text + StringTable2.art(-582800708) + entry.GetStackTrace();
		}
		Console.WriteLine(text);
	}
}
