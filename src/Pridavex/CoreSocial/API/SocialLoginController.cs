/*
 * Four types here wrap platform requests for social features and share one pattern: each action
 * builds a task object, attaches a success handler that raises one of the type's events, and
 * passes the task to CancelOperation. SocialLoginController picks a provider operation from the
 * registry by credentials and turns its AuthState reports into a connection state and StateChanged
 * events. On success it sends a ReferenceEntry whose completion raises Loaded or Failed.
 * ShareComposer and InviteSender read finished requests in OnStart by their runtime type to
 * refresh Users, UserIds, the continuation and the session. SocialSessionBase links payment
 * operations to PurchaseControllerBase and reads their results in the same way.
 */
using System;
using System.Collections.Generic;

/// <summary>
///   Connects the user to a social provider and tracks the state of that connection.
/// </summary>
internal sealed partial class SocialLoginController : ControllerBase, INotifier, IProfileController
{
    /// <summary>
    /// Seeds the connection state with (PaymentError) int.MaxValue, so the first SetConnectionState
    /// call raises StateChanged unless it passes that same value.
    /// </summary>
    public SocialLoginController(WelmeVanPlatform @as) : base(@as)
    {
        _connectionState = (PaymentError) int.MaxValue;
    }

    /// <summary>
    ///   Occurs when the connection to the social provider has been established.
    /// </summary>
    public event EventHandler<ContextArgs<IProfileController>> Loaded
    {
        // MethodImplOptions.Synchronized locks the instance around each accessor, so concurrent
        // subscribe and unsubscribe calls on one controller cannot interleave while the delegate
        // list is being combined.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] add
        {
            _loaded = (EventHandler<ContextArgs<IProfileController>>) Delegate.Combine(_loaded, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] remove
        {
            // Delegate.Remove returns the list unchanged when the handler was never added, and
            // null once the last handler is gone.
            _loaded = (EventHandler<ContextArgs<IProfileController>>) Delegate.Remove(_loaded, value);
        }
    }

    /// <summary>
    ///   Occurs when the connection to the social provider could not be completed.
    /// </summary>
    public event EventHandler<ContextArgs<IProfileController>> Failed
    {
        // Raised by HandleFailed, which is attached only when a Success report carries no token.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] add
        {
            _failed = (EventHandler<ContextArgs<IProfileController>>) Delegate.Combine(_failed, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] remove
        {
            _failed = (EventHandler<ContextArgs<IProfileController>>) Delegate.Remove(_failed, value);
        }
    }

    /// <summary>
    ///   Occurs when the connection state has changed.
    /// </summary>
    public event EventHandler<BindingPair> StateChanged
    {
        // Raised only from SetConnectionState, and only when the stored state actually changes.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] add
        {
            _stateChanged = (EventHandler<BindingPair>) Delegate.Combine(_stateChanged, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] remove
        {
            _stateChanged = (EventHandler<BindingPair>) Delegate.Remove(_stateChanged, value);
        }
    }

    /// <summary>
    /// Reached through Cancel() on every call, so Providers and PrepareOperation both read whatever
    /// registry that object holds at the moment of the call.
    /// </summary>
    private FieldTypeRegistry GetFieldTypeRegistry()
    {
        return ((ControllerBase) this).Cancel().GetFieldTypeRegistry();
    }

    /// <summary>
    /// _operation holds at most one provider operation. PrepareOperation and the Cancelled, Failed
    /// and Success branches of OnAuthStateChanged are the places that replace or clear it.
    /// </summary>
    private OperationBase GetOperation()
    {
        return _operation;
    }

    private void SetOperation(OperationBase @as)
    {
        _operation = @as;
    }

    /// <summary>
    ///   Gets the social providers known to the system.
    /// </summary>
    public INameProvider[] Providers
    {
        // Calls Lookup() on every read; this controller keeps nothing between reads.
        get { return GetFieldTypeRegistry().Lookup(); }
    }

    /// <summary>
    ///   Gets the credentials of the provider of the current connection.
    /// </summary>
    public Credentials ConnectedCredentials
    {
        // Written only in PrepareOperation. The value stays after the operation ends, so it still
        // names the last provider tried after a failure or cancel.
        get { return _credentials; }
        private set { _credentials = value; }
    }

    /// <summary>
    /// The notifier from the latest Connect call. Every StateChanged event carries it, so a
    /// listener can tell which request a state change belongs to.
    /// </summary>
    internal IChangeNotifier GetCallback()
    {
        return _callback;
    }

    private void SetCallback(IChangeNotifier @as)
    {
        _callback = @as;
    }

    /// <summary>
    /// Does nothing, so finished requests do not update state here. HandleLoaded and HandleFailed
    /// read the ReferenceEntry themselves.
    /// </summary>
    protected override void OnStart(RequestBase @as, ApiError by)
    {
    }

    /// <summary>
    ///   Asynchronously connects to the specified social provider.
    /// </summary>
    public void Connect(INameProvider @as, IChangeNotifier by)
    {
        // Checked before GetCredentials is called on the provider. The notifier is checked by the
        // credentials overload this call forwards to.
        if (@as == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582789023));
        }
        Connect(@as.GetCredentials(), by);
    }

    /// <summary>
    ///   Asynchronously connects to the social provider with the specified credentials.
    /// </summary>
    public void Connect(Credentials @as, IChangeNotifier by)
    {
        // Only the notifier is validated here, and this overload throws ArgumentException where
        // ConnectWithCallback throws ArgumentNullException.
        if (by == null)
        {
            throw new ArgumentException(StringTable2.Get(-582783218));
        }
        // The ProviderRequest becomes the state object that BeginConnect casts back to read the
        // credentials and notifier when the started request runs.
        this.Start(new OperationCallback(BeginConnect), new ProviderRequest(@as, by));
    }

    /// <summary>
    ///   Connects to the specified social provider, running the provider's operation synchronously.
    /// </summary>
    public void ConnectWithCallback(INameProvider @as, IChangeNotifier by)
    {
        if (@as == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582789023));
        }
        ConnectWithCallback(@as.GetCredentials(), by);
    }

    /// <summary>
    ///   Connects to the social provider with the specified credentials, running the provider's operation synchronously.
    /// </summary>
    public void ConnectWithCallback(Credentials @as, IChangeNotifier by)
    {
        if (by == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582783218));
        }
        // Same path as Connect, but BeginConnectSync starts the provider operation with StartSync
        // instead of StartAsync.
        this.Start(new OperationCallback(BeginConnectSync), new ProviderRequest(@as, by));
    }

    /// <summary>
    /// Runs when the started request executes. It prepares a fresh operation first, so
    /// GetOperation() below is never the one from an earlier call.
    /// </summary>
    private void BeginConnect(object @as, RequestBase by, object @do)
    {
        ProviderRequest id = (ProviderRequest) @do;
        PrepareOperation(id.GetCredentials(), id.GetNotifier());
        // Progress is reported back through OnAuthStateChanged, which PrepareOperation has already
        // attached.
        GetOperation().StartAsync(((ControllerBase) this).Cancel().GetHostContext(), id.GetNotifier());
    }

    private void BeginConnectSync(object @as, RequestBase by, object @do)
    {
        ProviderRequest id = (ProviderRequest) @do;
        PrepareOperation(id.GetCredentials(), id.GetNotifier());
        GetOperation().StartSync(((ControllerBase) this).Cancel().GetHostContext(), id.GetNotifier());
    }

    /// <summary>
    /// Replaces any running operation. The handler is detached before Cancel, so states the old
    /// operation reports while cancelling no longer reach OnAuthStateChanged and cannot clear the
    /// new one.
    /// </summary>
    private void PrepareOperation(Credentials @as, IChangeNotifier by)
    {
        if (GetOperation() != null)
        {
            GetOperation().RemoveStateChanged(OnAuthStateChanged);
            GetOperation().Cancel();
            SetOperation(null);
        }
        // Credentials and callback are stored before the new operation is attached, so the first
        // StateChanged it triggers already carries the new callback.
        ConnectedCredentials = @as;
        SetCallback(by);
        // The registry picks the operation that matches these credentials; the handler is attached
        // straight after.
        SetOperation(GetFieldTypeRegistry().GetValue(@as));
        GetOperation().AddStateChanged(OnAuthStateChanged);
    }

    /// <summary>
    /// Raises StateChanged only on a real change. Authenticating twice gives one event for
    /// Connecting, and Authenticated followed by Cancelled gives one event for Finished, because
    /// both map to Finished.
    /// </summary>
    private void SetConnectionState(PaymentError @as)
    {
        if (_connectionState != @as)
        {
            _connectionState = @as;
            // The BindingPair carries this controller, the new state and the current callback.
            this.RaiseArgs(_stateChanged, new BindingPair(this, @as, GetCallback()));
        }
    }

    /// <summary>
    /// Maps the operation's AuthState reports onto the connection state and the controller's
    /// result. Each terminal branch detaches and clears the operation before doing anything else.
    /// </summary>
    private void OnAuthStateChanged(object @as, AuthResultArgs by)
    {
        switch (by.GetState())
        {
            case AuthState.Authenticating:
                SetConnectionState(PaymentError.Connecting);
                return;

            // Only the state moves to Finished. The operation stays attached and keeps reporting
            // until a terminal state arrives.
            case AuthState.Authenticated:
                SetConnectionState(PaymentError.Finished);
                return;

            // Cancelled records SocialProviderConnectCancelled as the result, sets Finished and
            // raises the cancelled notification.
            case AuthState.Cancelled:
                GetOperation().RemoveStateChanged(OnAuthStateChanged);
                SetOperation(null);
                this.SetResult(new ApiError(StringTable2.Get(-582789003), ResultCode.SocialProviderConnectCancelled));
                SetConnectionState(PaymentError.Finished);
                OnCancelled(new ContextArgs<INotifier>(this));
                return;

            // Failed records SocialProviderNotConnected and raises the failure notification. The
            // connection state is not changed in this branch.
            case AuthState.Failed:
                GetOperation().RemoveStateChanged(OnAuthStateChanged);
                SetOperation(null);
                this.SetResult(new ApiError(StringTable2.Get(-582789031), ResultCode.SocialProviderNotConnected));
                OnFailed(new ContextArgs<INotifier>(this));
                return;

            // Success no longer needs the provider operation. What follows depends on whether a
            // token came back.
            case AuthState.Success:
                GetOperation().RemoveStateChanged(OnAuthStateChanged);
                SetOperation(null);
                // With a token, the ReferenceEntry sends the provider, token, secret and verifier
                // along with the session context, and its success raises Loaded through
                // HandleLoaded.
                if (!string.IsNullOrEmpty(by.GetToken()))
                {
                    ReferenceEntry @do = new ReferenceEntry(((ControllerBase) this).Cancel().GetRequestContext(),
                                      ((ControllerBase) this).Cancel().GetClientInfo(),
                                      ((ControllerBase) this).Cancel().GetCurrentUser(), by.GetProvider(), by.GetToken(),
                                      by.GetTokenSecret(), by.GetVerifier(), ((ControllerBase) this).Cancel().GetConnection());
                    @do.AddSucceededHandler(HandleLoaded);
                    CancelOperation(@do);
                    return;
                }
                else
                {
                    // Without a token, the same entry is sent with empty token, secret and
                    // verifier, and its success raises Failed through HandleFailed.
                    ReferenceEntry id = new ReferenceEntry(((ControllerBase) this).Cancel().GetRequestContext(),
                                     ((ControllerBase) this).Cancel().GetClientInfo(),
                                     ((ControllerBase) this).Cancel().GetCurrentUser(), by.GetProvider(), string.Empty, string.Empty,
                                     string.Empty, ((ControllerBase) this).Cancel().GetConnection());
                    id.AddSucceededHandler(HandleFailed);
                    CancelOperation(id);
                    return;
                }

            // Any AuthState not listed here throws, so a new state value fails loudly instead of
            // being ignored.
            default:
                throw new InvalidOperationException(StringTable2.Get(-582789067));

            // Initialized and Started are acknowledged without any state change or event.
            case AuthState.Initialized:
            case AuthState.Started:
                return;
        }
    }

    /// <summary>
    /// The task's state object is the ReferenceEntry itself. Its Items are pushed through Update
    /// before Loaded is raised, so subscribers see data that has already been updated.
    /// </summary>
    private void HandleLoaded(object @as, TaskStatusEventArgs by)
    {
        ReferenceEntry @do = (ReferenceEntry) by.GetState();
        ((ControllerBase) this).Cancel().Update(@do.Items);
        this.Raise(_loaded);
    }

    /// <summary>
    /// Follows the same order as HandleLoaded: Update first, then the Failed event.
    /// </summary>
    private void HandleFailed(object @as, TaskStatusEventArgs by)
    {
        ReferenceEntry @do = (ReferenceEntry) by.GetState();
        ((ControllerBase) this).Cancel().Update(@do.Items);
        this.Raise(_failed);
    }

    private sealed partial class ProviderRequest
    {
        /// <summary>
        /// Pairs the credentials with the notifier so that both travel through Start as a single
        /// state object.
        /// </summary>
        public ProviderRequest(Credentials @as, IChangeNotifier by)
        {
            SetCredentials(@as);
            SetNotifier(by);
        }
    }
}

