/*
 * Adapts a session-based social backend to Unity's ISocialPlatform, and also serves as a service
 * provider, controller factory and dispatcher for the rest of the library. Every constructor
 * funnels into Init. Init checks the configuration, creates the session, the data services, the
 * connection and a sequential runner, then calls setupActive, which registers the instance as
 * Social.Active. Controllers come from the Get*Service methods or from ResolveService, and each
 * one is announced on controllerEvent. AuthenticateUser places network requests on the runner,
 * first wrapping them in an authentication chain when the session is not yet authenticated. The
 * connection, runner and session-event handlers clear the session and the queue on failure, and
 * Dispose tears all of it down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

using UnityEngine;
using UnityEngine.SocialPlatforms;


/// <summary>
/// A null connectionHandler is the disposed marker, so IsDisposed is also true before Init reaches
/// the runner. Everything outside the constructors assumes Init has completed.
/// </summary>
internal sealed class WelmeVanPlatform : IDisposable, IServiceProvider, IDispatcher, ISocialPlatform, IControllerFactory
{
    //////////////////////////////////////////// construction ////////////////////////////////////////////

    public WelmeVanPlatform(Version gameVersion, String game, String currency, String language, GameObject dispatcher) :
        this(new PackageInfo2((string)null, gameVersion, game, currency, language).SetOption(StringTable2.Get(-582805292), dispatcher))
    {
    }

    /// <summary>
    /// Same as the dispatcher-taking overload but without the extra option. The first PackageInfo2
    /// argument is an explicit null string.
    /// </summary>
    public WelmeVanPlatform(Version gameVersion, String game, String currency, String language) :
        this(new PackageInfo2((string)null, gameVersion, game, currency, language))
    {
    }

    /// <summary>
    /// Builds the config from settings, pages, dispatcher and endpoint values that are already
    /// resolved, instead of from game metadata.
    /// </summary>
    internal WelmeVanPlatform(LocalizedAsset client, PageSet deviceManagement, IDispatcher dispatchAgent, int port, String hostname, bool secure) :
        this(new PackageInfo2(client, deviceManagement, dispatchAgent, port, hostname, secure))
    {
    }

    /// <summary>
    /// Null is rejected here with a message of its own, before Init's own unnamed null check is
    /// reached.
    /// </summary>
    public WelmeVanPlatform(PackageInfo2 config)
    {
        if (config == null)
        {
            throw new ArgumentNullException("config", StringTable2.Get(-582779529));
        }

        Init(config);
    }

    /// <summary>
    /// Both null and empty paths raise ArgumentNullException, so an empty path is reported as a
    /// missing argument.
    /// </summary>
    public WelmeVanPlatform(String gamePropertyFile)
    {
        if (String.IsNullOrEmpty(gamePropertyFile))
        {
            throw new ArgumentNullException("gamePropertyFile", StringTable2.Get(-582779645));
        }
        Init(new PackageInfo2(gamePropertyFile));
    }

    //////////////////////////////////////////// events ////////////////////////////////////////////

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddAuthenticationHandler(EventHandler<ContextArgs<INotifier>> value) { controllerEvent += value; }
    /// <summary>
    /// Each Add/Remove pair is an overload of the same name, chosen by the event-args type of the
    /// handler. MethodImplOptions.Synchronized locks the instance, so concurrent subscribe and
    /// unsubscribe calls on the delegate fields do not interleave.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveAuthenticationHandler(EventHandler<ContextArgs<INotifier>> value) { controllerEvent -= value; }

    /// <summary>
    /// userEvent is raised only from SessionDeviceChanged, when the session's device reaches the
    /// Created state.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddAuthenticationHandler(EventHandler<DeviceEventArgs> value) { userEvent += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveAuthenticationHandler(EventHandler<DeviceEventArgs> value) { userEvent -= value; }

    /// <summary>
    /// errorEvent is raised by ReportControllerFailed whenever posting an event through the
    /// dispatcher throws.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddAuthenticationHandler(EventHandler<FailureEventArgs> value) { errorEvent += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveAuthenticationHandler(EventHandler<FailureEventArgs> value) { errorEvent -= value; }

    /// <summary>
    /// stateEvent is raised by SetLoading, and only when the loading flag actually flips.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddAuthenticationHandler(EventHandler<EventArgs> value) { stateEvent += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveAuthenticationHandler(EventHandler<EventArgs> value) { stateEvent -= value; }

    /// <summary>
    /// authEvent is raised by TermsAccepted. Whether it has any subscribers also decides whether
    /// AuthenticateUser adds a terms-acceptance step to the chain.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddAuthenticationHandler(EventHandler<ContextChangedEventArgs> value) { authEvent += value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveAuthenticationHandler(EventHandler<ContextChangedEventArgs> value) { authEvent -= value; }

    /// <summary>
    /// The order matters. Validation comes first, then the dispatcher and sync manager, then the
    /// session, then the services that read session statistics, then the connection, then the
    /// runner, and setupActive comes last because it reads the session profile handle.
    /// </summary>
    private void Init(PackageInfo2 config)
    {
        if (config == null)
        {
            throw new ArgumentNullException("config");
        }
        // The store is required because it becomes the initial dispatcher further down.
        if (config.GetStore() == null)
        {
            throw new ArgumentNullException("config", StringTable2.Get(-582779694));
        }

        LocalizedAsset settings = config.BuildSettings();
        // A page set from CacheStore.NoConfig() takes precedence, and config.BuildBundle() is only
        // called when that returns null.
        PageSet pages = CacheStore.NoConfig() ?? config.BuildBundle();
        if (settings == null)
        {
            throw new ArgumentNullException("config", StringTable2.Get(-582779726));
        }
        // The name and identifier checks are skipped entirely for raw configurations.
        if (!settings.HasName() && !config.IsRaw())
        {
            throw new ArgumentException(StringTable2.Get(-582779768));
        }
        if (!settings.HasIdentifier() && !config.IsRaw())
        {
            throw new ArgumentException(StringTable2.Get(-582779798));
        }
        if (pages == null)
        {
            throw new ArgumentNullException("config", StringTable2.Get(-582779780));
        }
        if (settings.GetHandle() == null)
        {
            throw new ArgumentNullException("config", StringTable2.Get(-582779812));
        }

        PlatformInfo.ExecuteIfSupported(config, settings);
        // This dispatcher is temporary; setupActive later replaces it with the UnityDispatcher
        // component.
        dispatcher = config.GetStore();
        // The sync manager starts before the session exists and is stopped only in Dispose(true).
        syncManager = new SyncManager(this);
        syncManager.Start();

        // When no pre-handler is configured, a default source is created. Without a label it gets
        // a table-string label and visibility true; with a label it uses config.IsVisible().
        IUserProfile2 source = config.GetPreHandler();
        if (source == null)
        {
            source = ClientDefaults.CreateSource(config.GetLabel() ?? StringTable2.Get(-582801543), config.GetLabel() != null ? config.IsVisible() : true);
        }
        IUserProfile2 handler = config.GetHandler();
        IUserProfile2 midHandler = config.GetMidHandler();
        IUserProfile2 postHandler = config.GetPostHandler();

        // Every service follows the same pattern: try CacheStore first and construct a fresh
        // instance only when that returns null. The session comes first because the score and sync
        // services are built from it.
        SetSession(CacheStore.LoadDocument(this, source, handler, midHandler, postHandler, settings));
        if (GetSession() == null)
        {
            SetSession(new Session(this, source, handler, midHandler, postHandler, settings));
            // The offline flag is applied only to a freshly created session; a session loaded from
            // CacheStore keeps its own state.
            GetSession().SetOffline(config.IsActive());
        }
        GetSession().AddConfigChangedHandler(new EventHandler<SessionDeviceChangedEventArgs>(SessionDeviceChanged));

        SetUserService(CacheStore.GetConfig(pages, settings));
        if (GetUserService() == null)
        {
            SetUserService(new EntryCollection(pages));
        }
        SetFriendService(CacheStore.GetProfile(settings));
        if (GetFriendService() == null)
        {
            SetFriendService(new FriendList(settings));
        }
        // The score service receives the session's statistics, so it must be created after
        // SetSession succeeds.
        SetScoreService(CacheStore.LoadSession(settings, GetSession().GetStatistics()));
        if (GetScoreService() == null)
        {
            SetScoreService(new PaymentRegistry(settings, GetSession().GetStatistics()));
        }
        SetConnectionService(CacheStore.LoadBlob(settings));
        if (GetConnectionService() == null)
        {
            SetConnectionService(new UniqueKeyStore(settings));
        }
        SetSyncService(CacheStore.LoadState(GetSession()));
        if (GetSyncService() == null)
        {
            SetSyncService(new MediaPlaylist(GetSession()));
        }

        // The second connection argument is a table string only for locked configurations, and
        // null otherwise.
        SetConnection(new SecureWebControl(GetSession(), config.IsLocked() ? StringTable2.Get(-582779895) : null));
        // Connection failures and disconnects both reset session expiry and flush the runner
        // queue; see DataFailed and DataTimeout.
        GetConnection().DataFailed += new EventHandler<ConnectionArgs>(DataFailed);
        GetConnection().Disconnected += new EventHandler<ConnectionArgs>(DataTimeout);
        // A priority of zero or less falls back to 30000. For example, priority 0 gives a 30000
        // timeout and priority 5000 gives 5000.
        GetConnection().Timeout = config.GetPriority() <= 0 ? 30000 : config.GetPriority();

        // Assigning the runner is what flips IsDisposed to false. Any controller getter called
        // before this point would throw ObjectDisposedException.
        connectionHandler = new SequentialRunner(StringTable2.Get(-582781963));
        // Three handlers are subscribed through the same method, distinguished by their event-args
        // types. Only the OperationFailure one is unsubscribed in Dispose.
        connectionHandler.SubscribeFailed(new EventHandler<OperationFailure>(RunnerFailed));
        connectionHandler.SubscribeFailed(new EventHandler<RunnerStateEventArgs>(RunnerStopped));
        connectionHandler.SubscribeFailed(new EventHandler<ItemEventArgs>(RunnerStarted));
        connectionHandler.Start();

        // Runs last because it reads GetSession().GetProfile().GetHandle() and registers this
        // instance globally.
        setupActive(config);
    }

    /// <summary>
    /// The loading flag follows the runner: it is set when an item starts and cleared when the
    /// runner stops, and SetLoading raises stateEvent only on change.
    /// </summary>
    private void RunnerStarted(object sender, ItemEventArgs e)
    {
        SetLoading(true);
    }

    private void RunnerStopped(object sender, RunnerStateEventArgs e)
    {
        SetLoading(false);
    }

    /// <summary>
    /// Failures are ignored after disposal or while the runner still reports running. Otherwise a
    /// RequestBase state gets first chance to handle the error. If it leaves the error unhandled,
    /// the runner's whole queue is cleared with an ApiError wrapping it. Failures whose state is
    /// not a RequestBase are left alone.
    /// </summary>
    private void RunnerFailed(object sender, OperationFailure e)
    {
        if (IsDisposed())
        {
            return;
        }
        if (!e.IsRunning())
        {
            RequestBase request = e.GetState() as RequestBase;
            if (request != null)
            {
                request.HandleSessionError(e);
                if (!e.IsHandled())
                {
                    e.Runner().Clear(new ApiError(e.GetError()));
                }
            }
        }
    }

    //////////////////////////////////////////// information ////////////////////////////////////////////

    public Version GetPlatformVersion()
    {
        // The instance accessors delegate to the static versions, so all instances report the same
        // values.
        return GetVersion();
    }

    public String GetPlatformTitle()
    {
        return GetPlatformName();
    }

    public String GetUserAgentString()
    {
        return GetUserAgent();
    }

    /// <summary>
    /// Concatenates three table strings and appends a fourth only when IsStrippedBuild is true. The
    /// third string is the same one GetVersion parses, so the agent string carries the version
    /// text.
    /// </summary>
    public static String GetUserAgent()
    {
        StringBuilder builder = new StringBuilder(StringTable2.Get(-582781989));
        builder.Append(StringTable2.Get(-582808021));
        builder.Append(StringTable2.Get(-582782065));
        if (IsStrippedBuild())
        {
            builder.Append(StringTable2.Get(-582782053));
        }
        return builder.ToString();
    }

    private static bool IsStrippedBuild()
    {
        // Returns true when the runtime name of the Authenticator type does not contain the table
        // string. The answer depends on the type name present in the running assembly.
        return !typeof(Authenticator).Name.Contains(StringTable2.Get(-582782103));
    }

    public static Version GetVersion()
    {
        // System.Version parses the table string, and the constructor throws a FormatException if
        // that text is not a valid version.
        return new Version(StringTable2.Get(-582782065));
    }

    public static String GetPlatformName()
    {
        return StringTable2.Get(-582782085);
    }

    public int GetTimeout()
    {
        return GetConnection().Timeout;
    }

    public void SetTimeout(int value)
    {
        // The connection timeout is written only when the value changes; no range check is done
        // here.
        if (value != GetConnection().Timeout) { GetConnection().Timeout = value; }
    }

    /// <summary>
    /// An opaque per-platform slot that callers may use. This class only stores it and never reads
    /// it.
    /// </summary>
    public object GetSessionState()
    {
        return sessionState;
    }

    public void SetSessionState(object value)
    {
        sessionState = value;
    }

    public Session GetSession()
    {
        return session;
    }

    private void SetSession(Session value)
    {
        session = value;
    }

    /// <summary>
    /// The game's page set comes from the user service, so it changes if that service is replaced.
    /// </summary>
    public PageSet GetGameInfo()
    {
        return GetUserService().Source();
    }

    public EntryCollection GetUserService()
    {
        return userService;
    }

    private void SetUserService(EntryCollection value)
    {
        userService = value;
    }

    public FriendList GetFriendService()
    {
        return friendService;
    }

    private void SetFriendService(FriendList value)
    {
        friendService = value;
    }

    public PaymentRegistry GetScoreService()
    {
        return scoreService;
    }

    private void SetScoreService(PaymentRegistry value)
    {
        scoreService = value;
    }

    /// <summary>
    /// The request context is the session's profile, and ThrowIfDisposed also reads it to build its
    /// message.
    /// </summary>
    public PackageInfo GetRequestContext()
    {
        return GetSession().GetProfile();
    }

    /// <summary>
    /// The sync manager created in Init is returned under this name.
    /// </summary>
    public SyncManager GetAchievementService()
    {
        return syncManager;
    }

    internal UniqueKeyStore GetConnectionService()
    {
        return connectionService;
    }

    private void SetConnectionService(UniqueKeyStore value)
    {
        connectionService = value;
    }

    internal MediaPlaylist GetSyncService()
    {
        return syncService;
    }

    private void SetSyncService(MediaPlaylist value)
    {
        syncService = value;
    }

    public MediaSegment[] GetAllWebServices()
    {
        return GetSyncService().GetSegments();
    }

    private IDispatcher GetDispatcher()
    {
        return dispatcher;
    }

    /// <summary>
    /// Returns null after Dispose(true), which AuthenticateUser checks for explicitly.
    /// </summary>
    internal IConnectionChannel GetConnection()
    {
        return connection;
    }

    private void SetConnection(IConnectionChannel value)
    {
        connection = value;
    }

    //////////////////////////////////////////// controllers ////////////////////////////////////////////

    public IRealtimeNotifier GetSessionService()
    {
        // Every controller getter follows one pattern: throw once disposed, create a new
        // controller bound to this platform on every call (nothing is cached), and post it on
        // controllerEvent before returning it.
        ThrowIfDisposed();
        return FireControllerSucceeded(new Authenticator(this));
    }

    public IFlagNotifier GetGameService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new NavigationController(this));
    }

    public IRequestNotifier GetChallengeService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new InventoryRequest(this));
    }

    public IItemNotifier GetBalanceService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new ContentCatalog(this));
    }

    public IMessageNotifier GetAccountService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new PurchaseManager(this));
    }

    public IEntityStore GetProfileService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new ScoreLoader(this));
    }

    public IQueryBuilder GetSessionStore()
    {
        ThrowIfDisposed();
        // The session-backed getters return the session itself and do not raise controllerEvent,
        // unlike the controller getters.
        return GetSession();
    }

    public IEntityNotifier GetMediaService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new ActivityRequester(this));
    }

    public IDataLoader GetTermsService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new ScoreRequest(this));
    }

    public IJobRunner GetPhotoService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new ScoreReporter(this));
    }

    public IStreamWriter GetAchievementsService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new InviteSender(this));
    }

    public IConnection GetLeaderboardService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new ShareComposer(this));
    }

    internal IObservableRequest GetRestService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new UserSessionController(this));
    }

    public INumericNotifier GetSocialService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new RecordOperations(this));
    }

    public IFileNotifier GetTagService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new FileAccessRequest(this));
    }

    public IRecordStore GetMessageService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new TextCursor(this));
    }

    public ISessionNotifier GetAchievementProgressService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new ItemCollection(this));
    }

    public IQueryNotifier GetOfferService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new StoreQueryFactory(this));
    }

    public IProfileController GetScoreRankingService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new SocialLoginController(this));
    }

    public IResolverRegistry GetPlatformSession()
    {
        ThrowIfDisposed();
        return GetSession();
    }

    public IFilterNotifier GetRewardService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new ItemList(this));
    }

    public IStreamNotifier GetWalletService()
    {
        ThrowIfDisposed();
        return FireControllerSucceeded(new PaymentListController(this));
    }

    /// <summary>
    /// Three checks, all reported under the same table-string parameter name: a null entity, an
    /// entity whose Entity() is null, and an entity whose CreateResult returns null. Only a
    /// non-null result is announced and returned.
    /// </summary>
    public IPlayerNotifier GetService2(EntityCollection entity)
    {
        ThrowIfDisposed();
        if (entity == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582811326));
        }
        if (entity.Entity() == null)
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582811326), StringTable2.Get(-582782124));
        }
        IPlayerNotifier result = entity.CreateResult(this);
        if (result == null)
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582811326), StringTable2.Get(-582782148));
        }
        return FireControllerSucceeded<IPlayerNotifier>(result);
    }

    public IResourceLocator GetDeviceSession()
    {
        ThrowIfDisposed();
        return GetSession();
    }

    //////////////////////////////////////////// dispatching ////////////////////////////////////////////

    public void SetDispatcher(IDispatcher dispatchAgent)
    {
        // A WelmeVanPlatform is rejected because this class's IDispatcher methods forward to the
        // dispatcher field, so handing it a platform would route posts back into a platform.
        if (dispatchAgent == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582804674));
        }
        if (dispatchAgent is WelmeVanPlatform)
        {
            throw new ArgumentException(StringTable2.Get(-582804721), StringTable2.Get(-582804674));
        }
        dispatcher = dispatchAgent;
    }

    /// <summary>
    /// Any exception thrown while posting, including a null dispatcher, is caught and discarded, so
    /// the caller never learns that the callback was dropped.
    /// </summary>
    void IDispatcher.Post(Callback queueable)
    {
        try
        {
            dispatcher.Post(queueable);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The generic overload discards exceptions in the same way as the non-generic Post.
    /// </summary>
    void IDispatcher.Post<T>(T queueable, Action<T> proceed)
    {
        try
        {
            dispatcher.Post<T>(queueable, proceed);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Unlike Post, event posting goes through Invoke, so failures reach errorEvent instead of
    /// being discarded.
    /// </summary>
    void IDispatcher.PostEvent<T>(EventHandler<T> handler, object sender, T e)
    {
        Invoke<T>(handler, sender, e);
    }

    /// <summary>
    /// When the dispatcher throws, the exception is reported on errorEvent. The sender is cast to
    /// INotifier, so most calls here, which pass the platform itself, report a null controller.
    /// </summary>
    internal void Invoke<T>(EventHandler<T> handler, object sender, T e)
        where T : EventArgs
    {
        try
        {
            dispatcher.PostEvent<T>(handler, sender, e);
        }
        catch (Exception _exception)
        {
            ReportControllerFailed(sender as INotifier, _exception);
        }
    }

    //////////////////////////////////////////// authentication ////////////////////////////////////////////

    internal void ClearSession()
    {
        // Does nothing after disposal. It drops any connection delegate and clears the credentials
        // and device on the connection's config, leaving the session's own credentials and status
        // untouched.
        if (IsDisposed())
        {
            return;
        }

        if (GetConnection().HasConnectionDelegate())
        {
            GetConnection().AbandonConnection();
        }

        GetConnection().Config().SetCredentials(null, null);
        GetConnection().Config().SetDevice(null);
    }

    /// <summary>
    /// Queues a request on the sequential runner, adding an authentication chain first when the
    /// session is neither authenticating nor authenticated. The chain nests as download, then
    /// fallback, then authentication, then connect, then an optional terms step.
    /// AuthenticationFinished is attached at every level so that a failure anywhere resets the
    /// session. In every path the request itself is added to the runner at the end.
    /// </summary>
    internal void AuthenticateUser(RequestBase queueable)
    {
        if (queueable == null)
        {
            throw new ArgumentNullException("queueable");
        }

        // Dispose(true) nulls the connection, so this gives a specific disposed message before
        // ThrowIfDisposed, which reads the session profile.
        if (GetConnection() == null)
        {
            throw new ObjectDisposedException("Session", "Session object has been disposed");
        }

        ThrowIfDisposed();

        if (GetSession().CurrentStatus() != Pridavex.CoreSocial.API.Model.SessionStatus.Authenticating
            && GetSession().CurrentStatus() != Pridavex.CoreSocial.API.Model.SessionStatus.Authenticated)
        {
            // A ConnectOperation is queued as-is even when unauthenticated, so it never gets
            // wrapped in another chain.
            if (!(queueable is ConnectOperation))
            {
                TermsAcceptanceOperation terms = null;
                // The terms step is added only when the session is not already notifying and
                // authEvent has at least one subscriber.
                if (!GetSession().IsNotifying() && authEvent != null)
                {
                    terms = new TermsAcceptanceOperation(GetConnection());
                    terms.AddAcceptedHandler(new EventHandler<EventArgs>(TermsAccepted));
                    terms.AddSucceededHandler(new EventHandler<SessionWrapper>(AuthenticationFinished));
                }

                ConnectOperation connect = new ConnectOperation(GetRequestContext(), GetConnection());
                connect.AddSucceededHandler(new EventHandler<SessionWrapper>(AuthenticationFinished));
                if (terms != null)
                {
                    connect.AddChild(terms);
                }

                AuthenticationTask authentication = new AuthenticationTask(GetRequestContext(), GetSession().GetDevice(), GetConnection());
                authentication.AddChild(connect);
                authentication.AddSucceededHandler(new EventHandler<SessionWrapper>(AuthenticationFinished));
                authentication.AddSucceededHandler(new EventHandler<SessionWrapper>(DeviceAuthenticated));

                // The fallback task receives the session's current device in both device
                // arguments.
                FallbackTask fallback = new FallbackTask(GetRequestContext(), GetSession().GetDevice(), GetSession().GetDevice(), GetConnection());
                fallback.AddChild(authentication);
                fallback.AddSucceededHandler(new EventHandler<SessionWrapper>(AuthenticationFinished));
                fallback.AddSucceededHandler(new EventHandler<SessionWrapper>(FallbackDeviceAuthenticated));

                DownloadTask download = queueable as DownloadTask;
                if (download != null)
                {
                    // When the request is itself a DownloadTask, the fallback is inserted at index
                    // 0 so it comes before the download's existing children, and no separate
                    // download is queued.
                    download.InsertChild(0, fallback);
                    download.add_StateChanged(new EventHandler<TaskStatusEventArgs>(DownloadStateChanged));
                    download.AddSucceededHandler(new EventHandler<SessionWrapper>(AuthenticationFinished));
                }
                else
                {
                    // Otherwise a new DownloadTask carries the chain. It is queued here, before
                    // the request is queued at the end, so the chain sits ahead of the request in
                    // the runner.
                    download = new DownloadTask(GetRequestContext(), GetSession(), GetConnection());
                    download.AddChild(fallback);
                    download.add_StateChanged(new EventHandler<TaskStatusEventArgs>(DownloadStateChanged));
                    download.AddSucceededHandler(new EventHandler<SessionWrapper>(AuthenticationFinished));
                    connectionHandler.AddItem(download);
                }

                // Marking the session Authenticating makes later calls take the other branch, so
                // only one chain is built until the status changes again.
                GetSession().SetStatus(Pridavex.CoreSocial.API.Model.SessionStatus.Authenticating);
            }
        }
        else
        {
            // When already authenticating or authenticated, a download only gets the handler that
            // loads its result into the session, and every request refreshes session expiry on
            // success.
            DownloadTask download = queueable as DownloadTask;
            if (download != null)
            {
                download.add_StateChanged(new EventHandler<TaskStatusEventArgs>(DownloadStateChanged));
            }
            queueable.AddSucceededHandler(new EventHandler<SessionWrapper>(SessionRefreshed));
        }

        connectionHandler.AddItem(queueable);
    }

    /// <summary>
    /// Removes itself once the job finishes. Delegate equality compares target and method, so a new
    /// delegate detaches the original. Expiry is refreshed only on FinishedWithSuccess.
    /// </summary>
    private void SessionRefreshed(object sender, SessionWrapper e)
    {
        if (IsDisposed())
        {
            return;
        }
        if (e.IsFinished())
        {
            e.GetSource().RemoveSucceededHandler(new EventHandler<SessionWrapper>(SessionRefreshed));
            if (e.GetStatus() == JobState.FinishedWithSuccess)
            {
                GetSession().RefreshExpiry();
            }
        }
    }

    /// <summary>
    /// A one-shot handler: on finish it detaches, and only a successful download is loaded into the
    /// session.
    /// </summary>
    private void DownloadStateChanged(object sender, TaskStatusEventArgs e)
    {
        if (IsDisposed())
        {
            return;
        }
        if (e.IsFinished())
        {
            DownloadTask download = (DownloadTask)e.GetState();
            download.remove_StateChanged(new EventHandler<TaskStatusEventArgs>(DownloadStateChanged));
            if (e.GetStatus() == JobState.FinishedWithSuccess)
            {
                GetSession().Load(download);
            }
        }
    }

    /// <summary>
    /// Detaches itself so authEvent fires once per terms operation, carrying the session and a new
    /// StatusItem.
    /// </summary>
    private void TermsAccepted(object sender, EventArgs e)
    {
        TermsAcceptanceOperation terms = (TermsAcceptanceOperation)sender;
        terms.RemoveAcceptedHandler(new EventHandler<EventArgs>(TermsAccepted));
        Invoke<ContextChangedEventArgs>(authEvent, this, new ContextChangedEventArgs(GetSession(), new StatusItem(this)));
    }

    /// <summary>
    /// Detaches itself when the job finishes, but the failure handling below is keyed only on
    /// status. On failure or cancel it drops the connection delegate, clears the session
    /// credentials, marks the session Expired and flushes the runner. A RequestCancelled error is
    /// passed through unchanged; any other error is wrapped as
    /// AuthenticationError/RegistrationFailed with the original error as its inner error.
    /// </summary>
    private void AuthenticationFinished(object sender, SessionWrapper e)
    {
        if (IsDisposed())
        {
            return;
        }
        if (e.IsFinished())
        {
            e.GetSource().RemoveSucceededHandler(new EventHandler<SessionWrapper>(AuthenticationFinished));
        }
        if (e.GetStatus() == JobState.FinishedWithFailure || e.GetStatus() == JobState.FinishedWithCancel)
        {
            if (GetConnection().HasConnectionDelegate())
            {
                GetConnection().AbandonConnection();
            }
            GetSession().SetCredentials(null, null);
            GetSession().SetStatus(Pridavex.CoreSocial.API.Model.SessionStatus.Expired);
            if (connectionHandler != null)
            {
                if (e.GetSource().GetError().GetCategory() == ResultCode.RequestCancelled)
                {
                    connectionHandler.Clear(e.GetSource().GetError());
                    return;
                }
                connectionHandler.Clear(new ApiError(StringTable2.Get(-582782247), ResultCode.AuthenticationError, ErrorCode.RegistrationFailed, e.GetSource().GetError()));
            }
        }
    }

    /// <summary>
    /// On finish the session device is taken from the task's credentials, or from its endpoint when
    /// the credentials are null.
    /// </summary>
    private void DeviceAuthenticated(object sender, TaskStatusEventArgs e)
    {
        if (IsDisposed())
        {
            return;
        }
        if (e.IsFinished())
        {
            AuthenticationTask authentication = (AuthenticationTask)e.GetState();
            authentication.RemoveSucceededHandler(new EventHandler<SessionWrapper>(AuthenticationFinished));
            Session current = GetSession();
            DeviceInfo device = authentication.GetCredentials();
            if (device == null)
            {
                device = authentication.GetEndpoint();
            }
            current.SetDevice(device);
        }
    }

    /// <summary>
    /// Unlike DeviceAuthenticated, this acts only on FinishedWithSuccess; any other outcome leaves
    /// the handler attached and the device unchanged.
    /// </summary>
    private void FallbackDeviceAuthenticated(object sender, TaskStatusEventArgs e)
    {
        if (IsDisposed())
        {
            return;
        }
        if (e.GetStatus() == JobState.FinishedWithSuccess)
        {
            FallbackTask fallback = (FallbackTask)e.GetState();
            fallback.RemoveSucceededHandler(new EventHandler<SessionWrapper>(FallbackDeviceAuthenticated));
            GetSession().SetDevice(fallback.GetCredentials());
        }
    }

    /// <summary>
    /// userEvent fires only on a transition into Created from some other state. A null old or new
    /// device never fires it, and neither does a device that was already Created.
    /// </summary>
    private void SessionDeviceChanged(object sender, SessionDeviceChangedEventArgs e)
    {
        if (e.GetOldDevice() != null && e.GetNewDevice() != null
            && e.GetOldDevice().GetState() != Pridavex.CoreSocial.API.Model.DeviceState.Created
            && e.GetNewDevice().GetState() == Pridavex.CoreSocial.API.Model.DeviceState.Created)
        {
            Invoke<DeviceEventArgs>(userEvent, this, new DeviceEventArgs(this, GetSession().GetDevice()));
        }
    }

    /// <summary>
    /// A null payment throws; otherwise the payment is added to the score service.
    /// </summary>
    internal void HandleRequest(PaymentRecord payment)
    {
        if (payment == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582811597));
        }
        GetScoreService().AddPayment(payment);
    }

    /// <summary>
    /// Resets much like an authentication failure, but it resets expiry instead of marking the
    /// session Expired. The error posted to the runner queue carries the connection's exception.
    /// </summary>
    void DataFailed(object sender, ConnectionArgs e)
    {
        if (IsDisposed())
        {
            return;
        }

        if (GetConnection().HasConnectionDelegate())
        {
            GetConnection().AbandonConnection();
        }

        GetSession().SetCredentials(null, null);
        GetSession().ResetExpiry();

        if (connectionHandler != null)
        {
            connectionHandler.Clear(new ApiError(StringTable2.Get(-582782319), e.GetException()));
        }
    }

    /// <summary>
    /// A disconnect keeps the session credentials. It only resets expiry and flushes the queue with
    /// an AuthenticationError.
    /// </summary>
    void DataTimeout(object sender, ConnectionArgs e)
    {
        if (IsDisposed())
        {
            return;
        }
        GetSession().ResetExpiry();

        if (connectionHandler != null)
        {
            connectionHandler.Clear(new ApiError(StringTable2.Get(-582782340), ResultCode.AuthenticationError));
        }
    }

    //////////////////////////////////////////// disposal ////////////////////////////////////////////

    ~WelmeVanPlatform()
    {
        // Dispose(false) reaches only TearDownActive(false), which does nothing, so the finalizer
        // touches no managed objects.
        Dispose(false);
    }

    /// <summary>
    /// Suppresses finalization because all teardown has already run.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Same teardown as Dispose, but finalization is not suppressed; the later finalizer call then
    /// does nothing.
    /// </summary>
    public void Shutdown()
    {
        Dispose(true);
    }

    /// <summary>
    /// True both before Init creates the runner and after Dispose(true) nulls it.
    /// </summary>
    public bool IsDisposed()
    {
        return connectionHandler == null;
    }

    public bool IsLoading()
    {
        return loading;
    }

    /// <summary>
    /// Repeated calls with the same value do not raise stateEvent.
    /// </summary>
    public void SetLoading(bool isLoading)
    {
        if (loading != isLoading)
        {
            loading = isLoading;
            Invoke<EventArgs>(stateEvent, this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The exception message is the request context's ToString, so this relies on the session still
    /// existing.
    /// </summary>
    private void ThrowIfDisposed()
    {
        if (IsDisposed())
        {
            throw new ObjectDisposedException(GetRequestContext().ToString());
        }
    }

    /// <summary>
    /// TearDownActive runs first to unregister from Social.Active. RunnerFailed is unsubscribed
    /// before the queue is flushed with RequestCancelled, so that flush does not go back through
    /// RunnerFailed. Nulling the runner is what marks the instance disposed. The runner and
    /// connection blocks are null-guarded, while syncManager.Stop and ReleaseHandle run on every
    /// Dispose(true) call.
    /// </summary>
    void Dispose(bool disposing)
    {
        TearDownActive(disposing);

        if (disposing)
        {
            syncManager.Stop();
            if (connectionHandler != null)
            {
                connectionHandler.UnsubscribeFailed(new EventHandler<OperationFailure>(RunnerFailed));
                connectionHandler.Clear(new ApiError(StringTable2.Get(-582782419), ResultCode.RequestCancelled));
                connectionHandler.Stop(false);
                connectionHandler = null;
            }
            if (GetConnection() != null)
            {
                GetConnection().DataFailed -= new EventHandler<ConnectionArgs>(DataFailed);
                GetConnection().Disconnected -= new EventHandler<ConnectionArgs>(DataTimeout);
                GetConnection().Dispose();
                SetConnection(null);
            }
            GetSession().GetProfile().ReleaseHandle();
        }
    }

    /// <summary>
    /// Only the sync service is cleared; session credentials and status are left as they are.
    /// </summary>
    public void Logout()
    {
        GetSyncService().Clear();
    }

    /// <summary>
    /// Every instance prints as the static user-agent string.
    /// </summary>
    public override String ToString()
    {
        return GetUserAgentString();
    }

    //////////////////////////////////////////// services ////////////////////////////////////////////

    public object GetService(Type clazz)
    {
        return ResolveService(clazz, null);
    }

    /// <summary>
    /// Matches by exact type equality, not assignability, so a derived or unlisted interface
    /// returns null. Several types share a getter. The tag is read only for IPlayerNotifier and
    /// IErrorSink. Controller types go through getters that throw once disposed, while the types
    /// that return this or the session do not check disposal.
    /// </summary>
    public object ResolveService(Type clazz, object tag)
    {
        if (clazz == null)
        {
            throw new ArgumentNullException("clazz");
        }

        if (clazz == typeof(IRequestNotifier)) {
            return GetChallengeService();
        }
        if (clazz == typeof(IFlagNotifier)) {
            return GetGameService();
        }
        if (clazz == typeof(IItemNotifier)) {
            return GetBalanceService();
        }
        if (clazz == typeof(IMessageNotifier)) {
            return GetAccountService();
        }
        if (clazz == typeof(IRealtimeNotifier)) {
            return GetSessionService();
        }
        if (clazz == typeof(IEntityStore)) {
            return GetProfileService();
        }
        if (clazz == typeof(IJobRunner) || clazz == typeof(IScheduler)) {
            return GetPhotoService();
        }
        if (clazz == typeof(IEntityNotifier)) {
            return GetMediaService();
        }
        if (clazz == typeof(IDataLoader)) {
            return GetTermsService();
        }
        if (clazz == typeof(IStreamWriter)) {
            return GetAchievementsService();
        }
        if (clazz == typeof(IConnection)) {
            return GetLeaderboardService();
        }
        if (clazz == typeof(IObservableRequest)) {
            return GetRestService();
        }
        if (clazz == typeof(INumericNotifier) || clazz == typeof(IValueConverter)) {
            return GetSocialService();
        }
        if (clazz == typeof(IFileNotifier)) {
            return GetTagService();
        }
        if (clazz == typeof(IProfileController)) {
            return GetScoreRankingService();
        }
        if (clazz == typeof(IRecordStore)) {
            return GetMessageService();
        }
        if (clazz == typeof(ISessionNotifier)) {
            return GetAchievementProgressService();
        }
        if (clazz == typeof(IQueryNotifier)) {
            return GetOfferService();
        }
        if (clazz == typeof(IFilterNotifier)) {
            return GetRewardService();
        }
        if (clazz == typeof(IStreamNotifier)) {
            return GetWalletService();
        }
        if (clazz == typeof(IPlayerNotifier)) {
            // A tag that is not an EntityCollection becomes null, which makes GetService2 throw
            // ArgumentNullException.
            return GetService2(tag as EntityCollection);
        }
        if (clazz == typeof(IQueryBuilder) || clazz == typeof(IResolverRegistry) || clazz == typeof(IResourceLocator)) {
            return GetSession();
        }
        if (clazz == typeof(IDispatcher)) {
            return this;
        }
        if (clazz == typeof(IServiceProvider) || clazz == typeof(IControllerFactory)) {
            return this;
        }
        if (clazz == typeof(WelmeVanPlatform)) {
            return this;
        }
        if (clazz == typeof(ISocialPlatform)) {
            return this;
        }
        if (clazz == typeof(IRefreshable)) {
            // A new StatusItem is created on every request, not cached.
            return new StatusItem(this);
        }
        if (clazz == typeof(IErrorSink)) {
            // The tag's ToString, or null when there is no tag, becomes the sink's name.
            return new NullLogSink((tag != null) ? tag.ToString() : null);
        }

        return null;
    }

    /// <summary>
    /// The as-cast returns null when the type is unmapped. For example,
    /// GetController&lt;IRequestNotifier&gt;() resolves through GetChallengeService.
    /// </summary>
    public TController GetController<TController>()
        where TController : class, INotifier
    {
        return ResolveService(typeof(TController), null) as TController;
    }

    public TController GetController<TController>(object tag)
        where TController : class, INotifier
    {
        return ResolveService(typeof(TController), tag) as TController;
    }

    //////////////////////////////////////////// internal ////////////////////////////////////////////

    TController FireControllerSucceeded<TController>(TController controller)
        where TController : class, INotifier
    {
        // The announcement is posted through the dispatcher via Invoke; a failure there is
        // reported on errorEvent and the controller is still returned.
        Invoke<ContextArgs<INotifier>>(controllerEvent, this, new ContextArgs<INotifier>(controller));

        return controller;
    }

    /// <summary>
    /// Passes the platform as sender alongside the failing controller, which may be null.
    /// </summary>
    void ReportControllerFailed(INotifier controller, Exception exception)
    {
        Invoke<FailureEventArgs>(errorEvent, this, new FailureEventArgs(this, controller, exception));
    }

    /// <summary>
    /// Setting notifying also stops AuthenticateUser from adding new terms steps. A terms operation
    /// currently at the head of the runner is accepted straight away.
    /// </summary>
    internal void OnAuthenticationStarted()
    {
        GetSession().SetNotifying(true);
        TermsAcceptanceOperation terms = connectionHandler.GetCurrent() as TermsAcceptanceOperation;
        if (terms != null)
        {
            terms.Accept();
        }
    }

    /// <summary>
    /// Clears notifying and cancels a terms operation that is currently running.
    /// </summary>
    internal void OnAuthenticationEnded()
    {
        GetSession().SetNotifying(false);
        TermsAcceptanceOperation terms = connectionHandler.GetCurrent() as TermsAcceptanceOperation;
        if (terms != null)
        {
            terms.Cancel3();
        }
    }

    internal Texture2D GetDefaultAvatar()
    {
        return defaultAvatar;
    }

    private void SetDefaultAvatar(Texture2D value)
    {
        defaultAvatar = value;
    }

    internal Texture2D GetLeaderboardIcon()
    {
        return leaderboardIcon;
    }

    private void SetLeaderboardIcon(Texture2D value)
    {
        leaderboardIcon = value;
    }

    internal Texture2D GetAchievementIcon()
    {
        return achievementIcon;
    }

    private void SetAchievementIcon(Texture2D value)
    {
        achievementIcon = value;
    }

    /// <summary>
    /// Registers this instance as Unity's Social.Active. Icons come from config textures when
    /// present, otherwise from embedded resources, and LoadIcon throws when a resource is missing.
    /// </summary>
    private void setupActive(PackageInfo2 config)
    {
        Social.Active = this;

        SetDefaultAvatar(config.GetIconTexture() ?? LoadIcon(StringTable2.Get(-582782477)));
        SetLeaderboardIcon(config.GetHoverTexture() ?? LoadIcon(StringTable2.Get(-582782555)));
        SetAchievementIcon(config.GetPressedTexture() ?? LoadIcon(StringTable2.Get(-582782621)));

        localUser = new LocalUser(this);
        userCache = new Dictionary<String, UserModel>();

        leaderboards = new Dictionary<String, LeaderboardQuery>();
        // The default board from Parse("", null) is stored first. FindLeaderboard reads it under
        // the "" key, so the code assumes its key is the empty string.
        LeaderboardQuery leaderboard = LeaderboardQuery.Parse("", null);
        leaderboards.Add(leaderboard.GetBoardKey(), leaderboard);
        if (config.GetEntries() != null)
        {
            // Config entries overwrite by key, so an entry whose key matches the default's key
            // replaces the default.
            foreach (LeaderboardQuery entry in config.GetEntries())
            {
                leaderboards[entry.GetBoardKey()] = entry;
            }
        }

        // Replaces the store dispatcher from Init with the UnityDispatcher component on the
        // session profile's game object.
        dispatcher = GetSession().GetProfile().GetHandle().GetGameObject().GetComponent<Pridavex.CoreSocial.API.UnityDispatcher>();

        // platformUi exists only on the web platform; both Show*UI methods throw
        // NotSupportedException when it is null.
        if (PlatformInfo.IsWebPlatform())
        {
            platformUi = new SessionReporter(config, this);
        }
    }

    /// <summary>
    /// Acts only when disposing. Social.Active is set to null without checking whether it still
    /// refers to this instance.
    /// </summary>
    private void TearDownActive(bool disposing)
    {
        if (disposing)
        {
            if (platformUi != null)
            {
                platformUi.Dispose();
                platformUi = null;
            }
            Social.Active = null;
        }
    }

    /// <summary>
    /// Reads an embedded resource from this assembly into a texture. A missing or zero-length
    /// stream throws ArgumentNullException.
    /// </summary>
    static Texture2D LoadIcon(String resourceName)
    {
        Assembly assembly = Assembly.GetExecutingAssembly();

        using (Stream stream = assembly.GetManifestResourceStream(resourceName))
        {
            if ((stream == null) || (stream.Length == 0L))
            {
                throw new ArgumentNullException("resourceName", "to image resource is unavailable");
            }

            // Load raw data:
            BinaryReader reader = new BinaryReader(stream);
            try
            {
                // The 4x4 size is only a placeholder; Texture2D.LoadImage resizes the texture to
                // the decoded image.
                Texture2D texture = new Texture2D(4, 4);
                // Reads the whole stream in one call, with the length cast to int.
                texture.LoadImage(reader.ReadBytes((int)stream.Length));
                return texture;
            }
            finally
            {
                reader.Close();
            }
        }
    }

    /// <summary>
    /// Null or empty identifiers pass because they mean the default board. Others pass only when a
    /// stored key equals the lowercased identifier; for example, "Weekly" is looked up as "weekly".
    /// Anything else throws.
    /// </summary>
    internal void VerifyLeaderboardId(String identifier)
    {
        if (String.IsNullOrEmpty(identifier))
        {
            return;
        }

        if (leaderboards.ContainsKey(identifier.ToLowerInvariant()))
        {
            return;
        }

        throw new InvalidOperationException("Globally defined leaderboards cannot be dynamically added (e.g. \"" + identifier + "\")");
    }

    /// <summary>
    /// Empty input returns the default board; an unknown identifier returns null rather than
    /// throwing.
    /// </summary>
    internal LeaderboardQuery FindLeaderboard(String identifier)
    {
        if (String.IsNullOrEmpty(identifier))
        {
            return leaderboards[""];
        }

        LeaderboardQuery result;
        if (leaderboards.TryGetValue(identifier.ToLowerInvariant(), out result))
        {
            return result;
        }
        return null; // caller is responsible for throwing an exception
    }

    //////////////////////////////////////////// ISocialPlatform ////////////////////////////////////////////

    void ISocialPlatform.LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
    {
        // An empty or null id list is answered synchronously with an empty array.
        if ((userIDs == null) || (userIDs.Length == 0))
        {
            if (callback != null)
            {
                callback(new IUserProfile[0]);
            }
            return;
        }

        // Sorts each id into one of four cases. An empty id queues the session user for lookup. A
        // cached id resolves from userCache. The authenticated session user resolves directly. Any
        // other id queues a new UserModel for lookup. Both lists keep the order of userIDs.
        List<UserModel> lookups = new List<UserModel>();
        List<UserModel> results = new List<UserModel>();
        UserModel user;
        foreach (String userId in userIDs)
        {
            if (String.IsNullOrEmpty(userId))
            {
                lookups.Add(GetSession().GetUser());
            }
            else if (userCache.TryGetValue(userId, out user))
            {
                results.Add(user);
            }
            else if (GetSession().IsAuthenticated() && GetSession().GetUser().NameEquals(userId))
            {
                results.Add(GetSession().GetUser());
            }
            else
            {
                lookups.Add(new UserModel(userId));
            }
        }

        // When nothing needs fetching, every resolved user is reported as Offline. An empty id
        // always forces a lookup, so it never reaches this branch.
        if (lookups.Count == 0)
        {
            if (callback != null)
            {
                List<IUserProfile> reply = new List<IUserProfile>();
                foreach (UserModel _user in results)
                {
                    reply.Add(new UserProfile(this, _user, UserState.Offline));
                }
                callback(reply.ToArray());
            }
            return;
        }

        // The request object holds the ids, the locally resolved users and the callback. It is
        // handed over through RaiseStatusChanged and read back with GetTag in
        // LoadUsersControllerSucceeded.
        IStreamWriter loadController = GetAchievementsService();
        ((INotifier)loadController).RaiseStatusChanged(new UserProfileRequest(userIDs, results, callback));
        loadController.add_Flushed(new EventHandler<ContextArgs<IStreamWriter>>(LoadUsersSucceeded));
        // Progress-change and status-change notifications are both routed to LoadUsersFailed,
        // which answers the callback with an empty array.
        loadController.AddProgressChangedHandler(new EventHandler<ContextArgs<INotifier>>(LoadUsersFailed));
        ((INotifier)loadController).AddStatusChangedHandler(new EventHandler<ContextArgs<INotifier>>(LoadUsersFailed));
        loadController.Write(lookups, DetailLevel.Minimal);
    }

    /// <summary>
    /// Detaches all three handlers first, then rebuilds answers in the order of userIDs, using one
    /// cursor into the local results and one into UsersFound. This assumes both lists follow the id
    /// order. For example, with ids [a, "", b] where only a is cached: a takes results[0]; ""
    /// yields localUser; b takes the next found entry. Ids that match neither cursor and are not
    /// empty are dropped, so the reply can be shorter than the request.
    /// </summary>
    private void LoadUsersControllerSucceeded(IStreamWriter controller, bool create)
    {
        UserProfileRequest tag = (UserProfileRequest)((INotifier)controller).GetTag();
        controller.remove_Flushed(new EventHandler<ContextArgs<IStreamWriter>>(LoadUsersSucceeded));
        controller.RemoveProgressChangedHandler(new EventHandler<ContextArgs<INotifier>>(LoadUsersFailed));
        controller.RemoveStatusChangedHandler(new EventHandler<ContextArgs<INotifier>>(LoadUsersFailed));

        List<IUserProfile> result = new List<IUserProfile>();

        if (create)
        {
            int resultIndex = 0;
            int lookupIndex = 0;
            UserModel user;
            UserModel lookup;
            foreach (String userId in tag.GetUserIds())
            {
                user = ((resultIndex < tag.GetUsers().Count) ? tag.GetUsers()[resultIndex] : null);
                if ((user != null) && user.NameEquals(userId))
                {
                    result.Add(new UserProfile(this, user, UserState.Offline));
                    ++resultIndex;
                    continue;
                }

                lookup = ((lookupIndex < controller.UsersFound().Length) ? controller.UsersFound()[lookupIndex] : null);
                if ((lookup != null) && lookup.NameEquals(userId))
                {
                    // A verified lookup is reported as the local user object, not as a separate
                    // profile.
                    if (lookup.GetIsVerified())
                    {
                        result.Add(localUser);
                    }
                    else
                    {
                        result.Add(new UserProfile(this, lookup, UserState.Offline));
                    }
                    ++lookupIndex;
                    continue;
                }

                if (String.IsNullOrEmpty(userId))
                {
                    result.Add(localUser);
                    // The lookup cursor moves past the found entry only when it is the session
                    // user, which was queued for the empty id.
                    if ((lookup != null) && lookup.NameEquals(GetSession().GetUser().GetIdentifier()))
                    {
                        ++lookupIndex;
                    }
                }
            }
        }

        // The callback is invoked even when create is false, in which case it receives an empty
        // array.
        if (tag.GetCallback() != null)
        {
            tag.GetCallback().Invoke(result.ToArray());
        }
    }

    private void LoadUsersSucceeded(object sender, ContextArgs<IStreamWriter> e)
    {
        LoadUsersControllerSucceeded(e.Item(), true);
    }

    private void LoadUsersFailed(object sender, ContextArgs<INotifier> e)
    {
        LoadUsersControllerSucceeded(e.Item() as IStreamWriter, false);
    }

    /// <summary>
    /// Only named, unverified users are cached, keyed by identifier; a later entry overwrites an
    /// earlier one. Verified users are excluded because LoadUsers reports them as the local user.
    /// </summary>
    internal void CacheUsers(IEnumerable<UserModel> users)
    {
        if (users != null)
        {
            foreach (UserModel user in users)
            {
                if (user.HasName() && (!user.GetIsVerified()))
                {
                    userCache[user.GetIdentifier()] = user;
                }
            }
        }
    }

    void ISocialPlatform.ReportProgress(String id, double progress, Action<bool> callback)
    {
        // Ids with no matching page throw. With no callback the progress is still reported.
        if (GetGameInfo().GetPageByName(id) == null)
        {
            throw new ArgumentOutOfRangeException("id", StringTable2.Get(-582782740));
        }

        {
            // The helper is built with no backing item, and a null callback becomes a no-op
            // delegate so ReportProgress always receives one.
            AchievementHelper achv = new AchievementHelper(this, null);
            achv.id = id;
            achv.percentCompleted = progress;
            achv.ReportProgress(callback ?? delegate(bool ok) { });
        }
    }

    /// <summary>
    /// Built synchronously from the game's pages; with no callback nothing is built.
    /// </summary>
    void ISocialPlatform.LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
    {
        if (callback != null)
        {
            List<IAchievementDescription> result = new List<IAchievementDescription>();
            foreach (RankEntry achievement in GetGameInfo().GetPages())
            {
                result.Add(new AchievementDescription(this, achievement));
            }
            callback(result.ToArray());
        }
    }

    /// <summary>
    /// Fetches remotely only when the sync manager is ready and the user service needs a refresh.
    /// The callback travels as the controller's tag, and the fetch runs even when the callback is
    /// null. Otherwise the answer comes straight from the cached entries.
    /// </summary>
    void ISocialPlatform.LoadAchievements(Action<IAchievement[]> callback)
    {
        if (GetAchievementService().IsReady() && GetUserService().NeedsRefresh())
        {
            ISessionNotifier loadController = GetAchievementProgressService();
            ((INotifier)loadController).RaiseStatusChanged(callback);
            loadController.AddSessionResetHandler(new EventHandler<ContextArgs<ISessionNotifier>>(LoadAchievementsControllerSucceeded));
            loadController.AddProgressChangedHandler(new EventHandler<ContextArgs<INotifier>>(ControllerFailed));
            ((INotifier)loadController).AddStatusChangedHandler(new EventHandler<ContextArgs<INotifier>>(ControllerFailed));
            loadController.ResetSession();
            return;
        }

        if (callback != null)
        {
            doLoadAchievements(GetUserService().Entries(), null, callback);
        }
    }

    /// <summary>
    /// Detaches the three controller handlers when a controller is given. A null list yields an
    /// empty array, which is how failures are reported.
    /// </summary>
    void doLoadAchievements(ArchiveItem[] achievements, ISessionNotifier controller, Action<IAchievement[]> callback)
    {
        List<IAchievement> reply = new List<IAchievement>();

        if (controller != null)
        {
            controller.RemoveSessionResetHandler(new EventHandler<ContextArgs<ISessionNotifier>>(LoadAchievementsControllerSucceeded));
            controller.RemoveProgressChangedHandler(new EventHandler<ContextArgs<INotifier>>(ControllerFailed));
            controller.RemoveStatusChangedHandler(new EventHandler<ContextArgs<INotifier>>(ControllerFailed));
        }

        if (achievements != null)
        {
            foreach (ArchiveItem achievement in achievements)
            {
                reply.Add(new AchievementHelper(this, achievement));
            }
        }

        if (callback != null)
        {
            callback(reply.ToArray());
        }
    }

    void LoadAchievementsControllerSucceeded(object sender, ContextArgs<ISessionNotifier> e)
    {
        // The callback is recovered from the controller's tag, as stored by LoadAchievements.
        doLoadAchievements(e.Item().AchievementsAchieved(), e.Item(), (Action<IAchievement[]>)((INotifier)e.Item()).GetTag());
    }

    void ControllerFailed(object sender, ContextArgs<INotifier> e)
    {
        // On failure the callback still runs, with an empty array.
        doLoadAchievements(null, e.Item() as ISessionNotifier, (Action<IAchievement[]>)e.Item().GetTag());
    }

    IAchievement ISocialPlatform.CreateAchievement()
    {
        return new AchievementHelper(this, null);
    }

    /// <summary>
    /// An unknown non-empty board throws before the adapter is created.
    /// </summary>
    void ISocialPlatform.ReportScore(long score, String board, Action<bool> callback)
    {
        VerifyLeaderboardId(board);
        ScoreAdapter gcScoreReport = new ScoreAdapter(this, score, board);
        gcScoreReport.ReportScore(callback);
    }

    void ISocialPlatform.LoadScores(String identifier, Action<IScore[]> callback)
    {
        // The trampoline adds itself to the static list in its constructor, which keeps it
        // reachable until the leaderboard load calls back.
        LoadScoresTrampoline tt = new LoadScoresTrampoline();
        tt.callback = callback;

        VerifyLeaderboardId(identifier);

        tt.leaderboard = new Leaderboard(this, identifier);
        // The callback runs only when the load succeeds; a failed load removes the trampoline
        // without calling it.
        tt.leaderboard.Load(false, tt.Trampoline);
    }

    ILeaderboard ISocialPlatform.CreateLeaderboard()
    {
        return new Leaderboard(this, null);
    }

    /// <summary>
    /// Requires the web-only reporter created in setupActive.
    /// </summary>
    void ISocialPlatform.ShowAchievementsUI()
    {
        if (platformUi == null)
        {
            throw new NotSupportedException(StringTable2.Get(-582782774));
        }
        platformUi.ReportAsync();
    }

    void ISocialPlatform.ShowLeaderboardUI()
    {
        if (platformUi == null)
        {
            throw new NotSupportedException(StringTable2.Get(-582782774));
        }
        platformUi.ReportSync();
    }

    void ISocialPlatform.Authenticate(ILocalUser user, Action<bool> callback)
    {
        if (user == null)
        {
            throw new ArgumentNullException("user");
        }
        // Only the LocalUser created in setupActive is accepted; any other ILocalUser throws.
        if (user != localUser)
        {
            throw new ArgumentOutOfRangeException("user", "Unexpected user object received in ISocialPlatform::Authenticate()!");
        }

        user.Authenticate(callback);
    }

    void ISocialPlatform.LoadFriends(ILocalUser user, Action<bool> callback)
    {
        if (user == null)
        {
            throw new ArgumentNullException("user");
        }

        user.LoadFriends(callback);
    }

    void ISocialPlatform.LoadScores(ILeaderboard board, Action<bool> callback)
    {
        if (board == null)
        {
            throw new ArgumentNullException("board");
        }

        board.LoadScores(callback);
    }

    bool ISocialPlatform.GetLoading(ILeaderboard board)
    {
        if (board == null)
        {
            throw new ArgumentNullException("board");
        }
        // Reads the board's own loading flag, not the platform-wide one.
        return board.loading;
    }

    ILocalUser ISocialPlatform.localUser { get { return localUser; } }

    internal LocalUser GetLocalUserImpl()
    {
        return localUser;
    }

    /// <summary>
    /// The event delegates stay null until a handler is subscribed; Invoke passes them to the
    /// dispatcher as they are.
    /// </summary>
    EventHandler<ContextArgs<INotifier>> controllerEvent = null;
    EventHandler<DeviceEventArgs> userEvent = null;
    EventHandler<FailureEventArgs> errorEvent = null;
    EventHandler<EventArgs> stateEvent = null;
    EventHandler<ContextChangedEventArgs> authEvent = null;

    SyncManager syncManager = null;
    IDispatcher dispatcher = null;
    /// <summary>
    /// The runner doubles as the disposal flag that IsDisposed reads.
    /// </summary>
    SequentialRunner connectionHandler = null;
    bool loading = false;
    LocalUser localUser = null;
    /// <summary>
    /// userCache uses the default case-sensitive string comparer, keyed by user identifier.
    /// </summary>
    Dictionary<String, UserModel> userCache = null;
    /// <summary>
    /// The leaderboard dictionary uses the default case-sensitive comparer, which is why lookups
    /// lowercase the identifier first.
    /// </summary>
    Dictionary<String, LeaderboardQuery> leaderboards = null;
    SessionReporter platformUi = null;
    object sessionState = null;
    Session session = null;
    EntryCollection userService = null;
    FriendList friendService = null;
    PaymentRegistry scoreService = null;
    UniqueKeyStore connectionService = null;
    MediaPlaylist syncService = null;
    IConnectionChannel connection = null;

    Texture2D defaultAvatar = null;
    Texture2D leaderboardIcon = null;
    Texture2D achievementIcon = null;

    /// <summary>
    /// This list is static, so it is shared by every platform instance and holds each pending score
    /// load until its callback runs.
    /// </summary>
    static List<LoadScoresTrampoline> _activeTrampolines = new List<LoadScoresTrampoline>(); // holding on the references

    /// <summary>
    /// Pairs a Unity score callback with the leaderboard being loaded, so the bool completion from
    /// Leaderboard.Load can be turned into an IScore[] reply.
    /// </summary>
    private sealed class LoadScoresTrampoline
    {
        public LoadScoresTrampoline()
        {
            _activeTrampolines.Add(this);
        }
        /// <summary>
        /// Removes itself from the static list whatever the outcome, and converts the scores only
        /// on success.
        /// </summary>
        public void Trampoline(bool success)
        {
            if (success)
            {
                callback(leaderboard.scoresToArray());
            }
            _activeTrampolines.Remove(this);
        }
        public Action<IScore[]> callback;
        public Leaderboard leaderboard;
    }
}
