/*
 * Starts score requests and keeps a copy of the parameters of the current request. Each Load
 * overload validates its arguments, fills in a missing user or PackageInfo from the object
 * returned by Cancel(), builds a ServiceRequest and passes it to CancelOperation. OnStart copies
 * the request's key, user, index, length, segment, package and total into fields, or resets them
 * when no request is given. OnSucceeded raises Changed after the base handling, and the descriptor
 * methods only forward to the same Cancel() object.
 */
using System;

internal sealed class ScoreRequest : ControllerBase, INotifier, IQueryBuilder, IDataLoader {
    private CompositeKey game;
    private UserModel user;
    private uint index;
    private ulong length;
    private MediaSegment segment;
    private PackageInfo package;
    private ulong version;

    /// <summary>
    /// Raised by OnSucceeded through Raise&lt;IDataLoader&gt;, after base.OnSucceeded has run.
    /// </summary>
    public event EventHandler<ContextArgs<IDataLoader>> Changed;

    public ScoreRequest(WelmeVanPlatform platform) : base(platform) {
    }

    public CompositeKey Game() {
        return game;
    }

    /// <summary>
    /// The Assign overloads differ only by parameter type, so each call sets the field whose type
    /// matches its argument's static type.
    /// </summary>
    private void Assign(CompositeKey value) {
        game = value;
    }

    public UserModel User() {
        return user;
    }

    private void Assign(UserModel value) {
        user = value;
    }

    public uint Index() {
        return index;
    }

    private void Assign(uint value) {
        index = value;
    }

    public ulong Length() {
        return length;
    }

    private void Assign(ulong value) {
        length = value;
    }

    public MediaSegment Segment() {
        return segment;
    }

    private void Assign(MediaSegment value) {
        segment = value;
    }

    public PackageInfo Package() {
        return package;
    }

    private void Assign(PackageInfo value) {
        package = value;
    }

    public ulong GetVersion() {
        return version;
    }

    private void SetVersion(ulong value) {
        version = value;
    }

    /// <summary>
    /// The request is cast to ServiceRequest, so any other RequestBase type throws
    /// InvalidCastException. With no request, index is reset to uint.MaxValue, version to 0, and
    /// the key, user, segment and package to null.
    /// </summary>
    protected override void OnStart(RequestBase request, ApiError error) {
        if (request != null) {
            ServiceRequest serviceRequest = (ServiceRequest)request;
            Assign(serviceRequest.Request());
            Assign(serviceRequest.GetSession());
            Assign(serviceRequest.Index());
            Assign(serviceRequest.Length());
            Assign(serviceRequest.Binding());
            Assign(serviceRequest.Channel());
            // The version field takes the request's Total value.
            SetVersion(serviceRequest.Total());
            return;
        }

        Assign((CompositeKey)null);
        Assign((UserModel)null);
        Assign(uint.MaxValue);
        Assign((MediaSegment)null);
        Assign((PackageInfo)null);
        SetVersion(0ul);
    }

    protected override void OnSucceeded(ContextArgs<INotifier> args) {
        base.OnSucceeded(args);

        Raise<IDataLoader>(Changed);
    }

    public CompositeKey[] Descriptors() {
        return Cancel().GetDescriptors();
    }

    public CompositeKey ScoreDescriptor() {
        return Cancel().GetScoreDescriptor();
    }

    public CompositeKey Build2() {
        return Cancel().GetRankDescriptor();
    }

    public CompositeKey Build3() {
        return Cancel().GetTotalDescriptor();
    }

    public CompositeKey Build() {
        return Cancel().GetUserDescriptor();
    }

    public CompositeKey CreateDescriptor(LeaderboardId leaderboard) {
        return Cancel().CreateDescriptor(leaderboard);
    }

    public CompositeKey CreateDescriptor(LeaderboardId leaderboard, QueryOrder order, QueryOptions options) {
        return Cancel().CreateDescriptor(leaderboard, order, options);
    }

    /// <summary>
    /// Passes a null package, so the three-argument overload falls back to
    /// Cancel().GetRequestContext().
    /// </summary>
    public void Load(CompositeKey key, MediaSegment segment) {
        Load(key, segment, (PackageInfo)null);
    }

    public void Load(CompositeKey key, MediaSegment segment, PackageInfo package) {
        if (key == null) {
            throw new ArgumentNullException(StringTable2.art(-582804070));
        }

        if (segment == null) {
            throw new ArgumentNullException(StringTable2.art(-582805689));
        }

        // A segment without a Track is rejected with ArgumentOutOfRangeException rather than
        // ArgumentNullException.
        if (segment.Track() == null) {
            throw new ArgumentOutOfRangeException(StringTable2.art(-582805689));
        }

        if (package == null) {
            package = Cancel().GetRequestContext();
        }

        // The user here comes from the current session, because this overload takes no user
        // argument.
        ServiceRequest request = new ServiceRequest(package, Cancel().GetSession().GetUser(), key, segment, Cancel().GetConnection());
        CancelOperation(request);
    }

    /// <summary>
    /// The index overloads all end in the four-argument Load, passing null for each user or package
    /// not given.
    /// </summary>
    public void Load(CompositeKey key, uint index) {
        Load(key, (UserModel)null, index, (PackageInfo)null);
    }

    public void Load(CompositeKey key, uint index, PackageInfo package) {
        Load(key, (UserModel)null, index, package);
    }

    public void Load(CompositeKey key, UserModel user, uint index) {
        Load(key, user, index, (PackageInfo)null);
    }

    public void Load(CompositeKey key, UserModel user, uint index, PackageInfo package) {
        if (key == null) {
            throw new ArgumentNullException(StringTable2.art(-582804070));
        }

        // The index is checked by RangeChecker.CheckUIntRange before the user and package defaults
        // are resolved.
        RangeChecker.CheckUIntRange(index);
        // A null user means the session's own user.
        if (user == null) {
            user = Cancel().GetSession().GetUser();
        }

        if (package == null) {
            package = Cancel().GetRequestContext();
        }

        ServiceRequest request = new ServiceRequest(package, user, key, index, Cancel().GetConnection());
        CancelOperation(request);
    }
}