/// <summary>
///   Posts content to the social provider and manages the user's friends there.
/// </summary>
internal sealed partial class ShareComposer : ScopedItemBase, INotifier, IDisposableState, IConnection
{
    public ShareComposer(WelmeVanPlatform @as) : base(@as)
    {
    }

    /// <summary>
    /// Raised by HandleOpened after a Load or SendPhoto task succeeds.
    /// </summary>
    public event EventHandler<ContextArgs<IConnection>> Opened
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] add
        {
            _opened = (EventHandler<ContextArgs<IConnection>>) Delegate.Combine(_opened, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] remove
        {
            _opened = (EventHandler<ContextArgs<IConnection>>) Delegate.Remove(_opened, value);
        }
    }

    /// <summary>
    /// Raised by HandleClosed after a SendText or Open task succeeds.
    /// </summary>
    public event EventHandler<ContextArgs<IConnection>> Closed
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] add
        {
            _closed = (EventHandler<ContextArgs<IConnection>>) Delegate.Combine(_closed, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] remove
        {
            _closed = (EventHandler<ContextArgs<IConnection>>) Delegate.Remove(_closed, value);
        }
    }

    /// <summary>
    /// Raised by HandleProgressed after a Close task succeeds.
    /// </summary>
    public event EventHandler<ContextArgs<IConnection>> Progressed
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] add
        {
            _progressed = (EventHandler<ContextArgs<IConnection>>) Delegate.Combine(_progressed, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] remove
        {
            _progressed = (EventHandler<ContextArgs<IConnection>>) Delegate.Remove(_progressed, value);
        }
    }

    /// <summary>
    /// Raised by HandleCompleted after any Search task succeeds.
    /// </summary>
    public event EventHandler<ContextArgs<IConnection>> Completed
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] add
        {
            _completed = (EventHandler<ContextArgs<IConnection>>) Delegate.Combine(_completed, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] remove
        {
            _completed = (EventHandler<ContextArgs<IConnection>>) Delegate.Remove(_completed, value);
        }
    }

    /// <summary>
    /// Raised by HandleFailed, which each Post, PostPicture, PostTemplate, PostEmpty and
    /// PostPayload task registers as its success handler.
    /// </summary>
    public event EventHandler<ContextArgs<IConnection>> Failed
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] add
        {
            _failed = (EventHandler<ContextArgs<IConnection>>) Delegate.Combine(_failed, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] remove
        {
            _failed = (EventHandler<ContextArgs<IConnection>>) Delegate.Remove(_failed, value);
        }
    }

    /// <summary>
    ///   Gets the users found by the last request.
    /// </summary>
    public UserModel[] Users
    {
        // Filled by LoadBindings from the base binding list.
        get { return _users; }
        private set { _users = value; }
    }

    /// <summary>
    /// Hands Users to the base class as the items to bind.
    /// </summary>
    protected override NamedObject[] GetBindingItems()
    {
        return Users;
    }

    /// <summary>
    ///   Gets the maximum width of a posted picture.
    /// </summary>
    public int MaxWidth
    {
        // Read from the achievement service on every access. ResizePicture and PostPicture
        // therefore use the limits in force at the time of the call.
        get { return ((ControllerBase) this).Cancel().GetAchievementService().GetMaxImageWidth(); }
    }

    /// <summary>
    ///   Gets the maximum height of a posted picture.
    /// </summary>
    public int MaxHeight
    {
        get { return ((ControllerBase) this).Cancel().GetAchievementService().GetMaxImageHeight(); }
    }

    /// <summary>
    ///   Gets the ids returned by the last request.
    /// </summary>
    public string[] UserIds
    {
        // Cleared at the start of every OnStart and set again only by ResponseReaderBase and
        // CollectionItemTask results.
        get { return _userIds; }
        private set { _userIds = value; }
    }

    protected override void LoadBindings(System.Collections.IList @as)
    {
        Users = ScopedItemBase.ToArrayFromList<UserModel>(@as);
    }

    /// <summary>
    /// Dispatches on the runtime type of the finished request. A ResponseRenderer is tested first,
    /// then ResponseReaderBase, then CollectionItemTask, so an object matching more than one type
    /// takes the first branch.
    /// </summary>
    protected override void OnStart(RequestBase @as, ApiError by)
    {
        base.OnStart(@as, by);
        // Reset first, so a result without ids leaves null rather than ids from an earlier
        // request.
        UserIds = null;
        if (@as != null)
        {
            ResponseRenderer @do = @as as ResponseRenderer;
            ResponseReaderBase id = @as as ResponseReaderBase;
            CollectionItemTask @if = @as as CollectionItemTask;
            if (@do != null)
            {
                // The renderer's Locator is preferred; when it is null the renderer's session
                // fills in as secondary input.
                this.SetSecondaryInput(@do.Locator ?? @do.GetSession());
                this.SetPrimaryInput(@do.Info);
                // The renderer's result is appended to the platform session.
                @do.AppendTo(((ControllerBase) this).Cancel().GetSession());
                return;
            }
            if (id != null)
            {
                this.SetSecondaryInput(id.Location ?? id.GetSession());
                this.SetPrimaryInput(id.Info);
                UserIds = id.Names;
                // The session is updated only when a location exists and is verified. An
                // unverified or missing location leaves the session as it was.
                if (id.Location != null && id.Location.GetIsVerified())
                {
                    ((ControllerBase) this).Cancel().GetSession().Update(id.Items);
                    ((ControllerBase) this).Cancel().GetSession().Update(id.Location);
                    ((ControllerBase) this).Cancel().GetSession().Update(id.Payload);
                }
                return;
            }
            // A CollectionItemTask is read only when its default is not null; otherwise no inputs
            // or ids are set.
            if (@if != null && @if.GetDefault() != null)
            {
                this.SetSecondaryInput(@if.GetDefault());
                this.SetPrimaryInput(@if.GetSource());
                UserIds = @if.GetItems();
            }
        }
    }

    /// <summary>
    ///   Asynchronously loads the friends of the current user.
    /// </summary>
    public void Load()
    {
        // Passing null makes Load fall back to the session's current user.
        Load(null);
    }

    /// <summary>
    ///   Asynchronously posts the specified package.
    /// </summary>
    public void SendPhoto(PackageInfo @as)
    {
        SendPhoto(@as, null);
    }

    /// <summary>
    ///   Asynchronously posts the specified package within the given range.
    /// </summary>
    public void SendPhoto(PackageInfo @as, LongRange by)
    {
        // The package is required. A null range is replaced with LongRange.Empty.
        if (@as == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582807146));
        }
        if (by == null)
        {
            by = LongRange.Empty;
        }
        // The current user and connection come from the platform object returned by Cancel().
        AssignmentTask @do = new AssignmentTask(@as, ((ControllerBase) this).Cancel().GetCurrentUser(), by,
                        ((ControllerBase) this).Cancel().GetConnection());
        @do.AddSucceededHandler(HandleOpened);
        // The success handler is attached before the task is handed to CancelOperation.
        CancelOperation(@do);
    }

    /// <summary>
    ///   Asynchronously posts a message carrying only the specified signature.
    /// </summary>
    public void SendLink(SignatureInfo @as)
    {
        // Message, caption and picture are all null, so Post's guard accepts this call only when
        // the signature is neither null nor SignatureInfo.None.
        Post(null, null, null, @as);
    }

    /// <summary>
    ///   Asynchronously sends the specified text to the found users.
    /// </summary>
    public void SendText(string @as)
    {
        // Both null and "" throw ArgumentNullException.
        if (string.IsNullOrEmpty(@as))
        {
            throw new ArgumentNullException(StringTable2.Get(-582786534));
        }
        // The text goes to the current Users array, which holds whatever the last binding loaded.
        NamedTask by = new NamedTask(((ControllerBase) this).Cancel().GetRequestContext(), ((ControllerBase) this).Cancel().GetCurrentUser(), @as,
                       Users, ((ControllerBase) this).Cancel().GetConnection());
        by.AddSucceededHandler(HandleClosed);
        CancelOperation(by);
    }

    /// <summary>
    ///   Asynchronously loads the friends of the specified user, or of the current user if
    ///   <paramref name="user"/> is <see langword="null"/>.
    /// </summary>
    public void Load(UserModel @as)
    {
        // A null user is replaced with the session's current user before the task is built.
        if (@as == null)
        {
            @as = ((ControllerBase) this).Cancel().GetSession().GetCurrentUser();
        }
        AssignmentTask by = new AssignmentTask(@as, ((ControllerBase) this).Cancel().GetConnection());
        by.AddSucceededHandler(HandleOpened);
        CancelOperation(by);
    }

    private void HandleOpened(object @as, TaskStatusEventArgs by)
    {
        this.Raise(_opened);
    }

    /// <summary>
    ///   Asynchronously adds the specified user.
    /// </summary>
    public void Open(UserModel @as)
    {
        // A user is rejected when it is null, when it is already verified, or when it has no name.
        // Each case throws its own exception.
        if (@as == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582795436));
        }
        if (@as.GetIsVerified())
        {
            throw new ArgumentException(StringTable2.Get(-582789094));
        }
        if (!@as.HasName())
        {
            throw new ArgumentException(StringTable2.Get(-582787073));
        }
        // The false flag marks this CollectionItemTask as an add; Close builds the same task with
        // true.
        CollectionItemTask by = new CollectionItemTask(((ControllerBase) this).Cancel().GetRequestContext(), ((ControllerBase) this).Cancel().GetCurrentUser(), @as,
                       false, Users, ((ControllerBase) this).Cancel().GetConnection());
        by.AddSucceededHandler(HandleClosed);
        CancelOperation(by);
    }

    private void HandleClosed(object @as, TaskStatusEventArgs by)
    {
        this.Raise(_closed);
    }

    /// <summary>
    ///   Asynchronously removes the specified user.
    /// </summary>
    public void Close(UserModel @as)
    {
        // Same checks as Open, but a nameless user gives a different message string.
        if (@as == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582795436));
        }
        if (@as.GetIsVerified())
        {
            throw new ArgumentException(StringTable2.Get(-582789094));
        }
        if (!@as.HasName())
        {
            throw new ArgumentException(StringTable2.Get(-582787162));
        }
        CollectionItemTask by = new CollectionItemTask(((ControllerBase) this).Cancel().GetRequestContext(), ((ControllerBase) this).Cancel().GetSession().GetCurrentUser(), @as,
                       true, Users, ((ControllerBase) this).Cancel().GetConnection());
        by.AddSucceededHandler(HandleProgressed);
        CancelOperation(by);
    }

    private void HandleProgressed(object @as, TaskStatusEventArgs by)
    {
        this.Raise(_progressed);
    }

    /// <summary>
    ///   Asynchronously searches for users linked to the current user's social provider account.
    /// </summary>
    public void Search(DetailLevel @as)
    {
        // The cast picks the UserModel overload, because a bare null would match the string,
        // UserModel and ActivityEntry overloads equally.
        Search((UserModel) null, @as);
    }

    /// <summary>
    ///   Asynchronously searches for users linked to the specified user's social provider account.
    /// </summary>
    public void Search(UserModel @as, DetailLevel by)
    {
        if (@as == null)
        {
            @as = ((ControllerBase) this).Cancel().GetSession().GetCurrentUser();
        }
        // The renderer's result comes back through the first branch of OnStart, which sets the
        // inputs and appends to the session.
        ResponseRenderer @do = new ResponseRenderer(((ControllerBase) this).Cancel().GetRequestContext(), @as, by,
                        ((ControllerBase) this).Cancel().GetConnection());
        @do.AddSucceededHandler(HandleCompleted);
        CancelOperation(@do);
    }

    /// <summary>
    ///   Asynchronously searches for users linked to the social provider account with the specified id.
    /// </summary>
    public void Search(string @as, DetailLevel by)
    {
        // Null or "" throws ArgumentNullException, whitespace such as "  " throws
        // ArgumentOutOfRangeException, and an id whose UserModel has no name also throws
        // ArgumentOutOfRangeException.
        if (string.IsNullOrEmpty(@as))
        {
            throw new ArgumentNullException(StringTable2.Get(-582787196));
        }
        if (string.IsNullOrEmpty(@as.Trim()))
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582787196));
        }
        UserModel @do = new UserModel(@as);
        if (!@do.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582787196));
        }
        Search(@do, by);
    }

    /// <summary>
    ///   Asynchronously searches for users linked to the social provider account of the specified entry.
    /// </summary>
    public void Search(ActivityEntry @as, DetailLevel by)
    {
        // The entry must exist and have a subject. Its Subject is then searched like any other
        // user.
        if (@as == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582784831));
        }
        if (!@as.HasSubject())
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582784831));
        }
        Search(@as.Subject, by);
    }

    private void HandleCompleted(object @as, TaskStatusEventArgs by)
    {
        this.Raise(_completed);
    }

    /// <summary>
    /// Posts a message with a caption.
    /// </summary>
    public void Post(string @as, string by)
    {
        // Passes no picture and SignatureInfo.None, so the guard in Post requires a message or a
        // caption here.
        Post(@as, by, null, SignatureInfo.None);
    }

    private void HandleFailed(object @as, TaskStatusEventArgs by)
    {
        this.Raise(_failed);
    }

    /// <summary>
    /// Posts a message to the social provider for the current user.
    /// 
    /// At least one of the message, the caption, the picture and the signature has to be specified.
    /// </summary>
    public void Post(string @as, string by, string @do, SignatureInfo id)
    {
        // Throws only when message, caption and picture are all null or empty and no signature is
        // given; a signature alone is enough for SendLink.
        if (string.IsNullOrEmpty(@as) && string.IsNullOrEmpty(by) && string.IsNullOrEmpty(@do)
            && (object.Equals(id, null) || object.Equals(id, SignatureInfo.None)))
        {
            throw new ArgumentException(StringTable2.Get(-582787175));
        }
        // The four values reach SignedRequestStep exactly as given; empty strings are not turned
        // into null.
        SignedRequestStep @if = new SignedRequestStep(((ControllerBase) this).Cancel().GetRequestContext(),
                        ((ControllerBase) this).Cancel().GetSession().GetClientInfo(),
                        ((ControllerBase) this).Cancel().GetSession().GetCurrentUser(), @as, by, @do, id,
                        ((ControllerBase) this).Cancel().GetConnection());
        @if.AddSucceededHandler(HandleFailed);
        CancelOperation(@if);
    }

    /// <summary>
    /// Convenience wrapper for Post.
    /// </summary>
    public void Post(string @as, string by, string @do)
    {
        Post(@as, by, @do, SignatureInfo.None);
    }

    /// <summary>
    /// Convenience wrapper for Post with only a picture.
    /// </summary>
    public void PostPictureUrl(string @as)
    {
        // Only the picture is set, so an empty or null argument fails the guard in Post.
        Post(null, null, @as, SignatureInfo.None);
    }

    /// <summary>
    ///   Synchronously resizes a picture to the maximum allowed size.
    /// </summary>
    public UnityEngine.Texture2D ResizePicture(UnityEngine.Texture2D @as)
    {
        // Resizes synchronously against the current MaxWidth and MaxHeight and returns the result
        // without posting it.
        if (@as == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582787219));
        }
        return ImageEncoder.Resize(@as, MaxWidth, MaxHeight);
    }

    /// <summary>
    /// Asynchronously posts a picture to the social provider.
    /// </summary>
    public void PostPicture(UnityEngine.Texture2D @as)
    {
        if (@as == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582787219));
        }
        // Posted with PrivacyLevel.Public. LoadTexture on the next line receives the same size
        // limits that ResizePicture uses.
        TextureEntry by = new TextureEntry(((ControllerBase) this).Cancel().GetRequestContext(),
                      ((ControllerBase) this).Cancel().GetSession().GetClientInfo(),
                      ((ControllerBase) this).Cancel().GetSession().GetCurrentUser(), PrivacyLevel.Public,
                      ((ControllerBase) this).Cancel().GetConnection());
        by.LoadTexture(@as, ImageFormat.Default, MaxWidth, MaxHeight);
        by.AddSucceededHandler(HandleFailed);
        CancelOperation(by);
    }

    /// <summary>
    /// Asynchronously posts a message for the specified provider.
    /// </summary>
    public void PostTemplate(INameProvider @as)
    {
        // The provider must not be null, because its credentials are read when the TextureEntry is
        // built.
        if (@as == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582789023));
        }
        TextureEntry by = new TextureEntry(((ControllerBase) this).Cancel().GetRequestContext(),
                      ((ControllerBase) this).Cancel().GetSession().GetClientInfo(),
                      ((ControllerBase) this).Cancel().GetSession().GetCurrentUser(), @as.GetCredentials(),
                      ((ControllerBase) this).Cancel().GetConnection());
        by.AddSucceededHandler(HandleFailed);
        CancelOperation(by);
    }

    /// <summary>
    /// Asynchronously posts an empty message.
    /// </summary>
    public void PostEmpty()
    {
        // Builds a TextureEntry with no texture and PrivacyLevel.None.
        TextureEntry @as = new TextureEntry(((ControllerBase) this).Cancel().GetRequestContext(),
                       ((ControllerBase) this).Cancel().GetSession().GetClientInfo(),
                       ((ControllerBase) this).Cancel().GetSession().GetCurrentUser(), PrivacyLevel.None,
                       ((ControllerBase) this).Cancel().GetConnection());
        @as.AddSucceededHandler(HandleFailed);
        CancelOperation(@as);
    }

    /// <summary>
    /// Asynchronously posts the payload for the specified user, or the current user.
    /// </summary>
    public void PostPayload(UserModel @as, StructuredData by)
    {
        // A null user becomes the session's current user, and null data becomes a new
        // StructuredData, so both arguments may be omitted.
        if (@as == null)
        {
            @as = ((ControllerBase) this).Cancel().GetSession().GetCurrentUser();
        }
        if (by == null)
        {
            by = new StructuredData();
        }
        // The second constructor argument is passed as null.
        UserSaveOperation @do = new UserSaveOperation(((ControllerBase) this).Cancel().GetRequestContext(), null, @as, by,
                        ((ControllerBase) this).Cancel().GetConnection());
        @do.AddSucceededHandler(HandleFailed);
        CancelOperation(@do);
    }

    /// <summary>
    /// Asynchronously posts the payload for the current user.
    /// </summary>
    public void PostPayload(StructuredData @as)
    {
        PostPayload(null, @as);
    }
}

