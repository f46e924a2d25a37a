/*
 * Creates score segments for the session user and submits them. The ScheduleAt overloads only
 * build a MediaSegment. Run validates the segment and starts a DeviceRegistrationOperation through
 * the inherited CancelOperation. OnStart records the operation's response score, or the submitted
 * one when there is no response, along with its context. Success raises Completed, which
 * ScoreAdapter waits on. A submission in the platform's own context that fails or is cancelled is
 * handed to the sync service.
 */
using System;

internal sealed class ScoreReporter : ControllerBase, INotifier, IScheduler, IJobRunner
{
    public ScoreReporter(WelmeVanPlatform aPlatform) : base(aPlatform)
    {
    }

    public event EventHandler<ContextArgs<IJobRunner>> Completed;

    public MediaSegment Score
    {
        get { return score; }
    }

    private void SetScore(MediaSegment aScore)
    {
        score = aScore;
    }

    /// <summary>
    /// Null when no score is recorded, otherwise the score's user.
    /// </summary>
    public UserModel User
    {
        get
        {
            if (Score == null)
            {
                return null;
            }

            return Score.Track();
        }
    }

    public PackageInfo Environment
    {
        get { return environment; }
    }

    private void SetEnvironment(PackageInfo aEnvironment)
    {
        environment = aEnvironment;
    }

    protected override void OnStart(RequestBase aRequest, ApiError aError)
    {
        if (aRequest != null)
        {
            DeviceRegistrationOperation operation = (DeviceRegistrationOperation)aRequest;
            // The response is preferred, so ScoreAdapter reads its rank from the returned segment
            // when there is one.
            SetScore(operation.GetResponse() ?? operation.GetRequest());
            SetEnvironment(operation.GetSession2());
            return;
        }

        SetScore(null);
        SetEnvironment(null);
    }

    protected override void OnSucceeded(ContextArgs<INotifier> aArgs)
    {
        base.OnSucceeded(aArgs);
        Raise<IJobRunner>(Completed);
    }

    /// <summary>
    /// The overloads fill defaults (minor result 0, level 0, no context) and convert TimeSpans to
    /// seconds, so 90 seconds becomes 90.0.
    /// </summary>
    public MediaSegment ScheduleAt(double aResult, uint aMode)
    {
        return ScheduleAt(aResult, 0d, aMode, 0u, null);
    }

    public MediaSegment ScheduleAt(double aResult, uint aMode, StructuredData aContext)
    {
        return ScheduleAt(aResult, 0d, aMode, 0u, aContext);
    }

    public MediaSegment ScheduleAt(double aResult, double aMinorResult, uint aMode)
    {
        return ScheduleAt(aResult, aMinorResult, aMode, 0u, null);
    }

    public MediaSegment ScheduleAt(double aResult, double aMinorResult, uint aMode, uint aLevel, StructuredData aContext)
    {
        // Range checks on results, mode and level run before the segment is built.
        RangeChecker.CheckDoubleUIntRangePair(aResult, aMinorResult, aMode, aLevel);
        // The segment has no id and SourceId 0. ScoreAdapter therefore reports rank -1 for it, and
        // ScoreLoader's range overloads reject it as an anchor.
        return new MediaSegment((string)null, Platform.GetSession().GetUser(), 0ul, aResult, aMinorResult, aMode, aLevel, aContext);
    }

    public MediaSegment ScheduleAt(TimeSpan aResult, uint aMode)
    {
        return ScheduleAt(aResult.TotalSeconds, aMode);
    }

    public MediaSegment ScheduleAt(TimeSpan aResult, uint aMode, StructuredData aContext)
    {
        return ScheduleAt(aResult.TotalSeconds, aMode, aContext);
    }

    public MediaSegment ScheduleAt(TimeSpan aResult, double aMinorResult, uint aMode)
    {
        return ScheduleAt(aResult.TotalSeconds, aMinorResult, aMode);
    }

    public MediaSegment ScheduleAt(double aResult, TimeSpan aMinorResult, uint aMode, uint aLevel, StructuredData aContext)
    {
        return ScheduleAt(aResult, aMinorResult.TotalSeconds, aMode, aLevel, aContext);
    }

    public void Run(MediaSegment aScore)
    {
        Run(aScore, null);
    }

    public void Run(MediaSegment aScore, PackageInfo aContext)
    {
        if (aScore == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582805689));
        }

        // The score needs a user, and that user must be verified, before anything is sent.
        if (aScore.Track() == null)
        {
            throw new ArgumentException(StringTable2.Get(-582788434));
        }

        if (!aScore.Track().GetIsVerified())
        {
            throw new ArgumentException(StringTable2.Get(-582788848));
        }

        if (aContext == null)
        {
            aContext = Platform.GetRequestContext();
        }

        DeviceRegistrationOperation operation = new DeviceRegistrationOperation(aContext, Platform.GetSession().GetGame(), aScore, Platform.GetConnection());
        // The operation is marked completed only when the context's id matches the platform's
        // request context, which is the default when none is passed.
        operation.SetCompleted(aContext.NameEquals(Platform.GetRequestContext().Id));
        operation.StateChanged += OnOperationStateChanged;
        CancelOperation(operation);
    }

    /// <summary>
    /// Runs once when the operation finishes, then detaches. Only cancelled or failed operations
    /// marked completed are enqueued for later sync. A success, or a submission in another context,
    /// is not enqueued here.
    /// </summary>
    private void OnOperationStateChanged(object aSender, TaskStatusEventArgs aArgs)
    {
        if (aArgs.IsFinished())
        {
            aArgs.GetState().StateChanged -= OnOperationStateChanged;

            if (aArgs.GetStatus() == JobState.FinishedWithCancel || aArgs.GetStatus() == JobState.FinishedWithFailure)
            {
                DeviceRegistrationOperation operation = aArgs.GetState() as DeviceRegistrationOperation;
                if (operation != null && operation.IsCompleted())
                {
                    Platform.GetSyncService().Enqueue(operation.GetRequest());
                }
            }
        }
    }

    private MediaSegment score;

    private PackageInfo environment;
}
