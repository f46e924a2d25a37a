/// <summary>
/// Tracks and untracks requests against a session wrapper, and reports whether any changes are
/// pending.
/// </summary>
internal interface IChangeTracker : INotifier
{
    bool HasChanges();

    void Track(RequestBase request, SessionWrapper session);

    void Untrack(RequestBase request, SessionWrapper session);
}