/// <summary>
///   Looks up users matching social provider contacts, page by page.
/// </summary>
internal sealed partial class InviteSender : ScopedItemBase, INotifier, IDisposableState, IStreamWriter
{
    public InviteSender(WelmeVanPlatform @as) : base(@as)
    {
    }

    /// <summary>
    ///   Occurs when a lookup has completed.
    /// </summary>
    public event EventHandler<ContextArgs<IStreamWriter>> Flushed
    {
        // Raised from OnSucceeded after the base handling, once any request run by this object
        // succeeds.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] add
        {
            _flushed = (EventHandler<ContextArgs<IStreamWriter>>) Delegate.Combine(_flushed, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
            Synchronized)] remove
        {
            _flushed = (EventHandler<ContextArgs<IStreamWriter>>) Delegate.Remove(_flushed, value);
        }
    }

    /// <summary>
    ///   Gets the users found, or <see langword="null"/> if nothing has been fetched yet.
    /// </summary>
    public UserModel[] Users
    {
        // Stays null until a ResponseRenderer result or a binding load sets it.
        get { return _users; }
        private set { _users = value; }
    }

    protected override NamedObject[] GetBindingItems()
    {
        return Users;
    }

    /// <summary>
    ///   Gets the value indicating if there are more contacts present.
    /// </summary>
    public bool HasMoreContacts
    {
        // Comes from the base class's HasMoreItems, which depends on the counts passed to
        // Initialize in OnStart.
        get { return HasMoreItems(); }
    }

