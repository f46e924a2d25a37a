/*
 * Builds request tasks for a social service and plugs them into a shared request pipeline. Each
 * constructor checks its inputs and throws before storing anything. Each task then fills the
 * base-class hooks: PrepareRequest builds the request name from ids and table strings,
 * WriteCustomData binds parameters into the ICommandSession, and HandleCustomResponse or LoadItems
 * turns the reply into results. RootTask and ContainerTask do their work through child requests.
 * ItemTask and ResultTask send one item or cache entry and keep what is built from the reply.
 * OpenFileTask and ExecuteTask read a list one page at a time, using a cursor range.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A list request whose options come either from the caller or from a child achievement list
/// request.
/// </summary>
internal sealed class RootTask : EntityListRequest
{
    /// <summary>
    /// The package must be non-null and named. A null package throws ArgumentNullException and an
    /// unnamed one throws ArgumentOutOfRangeException, both with the same parameter string.
    /// </summary>
    public RootTask(PackageInfo package, UserModel user, PageSet options, IConnectionChannel channel) : base(package, user, channel)
    {
        if (package == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(-582807146));
        }

        if (!package.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.GetString(-582807146));
        }

        // With no options, an achievement list request runs first as a child and its result
        // becomes the options.
        if (options == null)
        {
            var request = new AchievementListRequest(package, user, channel);
            request.AddSucceededHandler(new EventHandler<SessionWrapper>(OnAchievementListLoaded));
            AddChild(request);
            // Returning here skips SetOptions, so the options stay unset until
            // OnAchievementListLoaded receives a finished session.
            return;
        }

        SetOptions(options);
    }

    private void OnAchievementListLoaded(object sender, SessionWrapper e)
    {
        // Sessions that have not finished are ignored, so the options are set only from a
        // completed child request.
        if (e.IsFinished())
        {
            // The cast expects the source to be the achievement list request that this handler was
            // attached to; any other type throws InvalidCastException.
            var request = (AchievementListRequest)e.GetSource();
            // The handler is removed once it has run, so a later success of the same request does
            // not set the options again.
            request.RemoveSucceededHandler(new EventHandler<SessionWrapper>(OnAchievementListLoaded));
            SetOptions(request.GetAchievementList());
        }
    }

    protected override void PrepareRequest()
    {
        // The name puts two ids between three table strings: first the id from Session(), then the
        // id from GetSession().
        SetName(StringTable2.GetString(-582783845)
                + Session().GetId()
                + StringTable2.GetString(-582783891)
                + GetSession().GetId()
                + StringTable2.GetString(-582783873));
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        // The session is reset before the transaction begins, and no parameters are bound for this
        // request.
        session.Reset();
        session.BeginTransaction();
    }
}

/// <summary>
/// A task that sends nothing itself: the child requests added in its constructor do the work, and
/// their results refresh its items.
/// </summary>
internal sealed class ContainerTask : PagedListRequest
{
    /// <summary>
    /// Holds the collection given to the constructor; it is not null after construction, because a
    /// null collection throws first.
    /// </summary>
    private EntryCollection _items;

    /// <summary>
    /// One child task is added for each modified entry, then a list request whose result replaces
    /// the items.
    /// </summary>
    public ContainerTask(PackageInfo package, UserModel user, EntryCollection items, IConnectionChannel channel) : base(package, user, channel)
    {
        if (items == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(-582783962));
        }

        SetItems(items);
        // The cursor starts empty; Execute marks this task done at once, and the work is done by
        // the child requests.
        SetCursor(LongRange.Empty);

        // Entries that are not modified get no child task, so an unchanged collection adds only
        // the list request.
        foreach (ArchiveItem entry in items.Entries())
        {
            if (entry.IsModified())
            {
                AddChild(new ItemTask(package, user, entry, channel));
            }
        }

        // The list request is built from the collection's source and added after every item task.
        var listRequest = new EntityListRequest(package, user, items.Source(), channel);
        listRequest.AddSucceededHandler(new EventHandler<SessionWrapper>(OnListLoaded));
        AddChild(listRequest);
    }

    public EntryCollection GetItems()
    {
        return _items;
    }

    private void SetItems(EntryCollection items)
    {
        _items = items;
    }

    /// <summary>
    /// Left empty because this task builds no request of its own.
    /// </summary>
    protected override void PrepareRequest()
    {
    }

    protected override void WriteCustomData(ICommandSession session)
    {
    }

    /// <summary>
    /// The manager is not used; the state is set straight to success without sending anything.
    /// </summary>
    public override void Execute(IListManager manager)
    {
        SetState(JobState.FinishedWithSuccess);
    }

    protected override IList LoadItems(ResponseMessage response)
    {
        return null;
    }

    private void OnListLoaded(object sender, SessionWrapper e)
    {
        if (!e.IsFinished())
        {
            return;
        }

        // The as-cast gives null for any other source type; both null checks then leave the
        // current items unchanged.
        var request = e.GetSource() as EntityListRequest;
        if (request != null && request.Items() != null)
        {
            AssignItems(request.Items());
        }
    }
}

/// <summary>
/// Sends one complete archive item and keeps the item built from the reply as its target.
/// </summary>
internal sealed class ItemTask : RequestBase
{
    /// <summary>
    /// Keeps the package, because the base constructor receives only the user and the channel;
    /// PrepareRequest and HandleCustomResponse read it from here.
    /// </summary>
    private PackageInfo _connection;
    private ArchiveItem _source;
    private ArchiveItem _target;

    public ItemTask(PackageInfo package, UserModel user, ArchiveItem item, IConnectionChannel channel) : base(user, channel)
    {
        if (package == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(-582807146));
        }

        if (!package.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.GetString(-582807146));
        }

        if (item == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(-582806908));
        }

        // Only complete items can be sent; incomplete ones throw before any state is set.
        if (!item.IsComplete())
        {
            throw new ArgumentException(StringTable2.GetString(-582783944), StringTable2.GetString(-582806908));
        }

        SetConnection(package);
        SetSource(item);
        // The identifier is a fixed table string, the same one ResultTask uses for an entry that
        // has no name.
        SetIdentifier(StringTable2.GetString(-582783974));
    }

    public PackageInfo GetConnection()
    {
        return _connection;
    }

    private void SetConnection(PackageInfo package)
    {
        _connection = package;
    }

    public ArchiveItem GetSource()
    {
        return _source;
    }

    private void SetSource(ArchiveItem item)
    {
        _source = item;
    }

    public ArchiveItem GetTarget()
    {
        return _target;
    }

    private void SetTarget(ArchiveItem item)
    {
        _target = item;
    }

    protected override void PrepareRequest()
    {
        // The request name puts the package id between two table strings.
        SetName(StringTable2.GetString(-582783845) + GetConnection().GetId() + StringTable2.GetString(-582783873));
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        // The using block disposes the binding scope that Bind returns, even when WriteState
        // throws.
        using (((IParameterBinder)session).Bind())
        {
            ((IKeyedBinder)session).UnbindNamed(StringTable2.GetString(-582806908));
            // The source item writes its own state into the session and is given the session user;
            // the false flag is passed through unchanged.
            GetSource().WriteState(session, GetSession(), false);
        }
    }

    protected override void HandleCustomResponse(ResponseMessage response)
    {
        // A reply without the item key leaves the target null while the task still succeeds.
        SetTarget(response.GetBody().Contains(StringTable2.GetString(-582806908))
            ? ArchiveItem.Create(response.GetBody().Get(StringTable2.GetString(-582806908)), GetSource().Record().GetPages(), GetConnection(), GetSession())
            : null);
        SetState(JobState.FinishedWithSuccess);
    }
}

/// <summary>
/// Pages through a list of cache entries in one of two view modes, with an optional limit.
/// </summary>
internal sealed class OpenFileTask : PagedListRequest
{
    private ViewMode _mode;
    /// <summary>
    /// Holds the maximum entry count; WriteCustomData sends it only when it is not uint.MaxValue.
    /// </summary>
    private uint _limit;

    public OpenFileTask(PackageInfo package, UserModel user, ViewMode mode, uint limit, IConnectionChannel channel) : base(package, user, channel)
    {
        if (package == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(-582807146));
        }

        if (!package.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.GetString(-582807146));
        }

        SetMode(mode);
        SetLimit(limit);
        // Pages start at offset 0 with 25 entries per page.
        SetCursor(new LongRange(0, 25u));
    }

    public ViewMode GetMode()
    {
        return _mode;
    }

    private void SetMode(ViewMode mode)
    {
        _mode = mode;
    }

    public uint GetLimit()
    {
        return _limit;
    }

    private void SetLimit(uint limit)
    {
        _limit = limit;
    }

    protected override void PrepareRequest()
    {
        SetName(StringTable2.GetString(-582783845) + Session().GetId() + StringTable2.GetString(-582786194));
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        using (((IParameterBinder)session).Bind())
        {
            var binder = (IKeyedBinder)session;
            // Each mode binds the same parameter name to a different table string. Any other mode
            // throws InvalidOperationException, and the mode value is appended to the message.
            switch (GetMode())
            {
                case ViewMode.Open:
                    binder.BindNamed(StringTable2.GetString(-582786180), StringTable2.GetString(-582786223));
                    break;
                case ViewMode.History:
                    binder.BindNamed(StringTable2.GetString(-582786180), StringTable2.GetString(-582786211));
                    break;
                default:
                    throw new InvalidOperationException(StringTable2.GetString(-582786260) + GetMode());
            }

            // uint.MaxValue means no limit, and then no limit parameter is sent.
            if (GetLimit() != uint.MaxValue)
            {
                binder.BindNamed(StringTable2.GetString(-582808991), GetLimit());
            }

            // Then the session user id and the cursor's start and length are bound; the first page
            // sends 0 and 25.
            binder.BindNamed(StringTable2.GetString(-582807130), GetSession().GetId());
            binder.BindNamed(StringTable2.GetString(-582786284), Cursor().Start());
            binder.BindNamed(StringTable2.GetString(-582780525), Cursor().Length());
        }
    }

    protected override IList LoadItems(ResponseMessage response)
    {
        var entries = new List<CacheEntry>();
        // A missing body, or a body without the list key, leaves the list null, and an empty
        // result is returned.
        IValueBag list = response.GetBody() != null ? response.GetBody().Get(StringTable2.GetString(-582786335), (IValueBag)null) : null;
        if (list != null && list.IsNull())
        {
            foreach (IValueBag item in list.GetItems())
            {
                // Each entry is built from one value of the item, with Session() and the session
                // user.
                entries.Add(new CacheEntry(item.Get(StringTable2.GetString(-582805658)), Session(), GetSession()));
            }
        }

        return entries;
    }
}

/// <summary>
/// Reads a page of activity entries in global, user or package mode; a guest authenticator filter
/// adds its content to each request.
/// </summary>
internal sealed class ExecuteTask : PagedListRequest
{
    /// <summary>
    /// Holds the mode, which decides both the request name and whether the package is checked.
    /// </summary>
    private RecordId _mode;

    public ExecuteTask(PackageInfo package, UserModel user, RecordId mode, LongRange range, IConnectionChannel channel) : base(package, user, channel)
    {
        // A package with a name is needed only in package mode; global and user modes accept a
        // null package.
        if (mode == RecordId.Package)
        {
            if (package == null)
            {
                throw new ArgumentNullException(StringTable2.GetString(-582807146));
            }

            if (!package.HasName())
            {
                throw new ArgumentOutOfRangeException(StringTable2.GetString(-582807146));
            }
        }

        // The filter is set before the cursor; WriteCustomData writes its content only while it is
        // not null.
        SetFilter(new GuestAuthenticator());
        SetMode(mode);
        // A null range becomes LongRange.Empty, whose length then decides whether a count is sent.
        SetCursor(range ?? LongRange.Empty);
    }

    public RecordId GetMode()
    {
        return _mode;
    }

    private void SetMode(RecordId mode)
    {
        _mode = mode;
    }

    protected override void PrepareRequest()
    {
        // Global mode uses a fixed name, user mode includes the session user id, and package mode
        // includes the id from Session(); any other value throws.
        switch (GetMode())
        {
            case RecordId.Global:
                SetName(StringTable2.GetString(-582786079));
                return;
            case RecordId.User:
                SetName(StringTable2.GetString(-582786049) + GetSession().GetId() + StringTable2.GetString(-582786095));
                return;
            case RecordId.Package:
                SetName(StringTable2.GetString(-582783845) + Session().GetId() + StringTable2.GetString(-582786128));
                return;
            default:
                throw new ArgumentOutOfRangeException(StringTable2.GetString(-582786170));
        }
    }

    protected override StepResult CheckPrerequisites()
    {
        // The base check runs first, and any result other than Continue is returned unchanged.
        StepResult result = base.CheckPrerequisites();
        if (result != StepResult.Continue)
        {
            return result;
        }

        // A null Session() passes this check. An unnamed one in package mode throws instead of
        // returning a failure result.
        if (Session() != null && !Session().HasName() && GetMode() == RecordId.Package)
        {
            throw new InvalidOperationException(StringTable2.GetString(-582807146));
        }

        return StepResult.Continue;
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        using (((IParameterBinder)session).Bind())
        {
            // A zero length sends no count parameter.
            if (Cursor().Length() > 0u)
            {
                ((IKeyedBinder)session).BindNamed(StringTable2.GetString(-582780525), Cursor().Length());
            }

            if (Filter() != null)
            {
                Filter().WriteContent(session, GetExecutor().GetContext());
            }
        }
    }

    protected override IList LoadItems(ResponseMessage response)
    {
        var entries = new List<ActivityEntry>();
        // When the body holds the key checked here, no items are read and the list stays empty.
        if (response.GetBody() != null && response.GetBody().IsNull() && !response.GetBody().Contains(StringTable2.GetString(-582786153)))
        {
            foreach (IValueBag item in response.GetBody().GetItems())
            {
                // Each activity entry is built from one value of its item.
                entries.Add(new ActivityEntry(item.Get(StringTable2.GetString(-582784831))));
            }
        }

        return entries;
    }
}

/// <summary>
/// Creates or updates one cache entry that has two parties, and keeps the entry built from the
/// reply as its output.
/// </summary>
internal sealed class ResultTask : RequestBase
{
    private PackageInfo _connection;
    private CacheEntry _input;
    private CacheEntry _output;

    /// <summary>
    /// The user and the device come from the channel's context; a null channel passes null for
    /// both.
    /// </summary>
    public ResultTask(PackageInfo package, CacheEntry entry, IConnectionChannel channel)
        : base(channel != null ? channel.GetContext().GetUser() : null,
               channel != null ? channel.GetContext().GetDevice() : null,
               channel)
    {
        if (package == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(-582807146));
        }

        if (!package.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.GetString(-582807146));
        }

        if (entry == null)
        {
            throw new ArgumentNullException(StringTable2.GetString(-582805658));
        }

        // A named entry needs a secondary user, and when both users are set exactly one of them
        // must be verified.
        if (entry.HasName() && entry.Secondary() == null)
        {
            throw new ArgumentOutOfRangeException(StringTable2.GetString(-582805658), StringTable2.GetString(-582786314));
        }

        // For example, a verified primary with an unverified secondary passes, while two verified
        // or two unverified parties throw.
        if (entry.Primary() != null && entry.Secondary() != null && entry.Primary().GetIsVerified() == entry.Secondary().GetIsVerified())
        {
            throw new ArgumentOutOfRangeException(StringTable2.GetString(-582805658), StringTable2.GetString(-582786340));
        }

        SetConnection(package);
        SetInput(entry);
    }

    public PackageInfo GetConnection()
    {
        return _connection;
    }

    private void SetConnection(PackageInfo package)
    {
        _connection = package;
    }

    public CacheEntry GetInput()
    {
        return _input;
    }

    private void SetInput(CacheEntry entry)
    {
        _input = entry;
    }

    public CacheEntry GetOutput()
    {
        return _output;
    }

    private void SetOutput(CacheEntry entry)
    {
        _output = entry;
    }

    /// <summary>
    /// An unverified or missing party is sent as its own stored user with no device; a verified
    /// party is sent as the session user with this device.
    /// </summary>
    private UserModel GetPrimaryUser()
    {
        if (GetInput().Primary() == null || !GetInput().Primary().GetIsVerified())
        {
            return GetInput().Primary();
        }

        return GetSession();
    }

    /// <summary>
    /// A verified primary is sent with the endpoint device; an unverified or missing one is sent
    /// with no device.
    /// </summary>
    private DeviceInfo GetPrimaryDevice()
    {
        if (GetInput().Primary() == null || !GetInput().Primary().GetIsVerified())
        {
            return null;
        }

        return GetEndpoint();
    }

    private UserModel GetSecondaryUser()
    {
        if (GetInput().Secondary() == null || !GetInput().Secondary().GetIsVerified())
        {
            return GetInput().Secondary();
        }

        return GetSession();
    }

    private DeviceInfo GetSecondaryDevice()
    {
        if (GetInput().Secondary() == null || !GetInput().Secondary().GetIsVerified())
        {
            return null;
        }

        return GetEndpoint();
    }

    protected override void PrepareRequest()
    {
        // An entry without a name is created; one with a name is addressed by its id.
        if (!GetInput().HasName())
        {
            SetIdentifier(StringTable2.GetString(-582783974));
            SetName(StringTable2.GetString(-582783845) + GetConnection().GetId() + StringTable2.GetString(-582786194));
            return;
        }

        SetIdentifier(StringTable2.GetString(-582786427));
        // The name ends with the entry id, after the package id and a table string.
        SetName(StringTable2.GetString(-582783845) + GetConnection().GetId() + StringTable2.GetString(-582786413) + GetInput().GetId());
    }

    protected override StepResult CheckPrerequisites()
    {
        // A missing or unnamed endpoint fails before anything is sent, since verified parties are
        // sent with this device.
        if (GetEndpoint() == null || !GetEndpoint().HasName())
        {
            return StepResult.FinishWithFailure;
        }

        if (GetInput() == null)
        {
            return StepResult.FinishWithFailure;
        }

        // A new unnamed entry with no primary link is not sent: a verified primary gives a local
        // result at once, otherwise the task fails.
        if (!GetInput().HasName() && GetInput().State() == EntryState.Created && GetInput().PrimaryLink() == null)
        {
            if (GetInput().Primary() != null && GetInput().Primary().GetIsVerified())
            {
                // The local result copies the input with the session user, and null segments and a
                // null secondary user.
                SetOutput(new CacheEntry(GetInput(), GetSession(), (MediaSegment)null, (UserModel)null, (MediaSegment)null));
                return StepResult.FinishWithSuccess;
            }

            return StepResult.FinishWithFailure;
        }

        // Every other case falls through to the base checks.
        return base.CheckPrerequisites();
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        using (((IParameterBinder)session).Bind())
        {
            ((IKeyedBinder)session).UnbindNamed(StringTable2.GetString(-582805658));
            // The parties' users and devices come from the four helpers above, so a verified party
            // is written as the session user and this device.
            GetInput().WriteDetails(session, GetPrimaryUser(), GetPrimaryDevice(), GetSecondaryUser(), GetSecondaryDevice(), false);
        }
    }

    protected override void HandleCustomResponse(ResponseMessage response)
    {
        // An entry is first built from the reply value with the package and the primary user.
        var entry = new CacheEntry(response.GetBody().Get(StringTable2.GetString(-582805658)), GetConnection(), GetPrimaryUser());
        // The result keeps the input's primary link, since the one built from the reply is
        // replaced.
        SetOutput(new CacheEntry(entry, GetPrimaryUser(), GetInput().PrimaryLink(), GetSecondaryUser(), (MediaSegment)null));
        // The task succeeds once the output is set, whatever the reply contained besides the
        // entry.
        SetState(JobState.FinishedWithSuccess);
    }
}
