/*
 * Wraps a session to fetch a resource and republishes the session's success and error callbacks as
 * its own Succeeded and Failed events, carrying ResponseEventArgs2. When a dispatcher is supplied,
 * the events are posted through it; otherwise they are raised directly on whatever thread the
 * session calls back on. The retry count, state and credential accessors and Disconnect all
 * forward to the session's overloaded __nbe3dd805d82f64888d5bbbe6 members.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;

internal sealed class ResourceFetcher
{
    private EventHandler<ResponseEventArgs2> succeeded;
    private EventHandler<ResponseEventArgs2> failed;
    private readonly IDispatcher dispatcher;
    private readonly IPridavexSession session;
    private readonly BodyMode bodyMode;

    /// <summary>
    /// The session is required and is hooked up immediately, so callbacks can arrive as soon as
    /// construction ends. The dispatcher may be null.
    /// </summary>
    internal ResourceFetcher(IDispatcher dispatcher, IPridavexSession session, BodyMode bodyMode)
    {
        if (session == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582803123));
        }
        this.dispatcher = dispatcher;
        this.session = session;
        this.bodyMode = bodyMode;
        this.session.__nbe3dd805d82f64888d5bbbe6(new EventHandler<ResponseEventArgs>(this.OnSucceeded));
        this.session.AddErrorHandler(new EventHandler<ResponseEventArgs>(this.OnFailed));
    }
    
    public event EventHandler<ResponseEventArgs2> Succeeded
    {
        // Synchronized accessors lock on this instance while combining or removing handlers.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            this.succeeded = (EventHandler<ResponseEventArgs2>) Delegate.Combine(this.succeeded, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            this.succeeded = (EventHandler<ResponseEventArgs2>) Delegate.Remove(this.succeeded, value);
        }
    }

    public event EventHandler<ResponseEventArgs2> Failed
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            this.failed = (EventHandler<ResponseEventArgs2>) Delegate.Combine(this.failed, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            this.failed = (EventHandler<ResponseEventArgs2>) Delegate.Remove(this.failed, value);
        }
    }
    
    private void OnFailed(object sender, ResponseEventArgs e)
    {
        // A new ResponseEventArgs2 pairs this fetcher with the session's response; it is built
        // whether or not any handler is attached.
        if (this.dispatcher != null)
        {
            this.dispatcher.PostEvent<ResponseEventArgs2>(this.failed, this, new ResponseEventArgs2(this, e));
        }
        else
        {
            EventRaiser.Raise<ResponseEventArgs2>(this.failed, this, new ResponseEventArgs2(this, e));
        }
    }
    
    private void OnSucceeded(object sender, ResponseEventArgs e)
    {
        if (this.dispatcher != null)
        {
            this.dispatcher.PostEvent<ResponseEventArgs2>(this.succeeded, this, new ResponseEventArgs2(this, e));
        }
        else
        {
            EventRaiser.Raise<ResponseEventArgs2>(this.succeeded, this, new ResponseEventArgs2(this, e));
        }
    }
    
    public int GetRetryCount()
    {
        return (int) this.session.__nbe3dd805d82f64888d5bbbe6();
    }

    public void SetRetryCount(int value)
    {
        this.session.__nbe3dd805d82f64888d5bbbe6(value);
    }
    
    public object GetState()
    {
        return this.session.__nbe3dd805d82f64888d5bbbe6();
    }
    
    public void SetState(object value)
    {
        this.session.__nbe3dd805d82f64888d5bbbe6(value);
    }
    
    public NetworkCredential GetCredential()
    {
        return (NetworkCredential) this.session.__nbe3dd805d82f64888d5bbbe6();
    }

    public void SetCredential(NetworkCredential value)
    {
        this.session.__nbe3dd805d82f64888d5bbbe6(value);
    }
    
    public void Connect()
    {
        // Posts with a fixed string-table argument and the body mode chosen at construction.
        this.session.Post(StringTable2.art(-582795947), this.bodyMode);
    }
    
    public void Disconnect()
    {
        this.session.__nbe3dd805d82f64888d5bbbe6();
    }
}