    /// <summary>
    ///   Gets the total count of the contacts found.
    /// </summary>
    public uint TotalContactsCount
    {
        // Taken from the base class. After a renderer result it equals Users.Length, which OnStart
        // passes to Initialize.
        get { return ((ScopedItemBase) this).GetTotalCount(); }
    }

    /// <summary>
    /// The continuation string that can be used for querying more content.
    /// </summary>
    public string Continuation
    {
        // The Path of the last ResourceTask result. A renderer result or a null request clears it.
        get { return _continuation; }
        private set { _continuation = value; }
    }

    /// <summary>
    ///   Gets the count reported by the last page request.
    /// </summary>
    public int InviteCount
    {
        // The Count reported by the last ResourceTask result; a null request resets it to 0.
        get { return _inviteCount; }
        private set { _inviteCount = value; }
    }

    protected override void LoadBindings(System.Collections.IList @as)
    {
        this.Users = ScopedItemBase.ToArrayFromList<UserModel>(@as);
    }

    /// <summary>
    /// Flattens a renderer tree into users: the root's Locator first, then the Locator of each Tag
    /// entry that is a ResponseRenderer. The callback runs only for verified locators. A root with
    /// a verified locator and two children, one with a null locator, yields 2 users and at most 2
    /// callbacks.
    /// </summary>
    private static UserModel[] CollectUsers(ResponseRenderer @as, System.Action<ResponseRenderer> by)
    {
        List<UserModel> @do = new List<UserModel>();
        if (@as != null)
        {
            if (@as.Locator != null)
            {
                @do.Add(@as.Locator);
                if (@as.Locator.GetIsVerified() && by != null)
                {
                    by(@as);
                }
            }
            if (@as.Tag != null)
            {
                ResponseRenderer @if;
                foreach (IRecordNode id in @as.Tag)
                {
                    @if = id as ResponseRenderer;
                    if (@if != null && @if.Locator != null)
                    {
                        @do.Add(@if.Locator);
                        if (@if.Locator.GetIsVerified() && by != null)
                        {
                            by(@if);
                        }
                    }
                }
            }
        }
        // Returns an empty array, never null, when the renderer is null or has no locators.
        return @do.ToArray();
    }

