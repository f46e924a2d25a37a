/*
 * Relays the session's authenticated notification to subscribers of Notified. Notify starts a
 * DownloadTask through the inherited CancelOperation. The session handler stays attached while at
 * least one subscriber exists and is detached when the last one leaves.
 */
using System;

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
            // Removing before adding keeps repeated subscriptions from stacking the session
            // handler.
            Platform.GetSession().RemoveAuthenticatedHandler(OnSessionAuthenticated);
            Platform.GetSession().AddAuthenticatedHandler(OnSessionAuthenticated);
            Authenticated2 += value;
        }
        remove
        {
            // Detaches from the session only once no handlers remain
            // subscribed.
            Authenticated2 -= value;
            if (Authenticated2 == null)
            {
                Platform.GetSession().RemoveAuthenticatedHandler(OnSessionAuthenticated);
            }
        }
    }

    public void Notify()
    {
        DownloadTask task = new DownloadTask(Platform.GetRequestContext(), Platform.GetSession(), Platform.GetConnection());
        CancelOperation(task);
    }

    private void OnSessionAuthenticated(object aSender, SessionEventArgs aArgs)
    {
        // Passes this instance as sender, and LocalUser casts that sender back to
        // IRealtimeNotifier to find its stored callback.
        EventRaiser.Raise<SessionEventArgs>(Authenticated2, this, aArgs);
    }
}
