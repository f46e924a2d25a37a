/*
 * Keeps the ArchiveItem entries and PageSet for the platform's current request context, and
 * notifies subscribers when a session request succeeds. Refresh loads entries directly from the
 * user service through OnLoaded. CloseSession, OpenSession(UserModel) and ResetSession instead
 * build request objects whose success raises the session-opened event, and ResetSession also
 * raises session-reset. In OnStart, after the base class has copied the request's inputs and
 * items, this class pushes updates to the user service, adopts new page options and merges page
 * wrappers into the entries.
 */
using System;
using System.Collections;

internal sealed class ItemCollection : ScopedItemBase, INotifier, IDisposableState, ISessionNotifier
{
    private EventHandler<ContextArgs<ISessionNotifier>> _sessionOpenedHandler;
    private EventHandler<ContextArgs<ISessionNotifier>> _sessionResetHandler;
    private PageSet _pages;
    private ArchiveItem[] _entries;

    /// <summary>
    /// The base constructor has already run LoadBindings(null), so entries start empty; the primary
    /// input and pages are then read from the platform before any request is made.
    /// </summary>
    public ItemCollection(WelmeVanPlatform platform) : base(platform)
    {
        SetEntries(new ArchiveItem[0]);
        SetPrimaryInput(Platform.GetRequestContext());
        SetPages(Platform.GetUserService().Source());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddSessionOpenedHandler(EventHandler<ContextArgs<ISessionNotifier>> value)
    {
        _sessionOpenedHandler += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveSessionOpenedHandler(EventHandler<ContextArgs<ISessionNotifier>> value)
    {
        _sessionOpenedHandler -= value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddSessionResetHandler(EventHandler<ContextArgs<ISessionNotifier>> value)
    {
        _sessionResetHandler += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveSessionResetHandler(EventHandler<ContextArgs<ISessionNotifier>> value)
    {
        _sessionResetHandler -= value;
    }

    public PageSet Pages
    {
        get { return _pages; }
    }

    private void SetPages(PageSet value)
    {
        _pages = value;
    }

    /// <summary>
    /// Returns an empty array rather than null when no PageSet has been set.
    /// </summary>
    public RankEntry[] Ranks
    {
        get
        {
            if (Pages == null)
            {
                return new RankEntry[0];
            }

            return Pages.GetPages();
        }
    }

    public ArchiveItem[] Entries
    {
        get { return _entries; }
    }

    private void SetEntries(ArchiveItem[] value)
    {
        _entries = value;
    }

    protected override NamedObject[] GetBindingItems()
    {
        return Entries;
    }

    /// <summary>
    /// Counts the entries whose IsComplete is true; with three entries of which two are complete,
    /// the result is 2.
    /// </summary>
    public int CompleteCount
    {
        get
        {
            int count = 0;
            foreach (ArchiveItem entry in Entries)
            {
                if (entry.IsComplete())
                {
                    count++;
                }
            }

            return count;
        }
    }

    /// <summary>
    /// Stops at the first modified entry and gives false for an empty list.
    /// </summary>
    public bool HasModified
    {
        get
        {
            foreach (ArchiveItem entry in Entries)
            {
                if (entry.IsModified())
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Linear search that returns the first entry whose NameEquals accepts the name, or null when
    /// none does.
    /// </summary>
    public ArchiveItem OpenSession(string name)
    {
        foreach (ArchiveItem entry in Entries)
        {
            if (entry.NameEquals(name))
            {
                return entry;
            }
        }
        return null;
    }

    /// <summary>
    /// Passes the platform as the context object, which OnLoaded casts back when it runs as the
    /// callback.
    /// </summary>
    public void Refresh()
    {
        Start(new OperationCallback(OnLoaded), Platform);
    }

    /// <summary>
    /// Requires the context handed over by Refresh. The primary input and entries are replaced
    /// before success is signalled, so handlers of both events see the new entries.
    /// </summary>
    private void OnLoaded(object sender, RequestBase request, object context)
    {
        if (context == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582784316));
        }

        WelmeVanPlatform platform = (WelmeVanPlatform)context;

        SetPrimaryInput(platform.GetRequestContext());
        SetEntries(platform.GetUserService().Entries());

        OnSucceeded(new ContextArgs<INotifier>(this));

        Raise<ISessionNotifier>(_sessionOpenedHandler);
    }

    /// <summary>
    /// Passes no explicit user, so Request falls back to the session's own user and the current
    /// pages.
    /// </summary>
    public void CloseSession()
    {
        Request(null, null, Pages);
    }

    /// <summary>
    /// Takes the same request path as CloseSession but for the given user; a null user also falls
    /// back to the session user.
    /// </summary>
    public void OpenSession(UserModel user)
    {
        Request(user, null, Pages);
    }

    /// <summary>
    /// A missing user or package is filled from the session and request context before one of two
    /// request types is chosen.
    /// </summary>
    private void Request(UserModel user, PackageInfo package, PageSet pages)
    {
        if (user == null)
        {
            user = Platform.GetSession().GetUser();
        }

        if (package == null)
        {
            package = Platform.GetRequestContext();
        }

        RequestBase request;
        // A RootTask is built when there are no pages, the pages have no name, or the package's
        // name differs from PrimaryInput. Otherwise an EntityListRequest reuses the given pages,
        // or Pages when they are null.
        if (Pages == null || !Pages.HasName() || !PrimaryInput.NameEquals(package.Name))
        {
            request = new RootTask(package, user, pages, Platform.GetConnection());
        }
        else
        {
            request = new EntityListRequest(package, user, pages ?? Pages, Platform.GetConnection());
        }

        // Success of either request type raises the session-opened event, and the request is then
        // handed to CancelOperation.
        request.AddSucceededHandler(new EventHandler<TaskStatusEventArgs>(OnRequestStateChanged));
        CancelOperation(request);
    }

    private void OnRequestStateChanged(object sender, TaskStatusEventArgs e)
    {
        Raise<ISessionNotifier>(_sessionOpenedHandler);
    }

    /// <summary>
    /// Allowed only while the platform's request context still names the PrimaryInput package;
    /// otherwise it throws an InvalidOperationException wrapping an ArgumentOutOfRangeException.
    /// </summary>
    public void ResetSession()
    {
        if (!Platform.GetRequestContext().NameEquals(PrimaryInput.Name))
        {
            throw new InvalidOperationException(StringTable2.Get(-582784302), new ArgumentOutOfRangeException(StringTable2.Get(-582784408)));
        }

        ContainerTask task = new ContainerTask(Platform.GetRequestContext(), Platform.GetSession().GetUser(), Platform.GetUserService(), Platform.GetConnection());
        task.AddSucceededHandler(new EventHandler<TaskStatusEventArgs>(OnResetStateChanged));
        CancelOperation(task);
    }

    /// <summary>
    /// Opened is raised before reset, so subscribers to both events see them in that order.
    /// </summary>
    private void OnResetStateChanged(object sender, TaskStatusEventArgs e)
    {
        Raise<ISessionNotifier>(_sessionOpenedHandler);
        Raise<ISessionNotifier>(_sessionResetHandler);
    }

    /// <summary>
    /// A null or empty list becomes an empty array, and each element must be an ArchiveItem or the
    /// cast in ToArrayFromList throws.
    /// </summary>
    protected override void LoadBindings(IList value)
    {
        SetEntries(ToArrayFromList<ArchiveItem>(value));
    }

    /// <summary>
    /// The base call runs first so that PrimaryInput, the range and the entries reflect the request
    /// before the checks below read them.
    /// </summary>
    protected override void OnStart(RequestBase request, ApiError error)
    {
        base.OnStart(request, error);

        if (request != null && request.State != TaskState.Queued && error == null)
        {
            PagedListRequest pagedRequest = request as PagedListRequest;

            // The user service is updated only for a paged request whose session user is verified
            // and whose Session() matches the current profile's name. A ContainerTask passes true
            // as the container flag.
            if (pagedRequest != null && pagedRequest.GetSession().GetIsVerified() && pagedRequest.Session() != null && pagedRequest.Session().NameEquals(Platform.GetSession().GetProfile().Name))
            {
                bool isContainer = request is ContainerTask;
                Platform.GetUserService().ApplyUpdate(Platform.GetSession().GetProfile(), isContainer, Entries);
            }

            EntityListRequest entityRequest = request as EntityListRequest;
            if (entityRequest != null)
            {
                // An entity list request replaces the stored pages with its current options before
                // the merge below.
                SetPages(entityRequest.CurrentOptions());
            }

            if (Pages != null)
            {
                // Page wrappers are merged into the entries that the base call loaded.
                SetEntries(EntryCollection.MergeEntries(Pages.WrapPages(), Entries, true));
            }
            return;
        }

        // A null, still-queued or failed request leaves no entries, replacing whatever the base
        // call loaded.
        SetEntries(new ArchiveItem[0]);
    }
}