    /// <summary>
    /// Passed to CollectUsers as the callback, so only verified results are appended to the
    /// session.
    /// </summary>
    private void AppendToSession(ResponseRenderer @as)
    {
        @as.AppendTo(((ControllerBase) this).Cancel().GetSession());
    }

    /// <summary>
    /// Dispatches on the runtime type of the finished request, as ShareComposer.OnStart does.
    /// </summary>
    protected override void OnStart(RequestBase @as, ApiError by)
    {
        base.OnStart(@as, by);

        if (@as != null)
        {
            ResponseRenderer @do = @as as ResponseRenderer;
            ResourceTask id = @as as ResourceTask;
            if (@do != null)
            {
                // A renderer result replaces the whole user list. Three collected users give
                // Initialize(..., 0, 3), with offset 0 and total 3.
                Continuation = null;
                Users = CollectUsers(@do, AppendToSession);
                this.Initialize(((ControllerBase) this).Cancel().GetRequestContext(),
                        ((ControllerBase) this).Cancel().GetSession().GetCurrentUser(), 0,
                        (uint) Users.Length);
                return;
            }
            if (id != null)
            {
                // A ResourceTask result records the continuation and count but leaves Users
                // untouched.
                Continuation = id.Path;
                InviteCount = id.Count;
                return;
            } 
        }
        else
        {
            // With no request, the continuation and count are reset while Users keeps its last
            // value.
            Continuation = null;
            InviteCount = 0;
        }
    }

