/// <summary>
/// Keeps one client session's state (status and expiry, identifiers, credentials, profile, user,
/// device, current game, money balance and provider entries) and lets it be saved and restored.
/// Most setters ignore a null or unchanged value, store the new one, call Persist, which saves
/// through CacheStore only while autoSave is on, and post a change event through the dispatcher.
/// Load and ReadState apply many values with autoSave off and switch it back on at the end; both
/// set expiry before status, because the status checks read expiry. WriteState and ReadState use
/// the same keys, so a written session can be read back. SessionReporter copies profile,
/// credential, user and device fields from the platform's session into encoded payloads, posts them
/// as requests and validates the replies. The event-argument classes carry the session plus the
/// previous and current device or game.
/// </summary>
internal sealed class Session : IValueConverter, IResourceLocator, IRecordWriter, IQueryBuilder, IResolverRegistry {
    /// <summary>
    /// Five fixed query descriptors are built once in the constructor. Each pairs a fixed string
    /// key with a leaderboard, an order and options.
    /// </summary>
    private readonly CompositeKey scoreDescriptor;
    private readonly CompositeKey rankDescriptor;
    private readonly CompositeKey totalDescriptor;
    private readonly CompositeKey averageDescriptor;
    private readonly CompositeKey userDescriptor;
    /// <summary>
    /// Built in the order score, total, rank, user. averageDescriptor is left out, so
    /// GetDescriptors does not include it.
    /// </summary>
    private readonly CompositeKey[] descriptors;
    /// <summary>
    /// Every change event is posted through this dispatcher by RaiseEvent. When the constructor
    /// receives null, an ImmediateDispatcher is used instead.
    /// </summary>
    private readonly IDispatcher dispatcher;
    private readonly FieldTypeRegistry registry;
    /// <summary>
    /// Assigned only through SetProviders, from Load or ReadState, and stays null until then.
    /// FindProvider and WriteState both check for null before enumerating.
    /// </summary>
    private System.Collections.Generic.IEnumerable<TypedEntry> providers;
    private readonly ProviderCatalog statistics;
    private LocalizedAsset profile;
    private DeviceInfo device;
    private UserModel user;
    private CacheEntry game;
    /// <summary>
    /// Compared with local DateTime.Now in CurrentStatus. The constructor and ResetExpiry set
    /// DateTime.MinValue, which counts as already past.
    /// </summary>
    private System.DateTime expiry;
    private Pridavex.CoreSocial.API.Model.SessionStatus status;
    private Money money;
    /// <summary>
    /// Cached result of GetAvailableMoneyTiers. SetMoney sets it back to null so that the next call
    /// recomputes the list from the new balance.
    /// </summary>
    private Money[] availableMoneyTiers;
    /// <summary>
    /// Three bands of tier amounts built by InitializeMoneyTiers. GetAvailableMoneyTiers picks one
    /// band by the size of the current balance.
    /// </summary>
    private Money[][] moneyTiers;
    private bool notifying;
    /// <summary>
    /// While false, Persist does nothing. The field starts false, so nothing the constructor sets
    /// is saved. Load and ReadState set it false while applying many values, so that their setters'
    /// Persist calls are skipped.
    /// </summary>
    private bool autoSave;
    /// <summary>
    /// Each event field below has a synchronized add and remove pair. The delegate type of the
    /// argument picks which overload, and so which field, is used.
    /// </summary>
    private System.EventHandler<PairedRequest> userChanged;
    private System.EventHandler<SessionDeviceChangedEventArgs> deviceChanged;
    private System.EventHandler<SessionEventArgs> configChanged;
    private System.EventHandler<SessionEventArgs> statusChanged;
    private System.EventHandler<SessionEventArgs> moneyChanged;
    private System.EventHandler<SessionUserChangedEventArgs> gameChanged;
    private System.EventHandler<SessionEventArgs> notifyingChanged;
    private System.TimeSpan timeout;
    private string baseUrl;
    private string userAgent;
    private string consumerKey;
    private string consumerSecret;
    private string[] languages;
    private IUserProfile2 sourceId;
    private IUserProfile2 deviceId;
    private IUserProfile2 clientId;
    private IUserProfile2 sessionId;
    private object tag;

    internal Session(IDispatcher dispatcher, IUserProfile2 sourceId, IUserProfile2 deviceId, IUserProfile2 clientId, IUserProfile2 sessionId, LocalizedAsset profile) {
        scoreDescriptor = new CompositeKey(StringTable2.Get(-582780591), LeaderboardId.Global, QueryOrder.Default, QueryOptions.None);
        rankDescriptor = new CompositeKey(StringTable2.Get(-582780632), LeaderboardId.Friends, QueryOrder.Default, QueryOptions.None);
        totalDescriptor = new CompositeKey(StringTable2.Get(-582780612), LeaderboardId.None, QueryOrder.Default, QueryOptions.Extended);
        averageDescriptor = new CompositeKey(StringTable2.Get(-582780652), LeaderboardId.Friends, QueryOrder.Default, QueryOptions.Extended);
        userDescriptor = new CompositeKey(StringTable2.Get(-582780685), LeaderboardId.Global, QueryOrder.Ascending, QueryOptions.None);
        descriptors = new CompositeKey[] { scoreDescriptor, totalDescriptor, rankDescriptor, userDescriptor };
        status = Pridavex.CoreSocial.API.Model.SessionStatus.Expired;
        // The profile must be assigned before money and the tiers are built, because both read
        // GetProfileKey. GetProfileKey calls profile.GetDisplayName, so a null profile makes the
        // constructor throw NullReferenceException.
        this.profile = profile;
        // The default timeout is one hour. Load and RefreshExpiry later use the stored timeout to
        // compute expiry.
        SetTimeout(new System.TimeSpan(1, 0, 0));
        // The starting balance is zero, keyed by the profile's display name like every Money this
        // class creates.
        money = new Money(0L, GetProfileKey());
        InitializeMoneyTiers();
        this.dispatcher = dispatcher ?? new ImmediateDispatcher();
        SetSourceId(sourceId ?? ClientDefaults.CreateDefaultSource());
        // Unlike the other three identifiers, the device identifier is stored as given and may be
        // null.
        SetDeviceId(deviceId);
        SetClientId(clientId ?? ClientDefaults.CreateFallbackSource());
        SetSessionId(sessionId ?? new EmptySource());
        user = CacheStore.CreateBatch();
        device = CacheStore.CreateRecord();
        // With expiry at MinValue and status Expired, a new session reports Expired until Load or
        // ReadState sets a future expiry.
        expiry = System.DateTime.MinValue;
        registry = new FieldTypeRegistry(this);
        statistics = new ProviderCatalog();
        UpdateLanguages();
        SetOffline(true);
    }

