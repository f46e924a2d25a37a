/*
 * Writes log entries as lines to a TextWriter it owns, appending the stack trace only when it is
 * non-empty. Entries without a message are skipped, and so is every entry after Dispose, which
 * disposes the writer and sets it to null.
 */
using System;
using System.IO;
using System.Text;

internal sealed class TextWriterLogSink : IDisposable, IItemProvider
{

	private TextWriter writer;

	public TextWriterLogSink(TextWriter writer)
	{
		if (writer == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582797508));
		}
		this.writer = writer;
	}

	/// <summary>
	/// The StreamWriter made here is disposed with the sink, and the stream with it.
	/// </summary>
	public TextWriterLogSink(Stream stream, Encoding encoding)
	{
		if (stream == null)
		{
			throw new ArgumentNullException(StringTable2.art(-582800763));
		}
		this.writer = new StreamWriter(stream, encoding);
	}

	/// <summary>
	/// Passes false, for which ReleaseWriter does nothing; only Dispose releases the writer.
	/// </summary>
	~TextWriterLogSink()
	{
		this.ReleaseWriter(false);
	}

	public string Prefix()
	{
		return StringTable2.art(-582800746);
	}

	public void Write(LogEntry entry)
	{
		string text = entry.GetMessage();
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		if (this.writer == null)
		{
			return;
		}
		if (!string.IsNullOrEmpty(entry.GetStackTrace()))
		{
			text = text + StringTable2.art(-582800708) + entry.GetStackTrace();
		}
		this.writer.WriteLine(text);
	}

	public void Dispose()
	{
		this.ReleaseWriter(true);
	}

	public void ReleaseWriter(bool disposing)
	{
		if (disposing && this.writer != null)
		{
			this.writer.Dispose();
			this.writer = null;
		}
	}
}
