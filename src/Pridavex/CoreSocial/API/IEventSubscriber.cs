/// <summary>
/// Subscribes using a value bag that the caller passes in.
/// </summary>
internal interface IEventSubscriber
{
    void Subscribe(IValueBag values);
}