    /// <summary>
    /// Synchronized locks on this instance for the call, so a concurrent += or -= on the delegate
    /// field cannot lose a handler. This overload takes PairedRequest handlers, which are stored in
    /// userChanged and raised by SetUser.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddConfigChangedHandler(System.EventHandler<PairedRequest> value) {
        userChanged += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveConfigChangedHandler(System.EventHandler<PairedRequest> value) {
        userChanged -= value;
    }

    /// <summary>
    /// This overload takes handlers for device changes, which SetDevice raises.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    internal void AddConfigChangedHandler(System.EventHandler<SessionDeviceChangedEventArgs> value) {
        deviceChanged += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    internal void RemoveConfigChangedHandler(System.EventHandler<SessionDeviceChangedEventArgs> value) {
        deviceChanged -= value;
    }

    /// <summary>
    /// This overload takes plain SessionEventArgs handlers for configChanged, which SetProfile
    /// raises.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddConfigChangedHandler(System.EventHandler<SessionEventArgs> value) {
        configChanged += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveConfigChangedHandler(System.EventHandler<SessionEventArgs> value) {
        configChanged -= value;
    }

    /// <summary>
    /// Status handlers are raised by SetStatus, and only when the session ends up Authenticated.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddStatusChangedHandler(System.EventHandler<SessionEventArgs> value) {
        statusChanged += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveStatusChangedHandler(System.EventHandler<SessionEventArgs> value) {
        statusChanged -= value;
    }

    /// <summary>
    /// Money handlers are raised by SetMoney, including the call SetGame makes when a game adjusts
    /// the balance.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddMoneyChangedHandler(System.EventHandler<SessionEventArgs> value) {
        moneyChanged += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveMoneyChangedHandler(System.EventHandler<SessionEventArgs> value) {
        moneyChanged -= value;
    }

    /// <summary>
    /// This overload takes game-change handlers, which SetGame raises for a non-null game.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddConfigChangedHandler(System.EventHandler<SessionUserChangedEventArgs> value) {
        gameChanged += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveConfigChangedHandler(System.EventHandler<SessionUserChangedEventArgs> value) {
        gameChanged -= value;
    }

    /// <summary>
    /// Notifying handlers are raised only when SetNotifying actually flips the flag.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddNotifyingChangedHandler(System.EventHandler<SessionEventArgs> value) {
        notifyingChanged += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveNotifyingChangedHandler(System.EventHandler<SessionEventArgs> value) {
        notifyingChanged -= value;
    }

    /// <summary>
    /// The dispatcher decides when the handler runs, so handlers may run after the setter that
    /// raised them has returned. The session is always passed as the sender.
    /// </summary>
    private void RaiseEvent<T>(System.EventHandler<T> handler, T args) where T : System.EventArgs {
        dispatcher.PostEvent<T>(handler, this, args);
    }

    /// <summary>
    /// Reading the status can change it. Once expiry is earlier than now, the stored status is
    /// overwritten with Expired and stays that way until set again. Authenticating is returned
    /// first, so an in-progress sign-in is not reported as expired. For example, with expiry at
    /// MinValue and status Authenticated, this returns Expired and stores it.
    /// </summary>
    public Pridavex.CoreSocial.API.Model.SessionStatus CurrentStatus() {
        if (status == Pridavex.CoreSocial.API.Model.SessionStatus.Authenticating) {
            return Pridavex.CoreSocial.API.Model.SessionStatus.Authenticating;
        }
        if (expiry < System.DateTime.Now) {
            status = Pridavex.CoreSocial.API.Model.SessionStatus.Expired;
        }
        return status;
    }

    /// <summary>
    /// IsAuthenticated goes through CurrentStatus, so setting Authenticated while expiry is in the
    /// past leaves the status Expired, with no save and no event. Persist runs only on a transition
    /// into Authenticated. statusChanged fires only when the result is Authenticated, so setting
    /// Expired raises nothing.
    /// </summary>
    internal void SetStatus(Pridavex.CoreSocial.API.Model.SessionStatus value) {
        bool wasAuthenticated = IsAuthenticated();
        status = value;
        if (!wasAuthenticated && IsAuthenticated()) {
            Persist();
        }
        if (IsAuthenticated()) {
            RaiseEvent<SessionEventArgs>(statusChanged, new SessionEventArgs(this));
        }
    }

    public bool IsExpired() {
        return CurrentStatus() == Pridavex.CoreSocial.API.Model.SessionStatus.Expired;
    }

    public bool IsAuthenticated() {
        return CurrentStatus() == Pridavex.CoreSocial.API.Model.SessionStatus.Authenticated;
    }

    public bool IsNotifying() {
        return notifying;
    }

    /// <summary>
    /// An unchanged value is ignored, so no save happens and no event is raised.
    /// </summary>
    internal void SetNotifying(bool value) {
        if (value != notifying) {
            notifying = value;
            Persist();
            RaiseEvent<SessionEventArgs>(notifyingChanged, new SessionEventArgs(this));
        }
    }

    internal IDispatcher GetDispatcher() {
        return dispatcher;
    }

    /// <summary>
    /// This value is written as the sync flag in WriteState. ReadState hands it to SetOffline.
    /// </summary>
    internal bool CanSync() {
        return true;
    }

    internal void SetOffline(bool value) {
    }

    internal System.TimeSpan GetTimeout() {
        return timeout;
    }

    internal void SetTimeout(System.TimeSpan value) {
        timeout = value;
    }

    internal string GetBaseUrl() {
        return baseUrl;
    }

    internal void SetBaseUrl(string value) {
        baseUrl = value;
    }

    internal string GetUserAgent() {
        return userAgent;
    }

    internal void SetUserAgent(string value) {
        userAgent = value;
    }

