/*
 * Gives callers one object for querying status, credentials and metadata; each call reads from the
 * platform or its session, so nothing is cached here. Context-change events from the signal reach
 * handlers added through AddContextChangedHandler only after StartListening has registered
 * OnContextChanged.
 */
using System;
using System.Runtime.CompilerServices;
using Pridavex.CoreSocial.API.Model;

internal sealed partial class SocialSessionState
{
    private readonly IUserSignal signal;

    /// <summary>
    /// Null while no handler is registered; it is changed only inside the synchronized add and
    /// remove methods.
    /// </summary>
    private EventHandler<ContextEventArgs> contextChanged;

    /// <summary>
    /// The platform is checked for null before anything is stored, and the signal provider is
    /// fetched only once, here.
    /// </summary>
    internal SocialSessionState(WelmeVanPlatform platform)
    {
        if (platform == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582807778));
        }
        SetPlatform(platform);
        signal = ProviderLocator.GetProvider();
    }

    /// <summary>
    /// Synchronized locks on this instance, so concurrent adds and removes cannot lose a handler
    /// while the delegate is being recombined.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddContextChangedHandler(EventHandler<ContextEventArgs> handler)
    {
        contextChanged += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveContextChangedHandler(EventHandler<ContextEventArgs> handler)
    {
        contextChanged -= handler;
    }

    internal WelmeVanPlatform GetPlatform()
    {
        return xf;
    }

    private void SetPlatform(WelmeVanPlatform platform)
    {
        xf = platform;
    }

    public SessionStatus GetSessionStatus()
    {
        return GetPlatform().GetSession().cai();
    }

    public bool IsSessionValid()
    {
        return GetPlatform().GetSession().czk();
    }

    public bool IsAuthenticated()
    {
        return GetPlatform().GetSession().caj();
    }

    public bool IsUserAvailable()
    {
        return GetPlatform().GetUserService().cjh();
    }

    public bool IsSessionReady()
    {
        return GetPlatform().GetSession().cak();
    }

    public bool IsNetworkAvailable()
    {
        return signal.__nedde37313f63b7fc693ed3c2();
    }

    /// <summary>
    /// Runs the HasCredentials test with 2 cast to Credentials: an entry must exist and its
    /// HasName2 must return true.
    /// </summary>
    public bool HasSecondaryCredentials()
    {
        TypedEntry entry = GetPlatform().GetSession().dar((Credentials)2);
        return entry != null && entry.HasName2();
    }

    public bool HasPrimaryCredentials()
    {
        TypedEntry entry = GetPlatform().GetSession().dar((Credentials)1);
        return entry != null && entry.HasName2();
    }

    public bool HasCredentials(Credentials credentials)
    {
        TypedEntry entry = GetPlatform().GetSession().dar(credentials);
        return entry != null && entry.HasName2();
    }

    public bool IsLoading()
    {
        return GetPlatform().IsLoading();
    }

    public string GetPlatformTitle()
    {
        return GetPlatform().GetPlatformTitle();
    }

    public Version GetVersion()
    {
        return GetPlatform().wq();
    }

    /// <summary>
    /// Fixed at 144 whatever the platform is, and GetImageHeight returns the same value.
    /// </summary>
    public int GetImageWidth()
    {
        return 144;
    }

    public int GetImageHeight()
    {
        return 144;
    }

    internal void StopListening()
    {
        this.signal.remove_NetworkAddressChanged(new EventHandler<ContextEventArgs>(this.OnContextChanged));
    }

    /// <summary>
    /// The handler is passed to remove_NetworkAddressChanged first, so repeated calls do not stack
    /// registrations; a new delegate for the same method and instance compares equal to the earlier
    /// one.
    /// </summary>
    internal void StartListening()
    {
        this.StopListening();
        this.signal.__nedde37313f63b7fc693ed3c2(new EventHandler<ContextEventArgs>(this.OnContextChanged));
    }

    /// <summary>
    /// Passes this object as the sender, together with the current contextChanged delegate, which
    /// may be null, into the platform's ws.
    /// </summary>
    private void OnContextChanged(object sender, ContextEventArgs args)
    {
        this.GetPlatform().ws<ContextEventArgs>(this.contextChanged, this, args);
    }
}
