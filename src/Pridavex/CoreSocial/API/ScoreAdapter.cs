/*
 * Adapts a leaderboard score to Unity's IScore, either by wrapping an existing MediaSegment or by
 * holding a bare value for a new report. On first use, ReportScore builds a segment from the value
 * and the leaderboard and hands it to the photo service's job runner. When the job completes, the
 * adapter takes the runner's resulting score and rank. rank is zero-based, with -1 meaning none,
 * and is derived from the segment's SourceId.
 */
using System;
using UnityEngine.SocialPlatforms;

internal sealed class ScoreAdapter : PlatformObject, IScore
{
    internal ScoreAdapter(WelmeVanPlatform aPlatform, MediaSegment aScore, bool aWritable, string aLeaderboardId)
        : base(aPlatform)
    {
        if (aScore == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582805689));
        }

        // The value is the segment's StartSeconds truncated toward zero, and rank is SourceId
        // minus one: SourceId 5 gives rank 4, and SourceId 0 gives -1.
        value = (long)aScore.StartSeconds();
        SetRank((int)aScore.SourceId() - 1);
        pendingScore = aScore;
        boardId = aLeaderboardId;
        isWritable = aWritable;
    }

    internal ScoreAdapter(WelmeVanPlatform aPlatform, long aValue, string aLeaderboardId)
        : base(aPlatform)
    {
        value = aValue;
        // A bare value has no rank until a report completes.
        SetRank(-1);
        boardId = aLeaderboardId;
        isWritable = true;
    }

    public void ReportScore(Action<bool> aHandler)
    {
        if (!isWritable)
        {
            throw new InvalidOperationException(StringTable2.Get(-582792116));
        }

        IJobRunner reporter = GetPlatform().GetPhotoService();

        if (pendingScore == null)
        {
            // Only a value-only adapter reaches this lookup, and an unknown leaderboard id throws
            // before anything is sent.
            LeaderboardQuery leaderboard = GetPlatform().FindLeaderboard(leaderboardID);
            if (leaderboard == null)
            {
                throw new InvalidOperationException(string.Concat(StringTable2.Get(-582792143), leaderboardID ?? StringTable2.Get(-582791869), StringTable2.Get(-582797856)));
            }

            // The long value is widened to double and scheduled with the board's id value in the
            // mode position.
            pendingScore = ((IScheduler)reporter).ScheduleAt((double)value, leaderboard.GetBoardIdValue());
        }

        ((INotifier)reporter).Tag = aHandler;
        // The same failure handler covers both progress and status notifications, and the callback
        // lives in the runner's Tag.
        reporter.Completed += OnRequestDidSucceed;
        reporter.AddProgressChangedHandler(OnRequestDidFail);
        ((INotifier)reporter).AddStatusChangedHandler(OnRequestDidFail);
        reporter.Run(pendingScore);
    }

    private void OnRequestFinished(IJobRunner aRequestController, bool aSucceeded)
    {
        Action<bool> handler = (Action<bool>)((INotifier)aRequestController).Tag;
        aRequestController.Completed -= OnRequestDidSucceed;
        aRequestController.RemoveProgressChangedHandler(OnRequestDidFail);
        aRequestController.RemoveStatusChangedHandler(OnRequestDidFail);

        // Rank comes from the runner's score: SourceId 3 yields 2, while a missing score or
        // SourceId 0 yields -1, even after a success.
        SetRank(aRequestController.Score != null && aRequestController.Score.SourceId() > 0ul ? (int)aRequestController.Score.SourceId() - 1 : -1);

        if (aRequestController.Score != null)
        {
            // Keeping the returned score lets formattedValue and userID reflect the reported
            // result.
            pendingScore = aRequestController.Score;
        }

        if (handler != null)
        {
            handler(aSucceeded);
        }
    }

    private void OnRequestDidSucceed(object aSender, ContextArgs<IJobRunner> aArgs)
    {
        OnRequestFinished(aArgs.Item(), true);
    }

    private void OnRequestDidFail(object aSender, ContextArgs<INotifier> aArgs)
    {
        OnRequestFinished(aArgs.Item() as IJobRunner, false);
    }

    public string leaderboardID
    {
        get { return boardId; }
        set
        {
            if (isWritable)
            {
                // Only writable adapters accept a new id, and it is verified before being stored.
                GetPlatform().VerifyLeaderboardId(value);
                boardId = value;
                return;
            }

            throw new InvalidOperationException("Cannot change the leaderboardID of an existing object");
        }
    }
    public long value { get { return scoreValue; } set { scoreValue = value; } }

    /// <summary>
    /// No timestamp is tracked, so date is always DateTime.MinValue.
    /// </summary>
    public DateTime date { get { return DateTime.MinValue; } }
    public string formattedValue
    {
        get
        {
            // This is null until a segment exists, so ToString also returns null for a value-only
            // adapter that has not reported.
            if (pendingScore == null)
            {
                return null;
            }

            return GetPlatform().GetRequestContext().Package().FormatScore(pendingScore);
        }
    }
    public string userID
    {
        get
        {
            // Prefers the id of the segment's user, and falls back to the session user when there
            // is no segment or its id is empty.
            if (pendingScore != null && !string.IsNullOrEmpty(pendingScore.Track().Id))
            {
                return pendingScore.Track().Id;
            }

            return GetPlatform().GetSession().GetUser().Id;
        }
    }
    public int rank { get { return rankValue; } }
    private void SetRank(int aRank) { rankValue = aRank; }
    internal bool HasRank() { return (rank >= 0); }

    public override string ToString()
    {
        return formattedValue;
    }

    private MediaSegment pendingScore;

    private string boardId;

    private bool isWritable;

    private long scoreValue;

    private int rankValue;
}
