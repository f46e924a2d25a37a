/// <summary>
/// Writes a record through the given command session.
/// </summary>
internal interface IRecordWriter
{
    void Write(ICommandSession session);
}
