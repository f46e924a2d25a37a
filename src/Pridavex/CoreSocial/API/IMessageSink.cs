/// <summary>
/// Receives an IValueBag through its single Load method.
/// </summary>
internal interface IMessageSink
{
	void Load(IValueBag values);
}
