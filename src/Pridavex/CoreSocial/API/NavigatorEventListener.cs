/*
 * Listens on a background thread for native navigator events through the libbps C API and forwards
 * them to two handler lists. Start registers a private event domain and launches the thread. The
 * thread initializes the library, requests navigator events, publishes its active channel, then
 * blocks on events until it sees code 1 in its own domain. Code 19 carries error text to the
 * domain handlers, and codes 33 and 34 carry card-closed reason and data to the card handlers.
 * Stop waits for the channel, pushes the code-1 event and joins the thread, or aborts the thread
 * if the push fails.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

internal sealed class NavigatorEventListener : IDisposable
{
    /// <summary>
    /// Changed under the instance lock by the synchronized add and remove methods, and invoked from
    /// the listener thread.
    /// </summary>
    private EventHandler<NavigatorEventArgs> _domainHandlers;
    private EventHandler<NavigatorEventArgs> _cardHandlers;
    private Thread _thread;
    /// <summary>
    /// Released once run has stored its channel or has thrown, so Stop does not read _channel
    /// before run has reached one of those points.
    /// </summary>
    private AutoResetEvent _channelReady;
    private bool _stopped;

    [DllImport("libbps.so", EntryPoint = "bps_initialize")]
    private static extern int BpsInitialize();

    [DllImport("libbps.so", EntryPoint = "bps_shutdown")]
    private static extern void BpsShutdown();

    [DllImport("libbps.so", EntryPoint = "bps_register_domain")]
    private static extern int BpsRegisterDomain();

    [DllImport("libbps.so", EntryPoint = "navigator_get_domain")]
    private static extern int NavigatorGetDomain();

    [DllImport("libbps.so", EntryPoint = "navigator_request_events")]
    private static extern int NavigatorRequestEvents(int flags);

    [DllImport("libbps.so", EntryPoint = "navigator_stop_events")]
    private static extern int NavigatorStopEvents(int flags);

    [DllImport("libbps.so", EntryPoint = "bps_get_event")]
    private static extern int BpsGetEvent(out IntPtr evt, int timeout);

    [DllImport("libbps.so", EntryPoint = "bps_event_create")]
    private static extern int BpsEventCreate(out IntPtr evt, int domain, uint code, IntPtr payload, IntPtr completion);

    [DllImport("libbps.so", EntryPoint = "bps_event_get_domain")]
    private static extern int BpsEventGetDomain(IntPtr evt);

    [DllImport("libbps.so", EntryPoint = "bps_event_get_code")]
    private static extern uint BpsEventGetCode(IntPtr evt);

    [DllImport("libbps.so", EntryPoint = "bps_channel_get_active")]
    private static extern int BpsChannelGetActive();

    [DllImport("libbps.so", EntryPoint = "bps_channel_push_event")]
    private static extern int BpsChannelPushEvent(int channel, IntPtr evt);

    [DllImport("libbps.so", EntryPoint = "navigator_event_get_err")]
    private static extern IntPtr NavigatorEventGetError(IntPtr evt);

    [DllImport("libbps.so", EntryPoint = "navigator_event_get_card_closed_reason")]
    private static extern IntPtr NavigatorEventGetCardClosedReason(IntPtr evt);

    [DllImport("libbps.so", EntryPoint = "navigator_event_get_card_closed_data")]
    private static extern IntPtr NavigatorEventGetCardClosedData(IntPtr evt);

    /// <summary>
    /// Stays -1 until Start registers the private domain that carries the stop event.
    /// </summary>
    private int _domain = -1;
    /// <summary>
    /// Marked volatile because the listener thread writes it and Stop reads it on the caller's
    /// thread. It stays -1 until run publishes it.
    /// </summary>
    private volatile int _channel = -1;

    public NavigatorEventListener()
    {
    }

    /// <summary>
    /// Synchronized locks the instance, so concurrent adds and removes cannot overwrite each
    /// other's delegate combination.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddDomainHandler(EventHandler<NavigatorEventArgs> handler)
    {
        _domainHandlers += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveDomainHandler(EventHandler<NavigatorEventArgs> handler)
    {
        _domainHandlers -= handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCardHandler(EventHandler<NavigatorEventArgs> handler)
    {
        _cardHandlers += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCardHandler(EventHandler<NavigatorEventArgs> handler)
    {
        _cardHandlers -= handler;
    }

    ~NavigatorEventListener()
    {
        dispose(false);
    }

    public void Dispose()
    {
        dispose(true);
    }

    /// <summary>
    /// Only an explicit Dispose stops the thread. The finalizer passes false, and that path does
    /// nothing.
    /// </summary>
    private void dispose(bool disposing)
    {
        if (disposing)
        {
            Stop();
            GC.SuppressFinalize(this);
        }
    }

    public void Start()
    {
        // A listener can be started only once. _thread is never cleared, so Start throws even
        // after Stop.
        if (_thread != null)
        {
            throw new InvalidOperationException(StringTable2.GetString(-582789969));
        }
        // The domain must be known before the thread runs, because run compares each incoming
        // event against it.
        _domain = BpsRegisterDomain();
        _channelReady = new AutoResetEvent(false);
        _thread = new Thread(new ThreadStart(run));
        _thread.Name = StringTable2.GetString(-582790015);
        // Being a background thread, it does not keep the process alive when Stop is never called.
        _thread.IsBackground = true;
        _thread.Start();
    }

    public void Stop()
    {
        if (_thread != null && !_stopped)
        {
            // Prevents a second Stop from waiting again on the auto-reset event that the first
            // call already consumed.
            _stopped = true;
            _channelReady.WaitOne();
            IntPtr evt;
            // Code 1 in the private domain is the exit signal that run checks for.
            int result = BpsEventCreate(out evt, _domain, 1u, IntPtr.Zero, IntPtr.Zero);
            if (result == 0)
            {
                result = BpsChannelPushEvent(_channel, evt);
            }
            // If creating or pushing the event fails, run never sees the exit signal, so the
            // thread is aborted instead of joined.
            if (result != 0)
            {
                _thread.Abort();
                return;
            }
            _thread.Join();
        }
    }

    private void run()
    {
        try
        {
            BpsInitialize();
            NavigatorRequestEvents(0);
            _channel = BpsChannelGetActive();
            _channelReady.Set();
            while (true)
            {
                IntPtr evt;
                // A timeout of -1 waits without limit.
                BpsGetEvent(out evt, -1);
                int eventDomain = BpsEventGetDomain(evt);
                // Only code 1 in the private domain ends the loop. Other codes fall through to the
                // navigator check.
                if (eventDomain == _domain)
                {
                    if (BpsEventGetCode(evt) == 1u)
                    {
                        break;
                    }
                }
                if (eventDomain == NavigatorGetDomain())
                {
                    uint code = BpsEventGetCode(evt);
                    switch (code)
                    {
                        case 19:
                            // Handlers run on this thread, and the next event is not fetched until
                            // they return.
                            EventRaiser.Raise(_domainHandlers, this, new NavigatorEventArgs(ptrToString(NavigatorEventGetError(evt)), null));
                            break;
                        case 33:
                        case 34:
                            EventRaiser.Raise(_cardHandlers, this, new NavigatorEventArgs(ptrToString(NavigatorEventGetCardClosedReason(evt)), ptrToString(NavigatorEventGetCardClosedData(evt))));
                            break;
                    }
                }
            }
            // Reached only through the exit signal; an exception skips this cleanup.
            NavigatorStopEvents(0);
            BpsShutdown();
        }
        catch (Exception)
        {
            // Releases any waiting or later Stop even if the channel was never published.
            _channelReady.Set();
        }
    }

    private static string ptrToString(IntPtr pointer)
    {
        // A zero pointer yields null instead of a string.
        return Marshal.PtrToStringAnsi(pointer);
    }
}