    protected override void OnSucceeded(ContextArgs<INotifier> @as)
    {
        // The base runs first, so Flushed handlers see the state it has updated.
        base.OnSucceeded(@as);
        this.Raise(_flushed);
    }

    /// <summary>
    ///   Asynchronously requests a single item for the specified continuation.
    /// </summary>
    public void Write(string @as)
    {
        // Requests a single item: Single mode, SetTimeout(1u) and no credentials.
        QueryBuilder by = new QueryBuilder(QueryKind.Default, QueryMode.Single);
        by.SetTimeout(1u);
        by.SetSkipCredentials(true);
        Write(@as, by);
    }

    /// <summary>
    ///   Asynchronously requests a page of the specified size for the specified continuation.
    /// </summary>
    /// <param name="pageSize">
    ///   The requested page size; zero selects 25, values above 150 are rejected.
    /// </param>
    public void Write(string @as, uint by)
    {
        // The page size is checked before the query is built. For example, 0 becomes 25, 150 is
        // kept and 151 throws.
        if (by > 150u)
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582788669));
        }
        QueryBuilder @do = new QueryBuilder(QueryKind.Default, QueryMode.Paged);
        @do.SetTimeout(by == 0u ? 25u : by);
        @do.SetSkipCredentials(true);
        Write(@as, @do);
    }

    /// <summary>
    ///   Asynchronously requests a page described by the specified query.
    /// </summary>
    public void Write(string @as, QueryBuilder by)
    {
        // The query's GetTimeout value is checked against the same limit of 150, so a custom query
        // cannot get past the check in the uint overload.
        if (by == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582788623));
        }
        if (by.GetTimeout() > 150u)
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582788623));
        }
        // When the query asks to skip credentials, the ResourceTask gets null instead of the
        // request context.
        ResourceTask @do = new ResourceTask(by.SkipCredentials() ? null : ((ControllerBase) this).Cancel().GetRequestContext(),
                        ((ControllerBase) this).Cancel().GetSession().GetCurrentUser(), @as, by,
                        ((ControllerBase) this).Cancel().GetConnection());
        CancelOperation(@do);
    }

    /// <summary>
    ///   Asynchronously searches for users linked to the specified contacts.
    /// </summary>
    /// <param name="contacts">
    ///   Contacts to search for; at least one is required.
    /// </param>
    public void Write(IEnumerable<UserModel> @as, DetailLevel by)
    {
        // Builds one renderer per contact. The first becomes the root and the rest are added to it
        // with AddChild, so a single task carries the whole batch.
        if (@as == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582808501));
        }
        ResponseRenderer @do = null;
        foreach (UserModel id in @as)
        {
            ResponseRenderer @if = new ResponseRenderer(((ControllerBase) this).Cancel().GetRequestContext(), id, by,
                            ((ControllerBase) this).Cancel().GetConnection());
            if (@do == null)
            {
                @do = @if;
            }
            else
            {
                @do.AddChild(@if);
            }
        }
        // An empty sequence leaves no root, so this throws only after the loop has run.
        if (@do == null)
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582808501), StringTable2.Get(-582787264));
        }
        CancelOperation(@do);
    }
}