    internal string GetConsumerKey() {
        return consumerKey;
    }

    /// <summary>
    /// Consumer credentials are set only by SetCredentials and ReadState.
    /// </summary>
    private void SetConsumerKey(string value) {
        consumerKey = value;
    }

    internal string GetConsumerSecret() {
        return consumerSecret;
    }

    private void SetConsumerSecret(string value) {
        consumerSecret = value;
    }

    internal LocalizedAsset GetProfile() {
        return profile;
    }

    /// <summary>
    /// A null value or the same instance is ignored. The language list is rebuilt only by
    /// UpdateLanguages, and the money tiers only by InitializeMoneyTiers.
    /// </summary>
    internal void SetProfile(LocalizedAsset value) {
        if (value != null && !object.ReferenceEquals(value, profile)) {
            profile = value;
            Persist();
            RaiseEvent<SessionEventArgs>(configChanged, new SessionEventArgs(this));
        }
    }

    internal string[] GetLanguages() {
        return languages;
    }

    private void SetLanguages(string[] value) {
        languages = value;
    }

    internal IUserProfile2 GetSourceId() {
        return sourceId;
    }

    private void SetSourceId(IUserProfile2 value) {
        sourceId = value;
    }

    internal IUserProfile2 GetDeviceId() {
        return deviceId;
    }

    private void SetDeviceId(IUserProfile2 value) {
        deviceId = value;
    }

    internal IUserProfile2 GetClientId() {
        return clientId;
    }

    private void SetClientId(IUserProfile2 value) {
        clientId = value;
    }

    internal IUserProfile2 GetSessionId() {
        return sessionId;
    }

    private void SetSessionId(IUserProfile2 value) {
        sessionId = value;
    }

    /// <summary>
    /// Every Money created here uses this display name as its key, so it requires a non-null
    /// profile.
    /// </summary>
    public string GetProfileKey() {
        return profile.GetDisplayName();
    }

    /// <summary>
    /// Returns the shared array itself, so a change to its elements by a caller is seen by every
    /// later caller.
    /// </summary>
    internal CompositeKey[] GetDescriptors() {
        return descriptors;
    }

    internal CompositeKey GetScoreDescriptor() {
        return scoreDescriptor;
    }

    internal CompositeKey GetRankDescriptor() {
        return rankDescriptor;
    }

    internal CompositeKey GetTotalDescriptor() {
        return totalDescriptor;
    }

    internal CompositeKey GetAverageDescriptor() {
        return averageDescriptor;
    }

    internal CompositeKey GetUserDescriptor() {
        return userDescriptor;
    }

    internal CompositeKey CreateDescriptor(LeaderboardId leaderboard) {
        return CreateDescriptor(leaderboard, QueryOrder.Default, QueryOptions.None);
    }

    /// <summary>
    /// Only the all-default combination (None, Default, None) is rejected. Any other combination,
    /// such as Friends, Default and None, gets a new descriptor under one fixed string key.
    /// </summary>
    internal CompositeKey CreateDescriptor(LeaderboardId leaderboard, QueryOrder order, QueryOptions options) {
        if (leaderboard == LeaderboardId.None && order == QueryOrder.Default && options == QueryOptions.None) {
            throw new System.ArgumentOutOfRangeException(StringTable2.Get(-582780721), StringTable2.Get(-582780705));
        }
        return new CompositeKey(StringTable2.Get(-582780797), leaderboard, order, options);
    }

    public object GetTag() {
        return tag;
    }

    public void SetTag(object value) {
        tag = value;
    }

    public UserModel GetUser() {
        return user;
    }

    /// <summary>
    /// A null value or the same reference is ignored. Handlers receive both the previous and the
    /// new user.
    /// </summary>
    internal void SetUser(UserModel value) {
        if (value != null && !object.ReferenceEquals(value, user)) {
            UserModel previousUser = user;
            user = value;
            Persist();
            RaiseEvent<PairedRequest>(userChanged, new PairedRequest(this, previousUser, user));
        }
    }

    public DeviceInfo GetDevice() {
        return device;
    }

    /// <summary>
    /// A null or Freed device is replaced by a new CacheStore record. In that case expiry is reset,
    /// which makes the session read as Expired, and the user is replaced with a UserModel built
    /// from a null string. The event reports the replacement as the current device, and whichever
    /// device ends up stored is marked active.
    /// </summary>
    internal void SetDevice(DeviceInfo value) {
        if (!object.ReferenceEquals(device, value)) {
            DeviceInfo previousDevice = device;
            device = value;
            if (device == null || device.GetState() == Pridavex.CoreSocial.API.Model.DeviceState.Freed) {
                device = CacheStore.CreateRecord();
                ResetExpiry();
                SetUser(new UserModel((string)null, true));
            }
            device.SetActive(true);
            RaiseEvent<SessionDeviceChangedEventArgs>(deviceChanged, new SessionDeviceChangedEventArgs(this, previousDevice, device));
        }
    }

    public CacheEntry GetGame() {
        return game;
    }

    /// <summary>
    /// A game that already has a final state is not kept: game becomes null. The event still
    /// carries the value that was passed in. With adjustMoney, a changed balance is saved through
    /// SetMoney. Otherwise Persist is called directly, so each path saves once. Setting null stores
    /// it and saves it but raises no event.
    /// </summary>
    internal void SetGame(CacheEntry value, bool adjustMoney) {
        if (!object.ReferenceEquals(value, game)) {
            CacheEntry previousGame = game;
            game = value;
            if (game != null && game.HasFinalState()) {
                game = null;
            }
            Money adjusted = value != null && adjustMoney ? value.AdjustPayload(GetUser(), GetMoney()) : null;
            if (adjusted != null && adjusted != GetMoney()) {
                SetMoney(adjusted);
            } else {
                Persist();
            }
            if (value != null) {
                RaiseEvent<SessionUserChangedEventArgs>(gameChanged, new SessionUserChangedEventArgs(this, previousGame, value));
            }
        }
    }

    public Money GetMoney() {
        return money;
    }

    /// <summary>
    /// Null is ignored, and so is a value equal to the current balance under Money's != operator. A
    /// new balance clears the cached tier list before saving and notifying.
    /// </summary>
    internal void SetMoney(Money value) {
        if (money != value && value != null) {
            money = value;
            availableMoneyTiers = null;
            Persist();
            RaiseEvent<SessionEventArgs>(moneyChanged, new SessionEventArgs(this));
        }
    }

