/// <summary>
/// Base for objects that write their content into an ICommandSession.
/// </summary>
internal abstract class PayloadWriter {
    internal abstract void Write(ICommandSession session);
}
