/// <summary>
/// Supplies a prefix string and writes LogEntry values.
/// </summary>
internal interface IItemProvider
{
	string Prefix();

	void Write(LogEntry entry);
}