    private void SetAutoSave(bool value) {
        autoSave = value;
    }

    /// <summary>
    /// The profile's locale key comes first if it is present. The current culture name, with '-'
    /// replaced by '_', follows unless the profile's culture matches; for example, "en-US" becomes
    /// "en_US". With no profile, only the culture name is listed.
    /// </summary>
    internal void UpdateLanguages() {
        System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
        if (GetProfile() != null && !string.IsNullOrEmpty(GetProfile().GetLocaleKey())) {
            result.Add(GetProfile().GetLocaleKey());
        }
        if (GetProfile() == null || System.Globalization.CultureInfo.CurrentCulture != GetProfile().GetCulture()) {
            result.Add(System.Globalization.CultureInfo.CurrentCulture.Name.Replace('-', '_'));
        }
        SetLanguages(result.ToArray());
    }

    /// <summary>
    /// MinValue makes CurrentStatus report Expired on its next call, unless the status is
    /// Authenticating.
    /// </summary>
    internal void ResetExpiry() {
        expiry = System.DateTime.MinValue;
        Persist();
    }

    /// <summary>
    /// The value also becomes the stored timeout. Saves are skipped unless the new expiry is at
    /// least two minutes later than the old one. For example, refreshing a one-hour session 30
    /// seconds after the last refresh moves expiry by 30 seconds, so nothing is saved. A shorter
    /// value can move expiry earlier, which is never saved here.
    /// </summary>
    internal void ExtendExpiry(System.TimeSpan value) {
        System.DateTime previousExpiry = expiry;
        SetTimeout(value);
        expiry = System.DateTime.Now + value;
        if (expiry - previousExpiry >= new System.TimeSpan(0, 2, 0)) {
            Persist();
        }
    }

    internal void RefreshExpiry() {
        ExtendExpiry(GetTimeout());
    }

