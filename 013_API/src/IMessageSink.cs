/// <summary>
/// Receives a parsed bag of values.
/// </summary>
internal interface IMessageSink
{
	void Receive(IValueBag values);
}
