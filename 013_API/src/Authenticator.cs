using System;

/// <summary>
/// Sign-in controller. The Notified event wraps the session's authenticated event.
/// </summary>
internal sealed class Authenticator : ControllerBase, INotifier, IRealtimeNotifier
{
    internal Authenticator(WelmeVanPlatform aPlatform) : base(aPlatform)
    {
    }

    protected override void OnStart(RequestBase aRequest, ApiError aError)
    {
    }

    private event EventHandler<SessionEventArgs> Authenticated2;

    public event EventHandler<SessionEventArgs> Notified
    {
        add
        {
            // Removing before adding keeps a single session subscription however many handlers are
            // added.
            Platform.GetSession().RemoveAuthenticatedHandler(OnSessionAuthenticated);
            Platform.GetSession().AddAuthenticatedHandler(OnSessionAuthenticated);
            Authenticated2 += value;
        }
        remove
        {
            // Removing any handler detaches from the session, even while other handlers remain
            // subscribed.
            Platform.GetSession().RemoveAuthenticatedHandler(OnSessionAuthenticated);
            Authenticated2 -= value;
        }
    }

    public void Notify()
    {
        DownloadTask task = new DownloadTask(Platform.GetRequestContext(), Platform.GetSession(), Platform.GetConnection());
        CancelOperation(task);
    }

    private void OnSessionAuthenticated(object aSender, SessionEventArgs aArgs)
    {
        EventRaiser.Raise<SessionEventArgs>(Authenticated2, this, aArgs);
    }
}