    /// <summary>
    /// Expiry is extended before SetStatus, so the Authenticated check sees a future expiry; a zero
    /// or negative timeout leaves the session Expired. autoSave is back on before SetStatus, so a
    /// first authentication saves once through SetStatus. An already-authenticated session saves
    /// through the explicit Persist instead. The user and money setters still raise their events
    /// while saving is off.
    /// </summary>
    internal void Load(DownloadTask task) {
        if (task == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582796820));
        }
        SetAutoSave(false);
        SetDeviceId(task.Location());
        SetBaseUrl(task.Name());
        ExtendExpiry(task.Timeout());
        SetProviders(task.Entries());
        SetUser(task.Target());
        SetMoney(task.Signature());
        SetAutoSave(true);
        bool alreadyAuthenticated = IsAuthenticated();
        SetStatus(Pridavex.CoreSocial.API.Model.SessionStatus.Authenticated);
        if (alreadyAuthenticated) {
            Persist();
        }
    }

    CompositeKey[] IQueryBuilder.GetDescriptors() {
        return GetDescriptors();
    }

    CompositeKey IQueryBuilder.GetScoreDescriptor() {
        return GetScoreDescriptor();
    }

    /// <summary>
    /// Build2 maps to the rank descriptor, Build3 to the total descriptor and Build to the user
    /// descriptor.
    /// </summary>
    CompositeKey IQueryBuilder.Build2() {
        return GetRankDescriptor();
    }

    CompositeKey IQueryBuilder.Build3() {
        return GetTotalDescriptor();
    }

    CompositeKey IQueryBuilder.Build() {
        return GetUserDescriptor();
    }

    CompositeKey IQueryBuilder.CreateDescriptor(LeaderboardId leaderboard) {
        return CreateDescriptor(leaderboard);
    }

    CompositeKey IQueryBuilder.CreateDescriptor(LeaderboardId leaderboard, QueryOrder order, QueryOptions options) {
        return CreateDescriptor(leaderboard, order, options);
    }

    /// <summary>
    /// Negative input throws. Otherwise the value is scaled by 100 and rounded with Math.Round,
    /// whose default rounds a midpoint to even. For example, 2.5 becomes 250, and 0.125 becomes
    /// 12.5 and then 12.
    /// </summary>
    internal Money ToMoney(double value) {
        if (value < 0d) {
            throw new System.ArgumentOutOfRangeException(StringTable2.Get(-582808792), StringTable2.Get(-582780773));
        }
        return new Money((long)System.Math.Round(value * 100d), GetProfileKey());
    }

    /// <summary>
    /// The band is chosen by the balance's Amount: below 10000 uses the first band, below 100000
    /// the second, and anything else the third. A balance of exactly 10000 therefore uses the
    /// second band. Only candidates that compare below the balance are kept, so the list can be
    /// empty. The result stays cached until SetMoney clears it.
    /// </summary>
    internal Money[] GetAvailableMoneyTiers() {
        Money[] tiers = availableMoneyTiers;
        if (tiers == null) {
            System.Collections.Generic.List<Money> affordable = new System.Collections.Generic.List<Money>();
            Money[] candidates = moneyTiers[2];
            double balance = money.Amount();
            if (balance < 10000d) {
                candidates = moneyTiers[0];
            } else if (balance < 100000d) {
                candidates = moneyTiers[1];
            }
            for (int i = 0; i < candidates.Length; i++) {
                if (candidates[i] < balance) {
                    affordable.Add(candidates[i]);
                }
            }
            tiers = affordable.ToArray();
            availableMoneyTiers = tiers;
        }
        return tiers;
    }

    /// <summary>
    /// The bands hold 6, 8 and 9 ascending amounts, all keyed by the profile display name that is
    /// current at construction.
    /// </summary>
    private void InitializeMoneyTiers() {
        string currency = GetProfileKey();
        moneyTiers = new Money[3][];
        moneyTiers[0] = new Money[] {
            new Money(100L, currency), new Money(200L, currency), new Money(500L, currency),
            new Money(1000L, currency), new Money(2500L, currency), new Money(5000L, currency)
        };
        moneyTiers[1] = new Money[] {
            new Money(500L, currency), new Money(1000L, currency), new Money(2500L, currency), new Money(5000L, currency),
            new Money(10000L, currency), new Money(20000L, currency), new Money(50000L, currency), new Money(70000L, currency)
        };
        moneyTiers[2] = new Money[] {
            new Money(1000L, currency), new Money(2500L, currency), new Money(5000L, currency),
            new Money(10000L, currency), new Money(50000L, currency), new Money(100000L, currency),
            new Money(250000L, currency), new Money(500000L, currency), new Money(1000000L, currency)
        };
    }

    Money[] IValueConverter.GetAvailableMoneyTiers() {
        return GetAvailableMoneyTiers();
    }

    string IValueConverter.GetProfileKey() {
        return GetProfileKey();
    }

    Money IValueConverter.ConvertToMeasurement(double value) {
        return ToMoney(value);
    }

    /// <summary>
    /// Only CacheStore's primary files are cleared. This session's fields are left as they are.
    /// </summary>
    public void Refresh() {
        CacheStore.ClearPrimaryFiles();
    }

    /// <summary>
    /// This is the single save path for setters. It is a no-op while autoSave is false, as during
    /// construction, Load and ReadState.
    /// </summary>
    private void Persist() {
        if (autoSave) {
            CacheStore.SaveDocument(this);
        }
    }

    /// <summary>
    /// The summary is saved whether or not autoSave is on.
    /// </summary>
    internal void SetCredentials(string key, string secret) {
        SetConsumerKey(key);
        SetConsumerSecret(secret);
        CacheStore.SaveDocumentSummary(this);
    }

    /// <summary>
    /// The writer must also implement IKeyedBinder and IParameterBinder, or the casts throw
    /// InvalidCastException. Scalars are bound by key, and each nested object writes itself after
    /// UnbindNamed opens its key. Game and providers are written only when present, matching the
    /// Contains checks in ReadState. Reading the status here can itself flip it to Expired.
    /// </summary>
    internal void WriteState(ICommandSession writer) {
        IKeyedBinder fields = (IKeyedBinder)writer;
        using (((IParameterBinder)writer).Bind()) {
            fields.BindNamed(StringTable2.Get(-582780811), System.DateTime.Now);
            fields.BindNamed(StringTable2.Get(-582780851), GetTimeout());
            fields.BindNamed(StringTable2.Get(-582780833), expiry);
            // The status is written as a lowercase name. ReadState parses it with ignoreCase true,
            // so it round-trips.
            fields.BindNamed(StringTable2.Get(-582780879), CurrentStatus().ToString().ToLowerInvariant());
            fields.BindNamed(StringTable2.Get(-582780926), IsNotifying());
            fields.BindNamed(StringTable2.Get(-582780907), CanSync());
            fields.UnbindNamed(StringTable2.Get(-582778896));
            GetMoney().SaveTo(writer);
            fields.UnbindNamed(StringTable2.Get(-582807146));
            GetProfile().Write(writer);
            fields.UnbindNamed(StringTable2.Get(-582807829));
            GetDevice().Write(writer);
            fields.UnbindNamed(StringTable2.Get(-582795436));
            GetUser().Write(writer);
            if (GetGame() != null) {
                fields.UnbindNamed(StringTable2.Get(-582805658));
                GetGame().Write(writer);
            }
            if (GetProviders() != null) {
                using (((IParameterBinder)writer).Bind(StringTable2.Get(-582778942))) {
                    foreach (TypedEntry entry in GetProviders()) {
                        entry.Write(writer);
                    }
                }
            }
        }
    }

    void IRecordWriter.Write(ICommandSession writer) {
        WriteState(writer);
    }

    /// <summary>
    /// Null values, or a saved time later than the local clock, make the method return before
    /// anything is changed. Timeout and expiry are restored before the status, so an expired saved
    /// session comes back Expired. The game is restored with adjustMoney false, so the saved
    /// balance is not adjusted again. autoSave is turned back on at the end without a save.
    /// </summary>
    internal void ReadState(IValueBag values, string key, string secret) {
        System.DateTime savedAt = values != null ? values.Get(StringTable2.Get(-582780811), System.DateTime.MaxValue).AsDateTime() : System.DateTime.MaxValue;
        if (System.DateTime.Now < savedAt) {
            return;
        }
        SetAutoSave(false);
        SetConsumerKey(key);
        SetConsumerSecret(secret);
        SetTimeout(values.Get(StringTable2.Get(-582780851)).AsTimeSpan());
        expiry = values.Get(StringTable2.Get(-582780833)).AsDateTime();
        SetStatus((Pridavex.CoreSocial.API.Model.SessionStatus)System.Enum.Parse(typeof(Pridavex.CoreSocial.API.Model.SessionStatus), values.Get(StringTable2.Get(-582780879)).AsString(), true));
        SetNotifying(values.Get(StringTable2.Get(-582780926), false).AsBoolean());
        SetOffline(values.Get(StringTable2.Get(-582780907), true).AsBoolean());
        SetMoney(new Money(values.GetBag(StringTable2.Get(-582778896))));
        GetProfile().Initialize(values.GetBag(StringTable2.Get(-582807146)));
        // A saved device that is Freed is replaced and the user is reset, but the next line sets
        // the saved user anyway.
        SetDevice(new DeviceInfo((DeviceInfo)null, values.GetBag(StringTable2.Get(-582807829)), true));
        SetUser(new UserModel(values.GetBag(StringTable2.Get(-582795436)), true));
        if (values.Contains(StringTable2.Get(-582805658))) {
            SetGame(new CacheEntry(values.GetBag(StringTable2.Get(-582805658)), GetProfile(), GetUser()), false);
        }
        if (values.Contains(StringTable2.Get(-582778942))) {
            System.Collections.Generic.List<TypedEntry> entries = new System.Collections.Generic.List<TypedEntry>();
            foreach (IValueBag entry in values.Get(StringTable2.Get(-582778942)).AsBags()) {
                entries.Add(new TypedEntry(entry));
            }
            SetProviders(entries.ToArray());
        }
        // Runs after the profile has been initialized from the bag, so the restored locale key is
        // included.
        UpdateLanguages();
        SetAutoSave(true);
    }

    INameProvider[] IResolverRegistry.Lookup() {
        return registry.Lookup();
    }

    INameProvider IResolverRegistry.Lookup(Credentials key) {
        return registry.Lookup(key);
    }

    internal FieldTypeRegistry GetCacheManager() {
        return registry;
    }

    internal string GetCacheName(Credentials key) {
        return registry.GetName(key);
    }

    /// <summary>
    /// Providers are scanned in order and the first entry whose Kind equals the argument is
    /// returned, so a duplicate kind resolves to the earlier entry. Returns null if none matches or
    /// no providers are set.
    /// </summary>
    internal TypedEntry FindProvider(Credentials kind) {
        if (providers != null) {
            foreach (TypedEntry entry in providers) {
                if (entry.Kind() == kind) {
                    return entry;
                }
            }
        }
        return null;
    }

    internal INameProvider GetCacheFor(Credentials key) {
        return registry.Lookup(key);
    }

    internal System.Collections.Generic.IEnumerable<TypedEntry> GetProviders() {
        return providers;
    }

    /// <summary>
    /// The enumerable itself is stored, and FindProvider and WriteState enumerate it again on each
    /// call.
    /// </summary>
    internal void SetProviders(System.Collections.Generic.IEnumerable<TypedEntry> value) {
        providers = value;
        Persist();
    }

    internal ProviderCatalog GetStatistics() {
        return statistics;
    }

    /// <summary>
    /// FindResource and LocateResource differ only in body mode: this one is Buffered and the other
    /// is Streamed. Both open the path through the session identifier source with the current
    /// profile.
    /// </summary>
    ResourceFetcher IResourceLocator.FindResource(string path) {
        return new ResourceFetcher(dispatcher, GetSessionId().Open(path, null, null, GetProfile()), BodyMode.Buffered);
    }

    ResourceFetcher IResourceLocator.LocateResource(string path) {
        return new ResourceFetcher(dispatcher, GetSessionId().Open(path, null, null, GetProfile()), BodyMode.Streamed);
    }
}
/// <summary>
/// Encapsulates event data for events dispatched by a <see cref="Session"/> object.
/// </summary>
internal sealed class SessionUserChangedEventArgs : SessionEventArgs {
    /// <summary>
    /// Both are set once in the constructor and are read-only from outside.
    /// </summary>
    private CacheEntry previousGame;
    private CacheEntry currentGame;