/// <summary>
///   A base class for social purchase controllers.
/// </summary>
internal abstract class SocialSessionBase : PurchaseControllerBase
{
    protected SocialSessionBase(WelmeVanPlatform @as, EntityCollection by) : base(@as, by)
    {
    }

    /// <summary>
    /// Reads results of payment and renderer requests. Requests that are not payment operations are
    /// walked through their Tag children, and this method is called again on each child with the
    /// same error.
    /// </summary>
    protected override void OnStart(RequestBase @as, ApiError by)
    {
        if (@as != null)
        {
            ResponseRenderer @do = @as as ResponseRenderer;
            PaymentOperationBase id = @as as PaymentOperationBase;
            // The renderer's payload reaches the session only when the renderer's session is
            // verified.
            if (@do != null && @do.GetSession().GetIsVerified())
            {
                ((ControllerBase) this).Cancel().GetSession().Update(@do.Payload);
            }
            if (id == null)
            {
                RequestBase @in;
                foreach (IRecordNode @if in @as.Tag)
                {
                    @in = @if as RequestBase;
                    if (@in != null)
                    {
                        OnStart(@in, by);
                    }
                }
            }
            else
            {
                // Response data is preferred over request data. SetPrice and SetOption both read
                // from the request data, and HandleRequest then receives the record just set.
                SetRecord(id.GetResponseData() ?? id.GetRequestData());
                SetPrice(id.GetRequestData().GetUser());
                SetOption(id.GetRequestData().GetPrice());
                ((ControllerBase) this).Cancel().HandleRequest(GetRecord());
                return;
            }
        }
        else
        {
            // A null request clears the record, price and option together.
            SetRecord(null);
            SetPrice(null);
            SetOption(null);
        }
    }

