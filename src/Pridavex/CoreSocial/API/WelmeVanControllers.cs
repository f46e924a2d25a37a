/*
 * Controllers here run server requests and turn their outcomes into events. The list controller
 * starts a document task for a resource and raises a stream-opened event on success. The abstract
 * purchase controller validates an option index, hands the purchase to a subclass, and checks a
 * payment record's state. Both build requests derived from RequestBase and pass them to the
 * inherited CancelOperation. RequestBase moves through JobState values: Execute checks
 * prerequisites and opens the connection channel under a lock on that channel, VisitNode turns a
 * response into success or failure, and Cancel2 cancels the request and its children.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
/// <summary>
/// Keeps the collections plus the source resource and key of the last started document task; Source
/// and Key are reset to null when OnStart receives no request.
/// </summary>
internal sealed class PaymentListController : ScopedItemBase, INotifier, IDisposableState, IStreamNotifier {
  /// <summary>
  /// Subscribers added through AddStreamOpenedHandler; in this class the list is raised only from
  /// OnSucceeded.
  /// </summary>
  private System.EventHandler<ContextArgs<IStreamNotifier>> streamOpened;

  private EntityCollection[] collections;

  private ResourceEntry source;

  private string key;

  /// <summary>
  /// Synchronized locks on the instance, so concurrent add and remove calls on this delegate field
  /// cannot overwrite each other's combined delegate.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void AddStreamOpenedHandler(System.EventHandler<ContextArgs<IStreamNotifier>> handler) {
    streamOpened += handler;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void RemoveStreamOpenedHandler(System.EventHandler<ContextArgs<IStreamNotifier>> handler) {
    streamOpened -= handler;
  }

  public PaymentListController(WelmeVanPlatform platform) : base(platform) {
  }

  public EntityCollection[] Collections {
    get {
      return collections;
    }
  }

  void SetCollections(EntityCollection[] value) {
    collections = value;
  }

  public ResourceEntry Source {
    get {
      return source;
    }
  }

  void SetSource(ResourceEntry value) {
    source = value;
  }

  public string Key {
    get {
      return key;
    }
  }

  void SetKey(string value) {
    key = value;
  }

  /// <summary>
  /// Returns the same array seen as NamedObject[] through array covariance; a null Collections
  /// array casts to null.
  /// </summary>
  protected sealed override NamedObject[] GetBindingItems() {
    return (NamedObject[])Collections;
  }

  /// <summary>
  /// Replaces Collections with an array built from the list by the base helper.
  /// </summary>
  protected sealed override void LoadBindings(System.Collections.IList items) {
    SetCollections(ScopedItemBase.ToArrayFromList<EntityCollection>(items));
  }

  /// <summary>
  /// Base handling runs first; a non-null request is then cast directly to DocumentTask, which
  /// throws InvalidCastException for any other request type.
  /// </summary>
  protected override void OnStart(RequestBase request, ApiError error) {
    base.OnStart(request, error);
    if (request != null) {
      DocumentTask task = (DocumentTask) request;
      SetSource(task.Source);
      SetKey(task.Key);
    } else {
      SetSource(null);
      SetKey(null);
    }
  }

  protected override void OnSucceeded(ContextArgs<INotifier> args) {
    base.OnSucceeded(args);
    this.Raise<IStreamNotifier>(streamOpened);
  }

  /// <summary>
  /// Overload that starts the task with no document key.
  /// </summary>
  public void WriteStream(ResourceEntry resource) {
    WriteStream(resource, (string) null);
  }

  /// <summary>
  /// Builds a DocumentTask from the resource, the session's user and device, the optional key and
  /// the platform connection, then passes it to the inherited CancelOperation; a null resource
  /// throws before any session lookup.
  /// </summary>
  public void WriteStream(ResourceEntry resource, string documentKey) {
    if (resource == null) {
      throw new System.ArgumentNullException(StringTable2.Get(-582808060));
    }
    DocumentTask task = new DocumentTask(resource, Platform.GetSession().GetUser(),
    Platform.GetSession().GetDevice(), documentKey, Platform.GetConnection());
    CancelOperation((RequestBase) task);
  }
}



internal abstract partial class PurchaseControllerBase : ControllerBase, INotifier, IPlayerNotifier {
  /// <summary>
  /// Three separate handler lists: succeeded is raised for a Booked record, failed for a Failed
  /// record, and unresolved for any other state, a missing record or a failed status request.
  /// </summary>
  private System.EventHandler<ContextArgs<IPlayerNotifier>> succeeded;

  private System.EventHandler<ContextArgs<IPlayerNotifier>> unresolved;

  private System.EventHandler<ContextArgs<IPlayerNotifier>> failed;

  /// <summary>
  /// Receives payment errors passed to RaiseError, wrapped in ResponseEventArgs3 built from this
  /// controller and the error.
  /// </summary>
  private System.EventHandler<ResponseEventArgs3> errorOccurred;

  private EntityCollection collection;

  private Money option;

  private ResourceEntry price;

  private PaymentRecord paymentRecord;

  protected abstract void ExecutePurchase(ResourceEntry resource, ConfigValue value, IChangeNotifier notifier);

  /// <summary>
  /// This pair adds to and removes from the succeeded list, raised for Booked records; the
  /// same-named overload below takes ResponseEventArgs3 handlers and manages the error list.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void AddPlayerStateChangedHandler(System.
  EventHandler<ContextArgs<IPlayerNotifier>> handler) {
    succeeded += handler;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void RemovePlayerStateChangedHandler(System.
  EventHandler<ContextArgs<IPlayerNotifier>> handler) {
    succeeded -= handler;
  }

  /// <summary>
  /// Handlers here go to the unresolved list.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void AddPlayerErrorHandler(System.
  EventHandler<ContextArgs<IPlayerNotifier>> handler) {
    unresolved += handler;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void RemovePlayerErrorHandler(System.
  EventHandler<ContextArgs<IPlayerNotifier>> handler) {
    unresolved -= handler;
  }

  /// <summary>
  /// Handlers here go to the failed list, raised for records in the Failed state.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void AddPlayerEndedHandler(System.
  EventHandler<ContextArgs<IPlayerNotifier>> handler) {
    failed += handler;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void RemovePlayerEndedHandler(System.
  EventHandler<ContextArgs<IPlayerNotifier>> handler) {
    failed -= handler;
  }

  /// <summary>
  /// Told apart from the earlier pair by handler type; these handlers receive RaiseError
  /// notifications.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void AddPlayerStateChangedHandler(System.EventHandler<ResponseEventArgs3> handler) {
    errorOccurred += handler;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void RemovePlayerStateChangedHandler(System.EventHandler<ResponseEventArgs3> handler) {
    errorOccurred -= handler;
  }

  /// <summary>
  /// The collection is required because Entity and Options read through it without null checks.
  /// </summary>
  protected PurchaseControllerBase(WelmeVanPlatform platform, EntityCollection entityCollection) : base(platform) {
    if (entityCollection == null) {
      throw new System.ArgumentNullException(StringTable2.Get(-582811326));
    }
    SetCollection(entityCollection);
  }

  public EntityCollection Collection {
    get {
      return collection;
    }
  }

  void SetCollection(EntityCollection value) {
    collection = value;
  }

  public SerializableEntity Entity {
    get {
      return Collection.Entity;
    }
  }

  public Money Option {
    get {
      return option;
    }
  }

  protected void SetOption(Money value) {
    option = value;
  }

  /// <summary>
  /// PlayMedia checks its index against this array's length.
  /// </summary>
  public Money[] Options {
    get {
      return Collection.Entries;
    }
  }

  public ResourceEntry Price {
    get {
      return price;
    }
  }

  protected void SetPrice(ResourceEntry value) {
    price = value;
  }

  public PaymentRecord GetRecord() {
    return paymentRecord;
  }

  protected void SetRecord(PaymentRecord value) {
    paymentRecord = value;
  }

  protected void RaiseSucceeded() {
    this.Raise<IPlayerNotifier>(succeeded);
  }

  protected void RaiseUnresolved() {
    this.Raise<IPlayerNotifier>(unresolved);
  }

  protected void RaiseFailed() {
    this.Raise<IPlayerNotifier>(failed);
  }

  /// <summary>
  /// Validates the arguments, then passes the selected option to the subclass's ExecutePurchase.
  /// For example, with 3 options index 2 is accepted, while 3 or -1 throws
  /// ArgumentOutOfRangeException. The notifier may be null only when RequiresNotifier is false.
  /// </summary>
  public void PlayMedia(ResourceEntry resource,
  int index, IChangeNotifier notifier) {
    if (resource == null) {
      throw new System.ArgumentNullException(StringTable2.Get(-582808060));
    }
    if (index < 0
    || index >= Options.Length) {
      throw new System.ArgumentOutOfRangeException(StringTable2.Get(-582783167), StringTable2.Get(-582783146));
    }
    if (notifier == null && RequiresNotifier) {
      throw new System.ArgumentNullException(StringTable2.Get(-582783218));
    }
    // The option is cast through object, so the call throws InvalidCastException unless the stored
    // option's runtime type is a ConfigValue.
    ExecutePurchase(resource, (ConfigValue) (object) Options[index], notifier);
  }

  /// <summary>
  /// Only Created, Pending and Booked records may be checked; a null record or one in any other
  /// state, such as Failed, throws InvalidOperationException.
  /// </summary>
  public void Start() {
    PaymentRecord current = GetRecord();
    if (current == null) {
      throw new System.InvalidOperationException(StringTable2.Get(-582783201));
    }
    if (current.GetState() != Pridavex.CoreSocial.API.
    Model.PaymentState.Created
    && current.GetState() != Pridavex.CoreSocial.API.
    Model.PaymentState.Pending
    && current.GetState() != Pridavex.CoreSocial.API.
    Model.PaymentState.Booked) {
      throw new System.InvalidOperationException(StringTable2.Get(-582783243));
    }
    ExecuteRequest(current);
  }

  /// <summary>
  /// Builds a status request for the record from the platform's game, user and connection, wires
  /// both handlers, and only then hands the request to CancelOperation.
  /// </summary>
  protected virtual void ExecuteRequest(PaymentRecord record) {
    if (record == null) {
      throw new System.ArgumentNullException(StringTable2.Get(-582811597));
    }
    ProjectHeaderRequest request = new ProjectHeaderRequest(Platform.GetGame(),
    Platform.GetUser(), record, Platform.GetConnection());
    // Success dispatches the returned state; a failed status request is reported as unresolved.
    request.AddSucceededHandler(new System.EventHandler<TaskStatusEventArgs>(OnRequestSucceeded));
    request.StateChanged += new System.EventHandler<TaskStatusEventArgs>(OnRequestStateChanged);
    CancelOperation((RequestBase) request);
  }

  /// <summary>
  /// Only the FinishedWithFailure transition is acted on here; success arrives through the separate
  /// succeeded handler.
  /// </summary>
  private void OnRequestStateChanged(object sender, TaskStatusEventArgs args) {
    if (args.GetStatus() == JobState.FinishedWithFailure) {
      RaiseUnresolved();
    }
  }

  /// <summary>
  /// If the sender's state is not a ProjectHeaderRequest, a null record is dispatched, which raises
  /// unresolved.
  /// </summary>
  private void OnRequestSucceeded(object sender, TaskStatusEventArgs args) {
    ProjectHeaderRequest request = args.GetState() as ProjectHeaderRequest;
    DispatchState(request != null ? request.GetResponseData() : (PaymentRecord) null);
  }

  /// <summary>
  /// Maps a record to exactly one event: Booked raises succeeded, Failed raises failed, and null or
  /// any other state, for example Pending, raises unresolved.
  /// </summary>
  protected void DispatchState(PaymentRecord record) {
    if (record == null) {
      RaiseUnresolved();
      return;
    }
    switch (record.GetState()) {
      case Pridavex.CoreSocial.API.Model.PaymentState.Booked:
        RaiseSucceeded();
        break;

      case Pridavex.CoreSocial.API.Model.PaymentState.Failed:
        RaiseFailed();
        break;

      default:
        RaiseUnresolved();
        break;
    }
  }

  /// <summary>
  /// Subclasses report payment errors through this method.
  /// </summary>
  protected void RaiseError(PaymentError error) {
    this.RaiseArgs<ResponseEventArgs3>(errorOccurred, new ResponseEventArgs3(this, error));
  }
}



/// <summary>
/// Base for server requests. It holds the job state, user, device, connection channel, error and
/// response id; writes the common parameters; interprets responses; and can own child requests
/// whose failure propagates to it.
/// </summary>
internal abstract class RequestBase : Element, IRecordNode {
  /// <summary>
  /// Taken from Element.instanceCount at construction and returned by GetHashCode, so the hash
  /// never changes afterwards.
  /// </summary>
  private readonly int hashCode;

  private JobState state;

  private System.Collections.
  Generic.IList<IRecordNode> children;

  private readonly UserModel user;

  private DeviceInfo endpoint;

  /// <summary>
  /// Success handlers run at most once: SetState clears this list after raising it for
  /// FinishedWithSuccess.
  /// </summary>
  private System.EventHandler<TaskStatusEventArgs> succeeded;

  private System.EventHandler<TaskStatusEventArgs> stateChanged;

  /// <summary>
  /// Receives a SessionWrapper on every state change, before the StateChanged subscribers run.
  /// </summary>
  private System.EventHandler<SessionWrapper> tracked;

  private IConnectionChannel executor;

  private IChangeTracker observer;

  private bool prepared;

  private bool retryable;

  private ApiError error;

  private string identifier;

  private string responseId;

  private IRecordNode parent;

  private string name;

  protected abstract void WriteCustomData(ICommandSession session);

  protected abstract void PrepareRequest();

  protected abstract void HandleCustomResponse(ResponseMessage message);

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void AddSucceededHandler(System.EventHandler<TaskStatusEventArgs> handler) {
    succeeded += handler;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void RemoveSucceededHandler(System.EventHandler<TaskStatusEventArgs> handler) {
    succeeded -= handler;
  }

  public event System.EventHandler<TaskStatusEventArgs> StateChanged {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {
      stateChanged += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {
      stateChanged -= value;
    }
  }

  /// <summary>
  /// This overload of AddSucceededHandler is chosen by handler type; it subscribes to every state
  /// change, not only to success.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void AddSucceededHandler(System.EventHandler<SessionWrapper> handler) {
    tracked += handler;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void RemoveSucceededHandler(System.EventHandler<SessionWrapper> handler) {
    tracked -= handler;
  }

  /// <summary>
  /// The connection is mandatory because execution, cancellation and session lookups all go through
  /// it. A new request starts in Waiting, marked prepared, with its runtime type name as Name.
  /// </summary>
  public RequestBase(string requestName, UserModel requestUser,
  DeviceInfo requestEndpoint, IConnectionChannel connection) : base(requestName, (string) null, (string) null) {
    if (connection == null) {
      throw new System.ArgumentNullException(StringTable2.Get(-582796500));
    }
    hashCode = (int) Element.instanceCount;
    state = JobState.Waiting;
    SetExecutor(connection);
    user = requestUser;
    endpoint = requestEndpoint;
    SetIdentifier(StringTable2.Get(-582786823));
    SetTypeName(GetType().Name);
    SetPrepared(true);
  }

  public RequestBase(UserModel requestUser,
  IConnectionChannel connection) : this((string) null, requestUser, (DeviceInfo)
  null, connection) {
  }

  public RequestBase(UserModel requestUser, DeviceInfo requestEndpoint,
  IConnectionChannel connection) : this((string) null, requestUser, requestEndpoint, connection) {
  }

  public override int GetHashCode() {
    return hashCode;
  }

  /// <summary>
  /// Each block runs only when its flag is unset: the common parameters when HasSecond is false,
  /// and the subclass data when HasFirst is false.
  /// </summary>
  protected override void WriteExtra(ICommandSession session) {
    if (!HasSecond()) {
      ((IKeyedBinder) session).UnbindNamed(StringTable2.Get(-582798352));
      WriteParameters(session);
    }
    if (!HasFirst()) {
      ((IKeyedBinder) session).UnbindNamed(StringTable2.Get(-582796314));
      WriteCustomData(session);
    }
  }

  /// <summary>
  /// Binds the client id and identifier inside a bound scope that is disposed at the end; session
  /// extensions are bound only when there is at least one.
  /// </summary>
  protected virtual void WriteParameters(
  ICommandSession session) {
    using (((IParameterBinder) session).Bind()) {
      ((IKeyedBinder) session).BindNamed(StringTable2.
      Get(-582803437), GetExecutor().ClientId);
      ((IKeyedBinder) session).BindNamed(StringTable2.
      Get(-582811404), GetIdentifier());
      if (GetExecutor().Session.GetExtensions().
      Length > 0) {
        ((IKeyedBinder) session).UnbindNamed(StringTable2.
        Get(-582785921));
        ((IParameterBinder) session).Bind((System.
        Collections.IEnumerable) GetExecutor().Session.
        GetExtensions());
      }
    }
  }

  /// <summary>
  /// The start is always written and the length only when non-zero; for example, a range starting
  /// at 100 with length 0 writes only the start.
  /// </summary>
  protected void WriteHeader(ICommandSession session, LongRange range) {
    if (range == (LongRange)null) {
      throw new System.ArgumentNullException(StringTable2.Get(-582786694));
    }
    ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582786284),
    range.Start);
    if (range.Length > 0u) {
      ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582780525),
      range.Length);
    }
  }

  public IConnectionChannel GetExecutor() {
    return executor;
  }

  void SetExecutor(IConnectionChannel value) {
    executor = value;
  }

  public IChangeTracker GetObserver() {
    return observer;
  }

  public void SetObserver(IChangeTracker value) {
    observer = value;
  }

  public bool IsPrepared() {
    return prepared;
  }

  public void SetPrepared(bool value) {
    prepared = value;
  }

  public bool IsRetryable() {
    return retryable;
  }

  public void SetRetryable(bool value) {
    retryable = value;
  }

  /// <summary>
  /// For a verified user, returns the current user from the executor's session instead of the one
  /// captured at construction; an unverified or null user is returned as is.
  /// </summary>
  public UserModel GetSession() {
    if (user != null && user.GetIsVerified()) {
      return GetExecutor().Session.GetUser();
    }
    return user;
  }

  /// <summary>
  /// For an active device, returns the session's current device; an inactive or null endpoint is
  /// returned as stored.
  /// </summary>
  public DeviceInfo GetEndpoint() {
    if (endpoint != null && endpoint.IsActive()) {
      return GetExecutor().Session.GetDevice();
    }
    return endpoint;
  }

  protected void SetEndpoint(DeviceInfo value) {
    endpoint = value;
  }

  public ApiError GetError() {
    return error;
  }

  protected void SetError(ApiError value) {
    error = value;
  }

  public string GetIdentifier() {
    return identifier;
  }

  protected void SetIdentifier(string value) {
    identifier = value;
  }

  protected FieldTypeRegistry GetConfiguration() {
    return GetExecutor().Session.GetFieldTypeRegistry();
  }

  public string GetResponseId() {
    return responseId;
  }

  void SetResponseId(string value) {
    responseId = value;
  }

  /// <summary>
  /// Ignores responses once the request has finished. Otherwise it records the response id header
  /// and turns a name mismatch into an error. Retryable requests then let ParseResponse choose the
  /// next step, and others use ProcessResponseWithError. An exception in either step or in
  /// HandleCustomResponse becomes the error, with FinishedWithFailure.
  /// </summary>
  public override void VisitNode(ResponseMessage message) {
    if (State == JobState.FinishedWithCancel
    || State == JobState.FinishedWithFailure
    || State == JobState.FinishedWithSuccess) {
      return;
    }
    // A response without headers leaves the response id null.
    SetResponseId(message.GetHeaders() != null ? message.GetHeaders().Find(StringTable2.
    Get(-582785962), (string) null).GetValue() : null);
    CallResult result = new CallResult(message);
    // A successful response whose name differs from this request's name, ignoring case, becomes an
    // error result; a request with no name skips this check.
    if (!result.IsError() && GetName() != null && string.
    Compare(GetName(), message.GetName(), System.StringComparison.InvariantCultureIgnoreCase) != 0) {
      result = new CallResult(result.Url, StringTable2.Get(-582786007), ResultCode.InvalidServerOperation,
      ErrorCode.MandatoryParamValueNotAllowed);
    }
    if (result.IsError()) {
      StepResult step;
      if (IsRetryable()) {
        try {
          step = ParseResponse(message, ref result);
        } catch (System.Exception ex) {
          SetError(new ApiError(ex));
          SetState(JobState.FinishedWithFailure);
          return;
        }
      } else {
        try {
          step = ProcessResponseWithError(message, ref result);
        } catch (System.Exception ex) {
          SetError(new ApiError(ex));
          SetState(JobState.FinishedWithFailure);
          return;
        }
      }
      // Continue falls through to HandleCustomResponse even though the result was an error.
      switch (step) {
        case StepResult.Continue:
          break;

        case StepResult.FinishWithFailure:
          SetError((ApiError) result);
          SetState(JobState.FinishedWithFailure);
          return;

        case StepResult.FinishWithSuccess:
          SetState(JobState.FinishedWithSuccess);
          return;

        // Any other step value is reported with its name appended to the message.
        default:
          SetError(new ApiError((System.
          Exception) new System.InvalidOperationException(StringTable2.
                                                     Get(-582788098) + step)));
          SetState(JobState.FinishedWithFailure);
          return;
      }
    }
    try {
      HandleCustomResponse(message);
    } catch (System.Exception ex) {
      SetError(new ApiError(ex));
      SetState(JobState.FinishedWithFailure);
    }
  }

  /// <summary>
  /// Default for requests that are not retryable: any error response fails the request, with the
  /// CallResult as the error.
  /// </summary>
  protected virtual StepResult ProcessResponseWithError(
  ResponseMessage message, ref CallResult result) {
    return StepResult.FinishWithFailure;
  }

  /// <summary>
  /// Default for retryable requests: the result is cleared and the request succeeds without calling
  /// HandleCustomResponse.
  /// </summary>
  protected virtual StepResult ParseResponse(
  ResponseMessage message, ref CallResult result) {
    result = null;
    return StepResult.FinishWithSuccess;
  }

  /// <summary>
  /// Transport failure: an error that is already set is kept; otherwise one is built from the
  /// event's message.
  /// </summary>
  public override void VisitResponse(ResponseEventArgs args) {
    if (GetError() == null) {
      SetError(new ApiError(args.GetErrorMessage(), ResultCode.RequestServerUnavailable));
    }
    SetState(JobState.FinishedWithFailure);
  }

  /// <summary>
  /// Marks the failure as not handled and fails the request, keeping any earlier error.
  /// </summary>
  public virtual void HandleSessionError(OperationFailure failure) {
    failure.SetHandled(false);
    if (GetError() == null) {
      SetError(new ApiError(StringTable2.Get(-582788166), ResultCode.InvalidServerConnection,
      ErrorCode.ClientInternalError));
    }
    SetState(JobState.FinishedWithFailure);
  }

  public bool IsAsynchronous {
    get {
      return true;
    }
  }

  public JobState State {
    get {
      return state;
    }
  }

  /// <summary>
  /// Does nothing when the state is unchanged, so events fire once per real transition. The order
  /// is tracker Track, tracked handlers, StateChanged, succeeded (on success only), then tracker
  /// Complete.
  /// </summary>
  [DebuggerStepThrough]
  protected void SetState(JobState value) {
    if (state != value) {
      state = value;
      SessionWrapper wrapper = new SessionWrapper(this);
      IChangeTracker tracker = GetObserver();
      if (tracker != null) {
        tracker.Track(this, wrapper);
      }
      EventRaiser.Raise<SessionWrapper>(tracked, this, wrapper);
      EventRaiser.Raise<TaskStatusEventArgs>(stateChanged, this, new TaskStatusEventArgs(this));
      if (state == JobState.FinishedWithSuccess) {
        EventRaiser.Raise<TaskStatusEventArgs>(succeeded, this, new TaskStatusEventArgs(this));
        succeeded = (System.EventHandler<TaskStatusEventArgs>) null;
      }
      if (tracker != null) {
        tracker.Complete(this, wrapper);
      }
    }
  }

  public string StateName {
    get {
      return State.ToString();
    }
  }

  public IRecordNode Parent {
    get {
      return parent;
    }
    set {
      parent = value;
    }
  }

  public string Name {
    get {
      return name;
    }
  }

  protected void SetTypeName(string value) {
    name = value;
  }

  public System.Collections.
  Generic.IEnumerable<IRecordNode> Children {
    get {
      return children;
    }
  }

  /// <summary>
  /// Duplicates are ignored. The parent subscribes to the child's StateChanged, so a child that
  /// ends in anything but success passes its state onto this request, and its error too if this
  /// request has none.
  /// </summary>
  public void AddChild(IRecordNode child) {
    if (children == null) {
      children = new System.Collections.
      Generic.List<IRecordNode>();
    }
    if (!children.Contains(child)) {
      children.Add(child);
      child.StateChanged += new System.
      EventHandler<TaskStatusEventArgs>(OnFinished);
      child.Parent = this;
    }
  }

  /// <summary>
  /// An index at or past the end appends; a negative index is left to List.Insert, which throws
  /// ArgumentOutOfRangeException.
  /// </summary>
  public void InsertChild(int index, IRecordNode child) {
    if (children == null) {
      children = new System.Collections.
      Generic.List<IRecordNode>();
    }
    if (!children.Contains(child)) {
      if (index >= children.Count) {
        children.Add(child);
      } else {
        children.Insert(index, child);
      }
      child.StateChanged += new System.
      EventHandler<TaskStatusEventArgs>(OnFinished);
      child.Parent = this;
    }
  }

  /// <summary>
  /// A child that is not in the list still has the handler removed and its Parent cleared.
  /// </summary>
  public void RemoveChild(IRecordNode child) {
    if (children != null) {
      child.StateChanged -= new System.
      EventHandler<TaskStatusEventArgs>(OnFinished);
      children.Remove(child);
      child.Parent = null;
    }
  }

  /// <summary>
  /// Returns failure without setting an error when the name is empty or the channel is
  /// disconnected; Execute then supplies a generic error. A session user without a name throws
  /// instead.
  /// </summary>
  protected virtual StepResult CheckPrerequisites() {
    if (string.IsNullOrEmpty(GetName()) || !GetExecutor().IsConnected) {
      return StepResult.FinishWithFailure;
    }
    if (GetSession() != null && !GetSession().HasName()) {
      throw new System.InvalidOperationException(StringTable2.Get(-582795436));
    }
    return StepResult.Continue;
  }

  /// <summary>
  /// A request already in Cancelling is skipped, and PrepareRequest runs before the checks. The
  /// final state test and the move to Executing happen under the channel lock that Cancel2 also
  /// takes, so a cancel cannot fall between that test and opening the channel.
  /// </summary>
  public virtual void Execute(
  IListManager manager) {
    if (State
    == JobState.Cancelling) {
      return;
    }
    PrepareRequest();
    StepResult step = CheckPrerequisites();
    if (step == StepResult.FinishWithFailure) {
      if (GetError() == null) {
        SetError(new ApiError(StringTable2.Get(-582788230), ResultCode.InvalidServerRequest, ErrorCode.ClientInternalError));
      }
      SetState(JobState.FinishedWithFailure);
      return;
    } else if (step == StepResult.FinishWithSuccess) {
      SetState(JobState.FinishedWithSuccess);
      return;
    }
    lock (GetExecutor()) {
      if (State != JobState.Cancelling
      && State != JobState.FinishedWithCancel) {
        SetState(JobState.Executing);
        RunExecutor();
      }
    }
  }

  protected virtual void RunExecutor() {
    GetExecutor().Open(this, IsAsynchronous);
  }

  /// <summary>
  /// Finished or already cancelling requests are left untouched. Otherwise the request moves to
  /// Cancelling, cancels the channel if it was executing, and cancels its children after detaching
  /// from them, so their state changes are not passed back through OnFinished. Outside the lock the
  /// reason becomes the error; a RequestCancelled category ends in FinishedWithCancel, and anything
  /// else, including a null reason, ends in FinishedWithFailure.
  /// </summary>
  public void Cancel2(object reason) {
    lock (GetExecutor()) {
      if (State
      == JobState.Cancelling
      || State
      == JobState.FinishedWithCancel
      || State
      == JobState.FinishedWithFailure
      || State
      == JobState.FinishedWithSuccess) {
        return;
      }
      // The Executing state is read before Cancelling is set, so a running operation is cancelled
      // on the executor.
      bool wasExecuting = State == JobState.Executing;
      SetState(JobState.Cancelling);
      if (wasExecuting) {
        GetExecutor().Cancel();
      }
      if (children != null) {
        foreach (IRecordNode child in children) {
          child.StateChanged -= new System.
          EventHandler<TaskStatusEventArgs>(OnFinished);
          child.Cancel2(reason);
        }
      }
    }
    SetError((ApiError) reason);
    SetState(null != GetError()
         && GetError().GetCategory() == ResultCode.RequestCancelled ? JobState.FinishedWithCancel : JobState.FinishedWithFailure);
  }

  /// <summary>
  /// Only finished children are acted on: the handler detaches itself, and a child's success leaves
  /// the parent's state unchanged.
  /// </summary>
  protected virtual void OnFinished(
  object sender, TaskStatusEventArgs args) {
    if (args.IsFinished()) {
      args.GetState().StateChanged -= new System.
      EventHandler<TaskStatusEventArgs>(OnFinished);
      if (args.GetStatus() != JobState.FinishedWithSuccess) {
        if (GetError() == null) {
          RequestBase child = args.GetState() as RequestBase;
          if (null != child) {
            SetError(child.GetError());
          }
        }
        SetState(args.GetStatus());
      }
    }
  }
}