    /// <summary>
    /// The current game must not be null, while the previous game may be. SetGame passes the value
    /// it received, so this can be a finished game that the session did not keep.
    /// </summary>
    internal SessionUserChangedEventArgs(Session session, CacheEntry previousGame, CacheEntry game)
        : base(session)
    {
        if (game == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582778976));
        }
        SetPreviousGame(previousGame);
        SetCurrentGame(game);
    }
    /// <summary>
    /// Returns the previous game.
    /// </summary>
    /// <returns>The previous game.</returns>
    public CacheEntry GetPreviousGame() {
        return previousGame;
    }
    /// <argument name="value">The previous game to set.</argument>
    private void SetPreviousGame(CacheEntry value) {
        previousGame = value;
    }
    /// <summary>
    /// Returns the current game.
    /// </summary>
    /// <returns>The current game.</returns>
    public CacheEntry GetCurrentGame() {
        return currentGame;
    }
    /// <argument name="value">The current game to set.</argument>
    private void SetCurrentGame(CacheEntry value) {
        currentGame = value;
    }
    /// <summary>
    /// Reads the session's game at call time. This can be null or differ from GetCurrentGame when a
    /// finished game was dropped or the game changed after the event was posted.
    /// </summary>
    public CacheEntry GetSessionGame() {
        return GetSession().GetGame();
    }
}
/// <summary>
/// Forwards navigator events to static handlers and sends report requests built from the platform's
/// session.
/// </summary>
internal sealed class SessionReporter : System.IDisposable {
    /// <summary>
    /// One static handler list is shared by every reporter. Both listener events forward to it with
    /// the reporter as the sender.
    /// </summary>
    private static System.EventHandler<NavigatorEventArgs> navigatorEvent;
    /// <summary>
    /// Starts at 11, and each Post takes the current value and then increments it.
    /// </summary>
    private int nextRequestId;
    private readonly WelmeVanPlatform platform;
    private readonly NavigatorEventListener listener;
    /// <summary>
    /// These four values are copied from the package at construction. The sync report sends layout,
    /// size limit and alignment; the async report sends render flags.
    /// </summary>
    private readonly uint sizeLimit;
    private readonly Alignment alignment;
    private readonly LayoutFlags layout;
    private readonly RenderFlags renderFlags;