    protected override void ExecutePurchase(ResourceEntry @as, ConfigValue by, IChangeNotifier @do)
    {
        // The record combines the resource, the value returned by the base Start() and the config
        // value.
        PaymentRecord id = new PaymentRecord(@as, ((PurchaseControllerBase) this).Start(), by);
        // HandlePaymentCheck is passed in as the operation's check callback. The error handler and
        // the success handler are attached before CancelOperation receives the task.
        PaymentRequestOperation @if = new PaymentRequestOperation(((ControllerBase) this).Cancel().GetHostContext(),
                       ((ControllerBase) this).Cancel().GetCurrentUser(), id, HandlePaymentCheck,
                       ((ControllerBase) this).Cancel().GetConnection());
        @if.AddHandler(HandlePaymentError);
        @if.AddSucceededHandler(HandlePaymentDone);
        CancelOperation(@if);
    }

    /// <summary>
    /// Marks the payment as handled according to IsPaymentAllowed.
    /// </summary>
    private void HandlePaymentCheck(object @as, PaymentEventArgs by)
    {
        by.SetHandled(IsPaymentAllowed(by.Payment));
    }

    /// <summary>
    /// The error from the outcome is stored as this controller's result before RaiseFailed, so
    /// failure handlers can read it.
    /// </summary>
    private void HandlePaymentError(object @as, PaymentEventArgs by)
    {
        this.SetResult(by.Outcome.GetError());
        RaiseFailed();
    }

    /// <summary>
    /// The task's state is the payment operation itself, and its response data completes the
    /// purchase.
    /// </summary>
    private void HandlePaymentDone(object @as, TaskStatusEventArgs by)
    {
        PaymentOperationBase @do = (PaymentOperationBase) by.GetState();
        CompletePayment(@do.GetResponseData());
    }
}
