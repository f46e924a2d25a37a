/// <summary>
/// Handles one message against a command session.
/// </summary>
internal interface IMessageHandler
{
	void Handle(ICommandSession session);
}