    /// <summary>
    /// The package and the platform must both be non-null. Both handlers are attached before Start,
    /// so the listener has them in place when it begins.
    /// </summary>
    internal SessionReporter(PackageInfo2 package, WelmeVanPlatform platform) {
        if (package == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582792793));
        }
        if (platform == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582807778));
        }
        nextRequestId = 11;
        sizeLimit = package.GetSizeLimit();
        alignment = package.GetAlignment();
        layout = package.GetLayout();
        renderFlags = package.GetRenderFlags();
        this.platform = platform;
        listener = new NavigatorEventListener();
        listener.AddDomainHandler(new System.EventHandler<NavigatorEventArgs>(this.OnDomainEvent));
        listener.AddCardHandler(new System.EventHandler<NavigatorEventArgs>(this.OnCardEvent));
        listener.Start();
    }

    /// <summary>
    /// Static synchronized methods lock on the type, because the handler list is static.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public static void AddReportHandler(System.EventHandler<NavigatorEventArgs> value) {
        navigatorEvent += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public static void RemoveReportHandler(System.EventHandler<NavigatorEventArgs> value) {
        navigatorEvent -= value;
    }

    private void OnCardEvent(object sender, NavigatorEventArgs e) {
        platform.Dispatch<NavigatorEventArgs>(navigatorEvent, this, e);
    }

    private void OnDomainEvent(object sender, NavigatorEventArgs e) {
        platform.Dispatch<NavigatorEventArgs>(navigatorEvent, this, e);
    }

    /// <summary>
    /// Dispose(false) skips all work, so the finalizer releases nothing.
    /// </summary>
    ~SessionReporter() { this.Dispose(false); }

    /// <summary>
    /// Removal passes new delegates, which match the added ones because delegate equality compares
    /// target and method. SuppressFinalize runs only on an explicit Dispose.
    /// </summary>
    private void Dispose(bool disposing) {
        if (disposing) {
            listener.RemoveDomainHandler(new System.EventHandler<NavigatorEventArgs>(this.OnDomainEvent));
            listener.RemoveCardHandler(new System.EventHandler<NavigatorEventArgs>(this.OnCardEvent));
            listener.Dispose();
            System.GC.SuppressFinalize(this);
        }
    }

    public void Dispose() { this.Dispose(true); }

    /// <summary>
    /// Both report methods call this first and throw InvalidOperationException when the achievement
    /// service is disabled.
    /// </summary>
    private void CheckIntegration() {
        if (!platform.GetAchievementService().IsEnabled()) {
            throw new System.InvalidOperationException(StringTable2.Get(-582792784));
        }
    }

    /// <summary>
    /// There are three paths. A progress session sends from the reset handler. A ready session
    /// sends immediately and rethrows failures as NotSupportedException. Otherwise the report waits
    /// for the session service's Notified event after Notify is called.
    /// </summary>
    public void ReportAsync() {
        this.CheckIntegration();
        if (platform.GetAchievementService().UsesProgressSession()) {
            ISessionNotifier progress = platform.GetAchievementProgressService();
            // A handler is added on every call; OnProgressSessionReset removes it.
            progress.AddSessionResetHandler(new System.EventHandler<ContextArgs<ISessionNotifier>>(this.OnProgressSessionReset));
            progress.OpenSession();
            progress.ResetSession();
            return;
        }
        if (platform.GetAchievementService().IsSessionReady()) {
            this.SendAsyncReport(true);
            return;
        }
        IRealtimeNotifier notifier = platform.GetSessionService();
        notifier.add_Notified(new System.EventHandler<SessionEventArgs>(this.OnSessionNotified));
        notifier.Notify();
    }

    /// <summary>
    /// The handler unsubscribes itself first, so each subscription sends once, and failures are
    /// swallowed.
    /// </summary>
    private void OnSessionNotified(object sender, SessionEventArgs e) {
        platform.GetSessionService().remove_Notified(new System.EventHandler<SessionEventArgs>(this.OnSessionNotified));
        this.SendAsyncReport(false);
    }

    private void OnProgressSessionReset(object sender, ContextArgs<ISessionNotifier> e) {
        platform.GetAchievementProgressService().RemoveSessionResetHandler(new System.EventHandler<ContextArgs<ISessionNotifier>>(this.OnProgressSessionReset));
        this.SendAsyncReport(false);
    }

    /// <summary>
    /// Failures are rethrown only when throwException is true, that is, on the direct path. From an
    /// event handler they are swallowed, so they are not thrown back into the notifier that raised
    /// the event.
    /// </summary>
    private void SendAsyncReport(bool throwException) {
        try {
            string payload;
            using (Base64PayloadWriter writer = new Base64PayloadWriter(1u, Platform2.Mobile)) {
                WriteCommonFields(writer, platform);
                writer.WriteUIntField(FieldId.RenderFlags, (uint)renderFlags);
                payload = writer.ToString();
            }
            this.Post(StringTable2.Get(-582792803), StringTable2.Get(-582792890), StringTable2.Get(-582792897), payload);
        } catch (System.Exception ex) {
            if (throwException) {
                throw new System.NotSupportedException(StringTable2.Get(-582792944), ex);
            }
        }
    }

    /// <summary>
    /// Unlike ReportAsync, there is no progress-session branch: the report is sent now or after the
    /// next Notified event.
    /// </summary>
    public void ReportSync() {
        this.CheckIntegration();
        if (platform.GetAchievementService().IsSessionReady()) {
            SendSyncReport(true);
            return;
        }
        IRealtimeNotifier notifier = platform.GetSessionService();
        notifier.add_Notified(new System.EventHandler<SessionEventArgs>(this.OnSessionNotifiedForSync));
        notifier.Notify();
    }

    private void OnSessionNotifiedForSync(object sender, SessionEventArgs e) {
        platform.GetSessionService().remove_Notified(new System.EventHandler<SessionEventArgs>(this.OnSessionNotifiedForSync));
        SendSyncReport(false);
    }

    /// <summary>
    /// Uses the Desktop platform marker and adds layout, size limit and alignment to the common
    /// fields.
    /// </summary>
    private void SendSyncReport(bool throwException) {
        try {
            string payload;
            using (Base64PayloadWriter writer = new Base64PayloadWriter(1u, Platform2.Desktop)) {
                WriteCommonFields(writer, platform);
                writer.WriteUIntField(FieldId.Layout, (uint)layout);
                writer.WriteUIntField(FieldId.SizeLimit, sizeLimit);
                writer.WriteUIntField(FieldId.Alignment, (uint)alignment);
                payload = writer.ToString();
            }
            this.Post(StringTable2.Get(-582793002), StringTable2.Get(-582793030), StringTable2.Get(-582792897), payload);
        } catch (System.Exception ex) {
            if (throwException) {
                throw new System.NotSupportedException(StringTable2.Get(-582793111), ex);
            }
        }
    }

    /// <summary>
    /// Reads all eight string fields from the platform's session at the moment of the call,
    /// including the consumer key and secret. The session's profile, user and device must be
    /// non-null.
    /// </summary>
    private static void WriteCommonFields(Base64PayloadWriter writer, WelmeVanPlatform platform) {
        writer.WriteStringField(FieldId.GameId, platform.GetSession().GetProfile().GetIdentifier());
        writer.WriteStringField(FieldId.GameVersion, platform.GetSession().GetProfile().Version().ToString());
        writer.WriteStringField(FieldId.GameName, platform.GetSession().GetProfile().GetDisplayName());
        writer.WriteStringField(FieldId.Locale, platform.GetSession().GetProfile().GetLocaleKey());
        writer.WriteStringField(FieldId.ConsumerKey, platform.GetSession().GetConsumerKey());
        writer.WriteStringField(FieldId.ConsumerSecret, platform.GetSession().GetConsumerSecret());
        writer.WriteStringField(FieldId.UserId, platform.GetSession().GetUser().GetIdentifier());
        writer.WriteStringField(FieldId.DeviceId, platform.GetSession().GetDevice().GetIdentifier());
    }

    /// <summary>
    /// The pipeline is disposed only after the response is validated, and any validation failure
    /// propagates to the caller.
    /// </summary>
    private void Post(string category, string action, string label, string payload) {
        using (DefaultStep pipeline = new DefaultStep()) {
            Request request = CreateRequest(nextRequestId++, true, category, action, label, payload);
            Request response = pipeline.Wrap(request);
            ValidateResponse(request, response);
        }
    }

    /// <summary>
    /// A missing request or response throws OperationCanceledException. The correlation check runs
    /// only when the request carries a token; a missing or different response token throws with
    /// both payloads in the message. A response with no status token passes. Any status token
    /// fails: after trimming, each of four known codes throws with its own text, and any other
    /// code, including an empty one, throws with the code embedded.
    /// </summary>
    private static void ValidateResponse(Request request, Request response) {
        if (request == null) {
            throw new System.OperationCanceledException(StringTable2.Get(-582792267));
        }
        if (response == null) {
            throw new System.OperationCanceledException(StringTable2.Get(-582792310));
        }
        PrefixedToken requestToken = request.GetCorrelation();
        PrefixedToken responseToken = response.GetCorrelation();
        if (requestToken != null) {
            if (responseToken == null || responseToken.GetPayload() != requestToken.GetPayload()) {
                throw new System.InvalidOperationException(string.Concat(new string[] {
                    StringTable2.Get(-582792293),
                    requestToken.GetPayload(),
                    StringTable2.Get(-582792337),
                    responseToken != null ? responseToken.GetPayload() : StringTable2.Get(-582792326),
                    StringTable2.Get(-582797856)
                }));
            }
        }
        PrefixedToken statusToken = response.GetStatus();
        if (statusToken == null) {
            return;
        }
        string code = statusToken.GetPayload();
        if (!string.IsNullOrEmpty(code)) {
            code = code.Trim();
        }
        if (string.Compare(code, StringTable2.Get(-582793170), System.StringComparison.InvariantCultureIgnoreCase) == 0) {
            throw new System.InvalidOperationException(StringTable2.Get(-582793170));
        }
        if (string.Compare(code, StringTable2.Get(-582793205), System.StringComparison.InvariantCultureIgnoreCase) == 0) {
            throw new System.InvalidOperationException(StringTable2.Get(-582793205));
        }
        if (string.Compare(code, StringTable2.Get(-582791190), System.StringComparison.InvariantCultureIgnoreCase) == 0) {
            throw new System.InvalidOperationException(StringTable2.Get(-582791190));
        }
        if (string.Compare(code, StringTable2.Get(-582791226), System.StringComparison.InvariantCultureIgnoreCase) == 0) {
            throw new System.InvalidOperationException(StringTable2.Get(-582791226));
        }
        throw new System.InvalidOperationException(StringTable2.Get(-582792687) + code + StringTable2.Get(-582797856));
    }

    /// <summary>
    /// The five named fields are serialized into one text body, which Request.Create combines with
    /// the id. The flag selects between two fixed strings; Post always passes true.
    /// </summary>
    internal static Request CreateRequest(int id, bool flag, string category, string action, string label, string payload) {
        using (DateTimeTicks writer = new DateTimeTicks(false)) {
            using (writer.Bind()) {
                writer.BindNamed(StringTable2.Get(-582810825), category);
                writer.BindNamed(StringTable2.Get(-582789789), action);
                writer.BindNamed(StringTable2.Get(-582800501), label);
                writer.BindNamed(StringTable2.Get(-582791204), flag ? StringTable2.Get(-582802248) : StringTable2.Get(-582791251));
                writer.BindNamed(StringTable2.Get(-582796314), payload);
            }
            return Request.Create(StringTable2.Get(-582791238), id, StringTable2.Get(-582790074), writer.ToString());
        }
    }
}
/// <summary>
/// The base class for event data which is dispatched by a <see cref="Session"/>
/// object.
/// </summary>
internal class SessionEventArgs : System.EventArgs {
    private Session session;

