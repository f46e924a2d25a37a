/*
 * Exposes a parameterless Notify call and a Notified event that carries session event arguments.
 */
using System;

internal interface IRealtimeNotifier : INotifier
{
    event EventHandler<SessionEventArgs> Notified;

    void Notify();
}
