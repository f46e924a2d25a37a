/// <summary>
/// Contract with one method, __n7b61ac81a49388edbff00ec3, which takes an ICommandSession.
/// </summary>
internal interface IMessageHandler
{
	void __n7b61ac81a49388edbff00ec3(ICommandSession session);
}