    /// <summary>
    /// Every event argument requires a non-null session as its source.
    /// </summary>
    internal SessionEventArgs(Session session) {
        if (session == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582808478));
        }
        SetSession(session);
    }
    /// <summary>
    /// Returns the session object which was the source of the event.
    /// </summary>
    /// <returns>The session object which was the source of the event.</returns>
    public Session GetSession() {
        return session;
    }
    private void SetSession(Session value) {
        session = value;
    }
}
/// <summary>
/// Has no state or members beyond a public parameterless constructor.
/// </summary>
internal sealed class SessionOptions {
    public SessionOptions() { }
}
/// <summary>
/// Encapsulates event data for events dispatched by a <see cref="Session"/> object.
/// </summary>
internal sealed class SessionDeviceChangedEventArgs : SessionEventArgs {
    private DeviceInfo previousDevice;
    private DeviceInfo currentDevice;

    /// <summary>
    /// The current device must not be null. SetDevice passes the device it stored, which is the new
    /// record when the given one was null or Freed.
    /// </summary>
    internal SessionDeviceChangedEventArgs(Session session, DeviceInfo previousDevice, DeviceInfo device)
        : base(session)
    {
        if (device == null) {
            throw new System.ArgumentNullException(StringTable2.Get(-582778953));
        }
        SetPreviousDevice(previousDevice);
        SetCurrentDevice(device);
    }
    /// <summary>
    /// Returns the previous device.
    /// </summary>
    /// <returns>The previous device.</returns>
    public DeviceInfo GetPreviousDevice() {
        return previousDevice;
    }
    /// <argument name="value">The previous device to set.</argument>
    private void SetPreviousDevice(DeviceInfo value) {
        previousDevice = value;
    }
    /// <summary>
    /// Returns the current device.
    /// </summary>
    /// <returns>The current device.</returns>
    public DeviceInfo GetCurrentDevice() {
        return currentDevice;
    }
    /// <argument name="value">The current device to set.</argument>
    private void SetCurrentDevice(DeviceInfo value) {
        currentDevice = value;
    }
    /// <summary>
    /// Reads the session's device at call time, which can differ from GetCurrentDevice if the
    /// device changed after the event was posted.
    /// </summary>
    public DeviceInfo GetSessionDevice() {
        return GetSession().GetDevice();
    }
}
