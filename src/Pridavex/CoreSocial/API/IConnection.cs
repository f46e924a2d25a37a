/*
 * Declares a connection that is opened and closed for a user and sends many kinds of payload
 * through its overloaded Send methods. It is a disposable notifier, and it raises Opened, Closed,
 * Progressed, Completed and Failed events, each carrying the connection itself as context.
 */
using System;

internal interface IConnection : INotifier, IDisposableState
{
    event EventHandler<ContextArgs<IConnection>> Opened;

    event EventHandler<ContextArgs<IConnection>> Closed;

    event EventHandler<ContextArgs<IConnection>> Progressed;

    event EventHandler<ContextArgs<IConnection>> Completed;

    event EventHandler<ContextArgs<IConnection>> Failed;

    void Send(UserModel user);

    void Open(UserModel user);

    void Close(UserModel user);

    void Send(DetailLevel level);

    void Send(UserModel user, DetailLevel level);

    void Send(ActivityEntry entry, DetailLevel level);

    void Send(string first, string second);

    void Send(string first, string second, string third);

    void Send(string text);

    void Send(INameProvider provider);

    void Send(UserModel user, StructuredData data);

    void Send(StructuredData data);
}
