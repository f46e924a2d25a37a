/*
 * Loads pages of leaderboard scores. Every Save overload ends in a PagedItemList request passed to
 * the inherited CancelOperation. The range overloads build that request directly through
 * LoadRange, and the rank overload converts a 1-based rank into a range. The user and score
 * overloads attach a child ServiceRequest, and when that child finishes it moves the list's cursor
 * to the found rank. When a request starts, OnStart copies its leaderboard, user score and page
 * index into this object. Fetched items arrive through LoadBindings, and success raises Saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ScoreLoader : RangedRequest, INotifier, IDisposableState, IEventSource, IQueryBuilder, IEntityStore
{
    public ScoreLoader(WelmeVanPlatform aPlatform) : base(aPlatform)
    {
    }

    /// <summary>
    /// Backing delegate for Saved, raised by OnSucceeded.
    /// </summary>
    private EventHandler<ContextArgs<IEntityStore>> Loaded;

    public event EventHandler<ContextArgs<IEntityStore>> Saved
    {
        // The Synchronized accessors lock on this instance while the delegate is combined or
        // removed.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add { Loaded += value; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove { Loaded -= value; }
    }

    /// <summary>
    /// The IQueryBuilder members forward straight to the platform.
    /// </summary>
    CompositeKey[] IQueryBuilder.GetLeaderboards()
    {
        return Platform.GetLeaderboards();
    }

    CompositeKey IQueryBuilder.GetDefaultLeaderboard()
    {
        return Platform.GetDefaultLeaderboard();
    }

    CompositeKey IQueryBuilder.Build2()
    {
        return Platform.BuildLeaderboard2();
    }

    CompositeKey IQueryBuilder.Build3()
    {
        return Platform.BuildLeaderboard3();
    }

    CompositeKey IQueryBuilder.Build()
    {
        return Platform.BuildLeaderboard();
    }

    CompositeKey IQueryBuilder.GetLeaderboard(LeaderboardId aId)
    {
        return Platform.GetLeaderboard(aId);
    }

    CompositeKey IQueryBuilder.GetLeaderboard(LeaderboardId aId, QueryOrder aOrder, QueryOptions aOptions)
    {
        return Platform.GetLeaderboard(aId, aOrder, aOptions);
    }

    public CompositeKey Leaderboard
    {
        get { return leaderboard; }
    }

    private void SetLeaderboard(CompositeKey aLeaderboard)
    {
        leaderboard = aLeaderboard;
    }

    public MediaSegment[] Scores
    {
        get { return scores; }
    }

    private void SetScores(MediaSegment[] aScores)
    {
        scores = aScores;
    }

    /// <summary>
    /// Scores serve as the base class's bound items, and LoadBindings refills them from the fetched
    /// list.
    /// </summary>
    protected override NamedObject[] GetBindingItems()
    {
        return Scores;
    }

    public MediaSegment UserScore
    {
        get { return userScore; }
    }

    private void SetUserScore(MediaSegment aScore)
    {
        userScore = aScore;
    }

    public uint Rank
    {
        get { return rank; }
    }

    private void SetRank(uint aRank)
    {
        rank = aRank;
    }

    protected override void LoadBindings(IList aList)
    {
        SetScores(ScopedItemBase.ToArrayFromList<MediaSegment>(aList));
    }

    /// <summary>
    /// A non-null request must be a PagedItemList, otherwise the cast throws. With no request the
    /// state resets, and uint.MaxValue marks the rank as unset.
    /// </summary>
    protected override void OnStart(RequestBase aRequest, ApiError aError)
    {
        base.OnStart(aRequest, aError);

        if (aRequest != null)
        {
            PagedItemList list = (PagedItemList)aRequest;
            SetLeaderboard((CompositeKey)list.Filter());
            SetUserScore(list.GetLastEntry());
            // The page index is stored as Rank, and StartLoadWithRange later passes it in the mode
            // position.
            SetRank(list.GetPageIndex());
        }
        else
        {
            SetLeaderboard(null);
            SetUserScore(null);
            SetRank(uint.MaxValue);
        }
    }

    protected override void OnSucceeded(ContextArgs<INotifier> aArgs)
    {
        base.OnSucceeded(aArgs);
        Raise<IEntityStore>(Loaded);
    }

    /// <summary>
    /// Reloads another range of the same query. With a user score, its StartIndex and its user are
    /// reused. Otherwise the stored Rank stands in for the mode and the inherited SecondaryInput
    /// for the user.
    /// </summary>
    protected override void StartLoadWithRange(LongRange aRange)
    {
        if (UserScore != null)
        {
            LoadRange(Leaderboard, aRange, UserScore.StartIndex(), UserScore, UserScore.Track(), PrimaryInput);
            return;
        }

        LoadRange(Leaderboard, aRange, Rank, null, SecondaryInput, PrimaryInput);
    }

    public void Save(CompositeKey aLeaderboard, LongRange aRange)
    {
        LoadRange(aLeaderboard, aRange, 0u, null, null, null);
    }

    public void Save(CompositeKey aLeaderboard, LongRange aRange, MediaSegment aScore)
    {
        // The range overloads differ only in the mode, anchoring score and context they pass. A
        // score's StartIndex becomes the mode and its user becomes the requesting user, while a
        // null score means mode 0.
        LoadRange(aLeaderboard, aRange, (uint)(aScore != null ? (int)aScore.StartIndex() : 0), aScore, aScore != null ? aScore.Track() : null, null);
    }

    public void Save(CompositeKey aLeaderboard, LongRange aRange, uint aMode)
    {
        LoadRange(aLeaderboard, aRange, aMode, null, null, null);
    }

    public void Save(CompositeKey aLeaderboard, LongRange aRange, uint aMode, PackageInfo aContext)
    {
        LoadRange(aLeaderboard, aRange, aMode, null, null, aContext);
    }

    public void Save(CompositeKey aLeaderboard, LongRange aRange, MediaSegment aScore, PackageInfo aContext)
    {
        LoadRange(aLeaderboard, aRange, (uint)(aScore != null ? (int)aScore.StartIndex() : 0), aScore, aScore != null ? aScore.Track() : null, aContext);
    }

    /// <summary>
    /// Shared builder for every direct request, with checks and defaults applied in order. A null
    /// leaderboard throws, and a score with SourceId 0 throws. A missing context falls back to the
    /// platform's and must have a name. A missing range becomes LongRange(0, 25), and a missing
    /// user becomes the session user.
    /// </summary>
    private void LoadRange(CompositeKey aLeaderboard, LongRange aRange, uint aMode, MediaSegment aScore, UserModel aUser, PackageInfo aContext)
    {
        if (aLeaderboard == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582804070));
        }

        if (aScore != null && aScore.SourceId() == 0ul)
        {
            throw new ArgumentException(StringTable2.Get(-582788866));
        }

        if (aContext == null)
        {
            aContext = Platform.GetRequestContext();
        }

        if (!aContext.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582807146));
        }

        if (aRange == null)
        {
            aRange = new LongRange(0, 25u);
        }

        if (aUser == null)
        {
            aUser = Platform.GetSession().GetUser();
        }

        PagedItemList request = new PagedItemList(aContext, aUser, aMode, Platform.GetConnection());
        request.SetCursor(aRange);
        // The leaderboard must be an AuthenticatorBase at runtime, or this cast throws.
        request.SetFilter((AuthenticatorBase)aLeaderboard);
        request.SetLastEntry(aScore);
        // The score is stored as the request's last entry, and OnStart later reads it back as
        // UserScore.
        CancelOperation(request);
    }

    public void Save(CompositeKey aLeaderboard, ulong aRank, uint aCount)
    {
        Save(aLeaderboard, aRank, aCount, 0u, null);
    }

    /// <summary>
    /// Rank is 1-based, so 0 throws, and a count of 0 becomes 25.
    /// </summary>
    public void Save(CompositeKey aLeaderboard, ulong aRank, uint aCount, uint aMode, PackageInfo aContext)
    {
        if (aLeaderboard == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582804070));
        }

        if (aRank == 0ul)
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582785887));
        }

        if (aCount == 0u)
        {
            aCount = 25u;
        }

        if (aContext == null)
        {
            aContext = Platform.GetRequestContext();
        }

        if (!aContext.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582807146));
        }

        RangeChecker.CheckUIntRange(aMode);
        // Converts the rank to a zero-based position before building the range: rank 10 with count
        // 25 passes 9 and 25.
        LongRange range = ComputeDelay(aRank - 1ul, aCount);
        Save(aLeaderboard, range, aMode, aContext);
    }

    public void Save(CompositeKey aLeaderboard, UserModel aUser, uint aCount)
    {
        Save(aLeaderboard, aUser, aCount, 0u, null);
    }

    public void Save(CompositeKey aLeaderboard, UserModel aUser, uint aCount, uint aMode)
    {
        Save(aLeaderboard, aUser, aCount, aMode, null);
    }

    public void Save(CompositeKey aLeaderboard, UserModel aUser, uint aCount, uint aMode, PackageInfo aContext)
    {
        if (aLeaderboard == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582804070));
        }

        // A null user, or one whose id matches the session user, is replaced by the session's own
        // model.
        if (aUser == null || Platform.GetSession().GetUser().NameEquals(aUser.Id))
        {
            aUser = Platform.GetSession().GetUser();
        }

        if (aCount == 0u)
        {
            aCount = 25u;
        }

        if (aContext == null)
        {
            aContext = Platform.GetRequestContext();
        }

        if (!aContext.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582807146));
        }

        RangeChecker.CheckUIntRange(aMode);

        // The rank request carries the page size in Tag for OnRankRequestStateChanged, which
        // unboxes it as uint.
        ServiceRequest rankRequest = new ServiceRequest(aContext, aUser, aLeaderboard, aMode, Platform.GetConnection());
        ((Element)rankRequest).Tag = aCount;
        rankRequest.StateChanged += OnRankRequestStateChanged;

        PagedItemList listRequest = new PagedItemList(aContext, aUser, aMode, Platform.GetConnection());
        listRequest.SetFilter((AuthenticatorBase)aLeaderboard);
        // This first-page cursor is replaced once the child rank request finishes.
        listRequest.SetCursor(new LongRange(0, aCount));
        listRequest.AddChild(rankRequest);
        CancelOperation(listRequest);
    }

    /// <summary>
    /// Runs once per child request when it finishes, then detaches. It updates the parent list's
    /// last entry with the found rank and recentres the cursor on it.
    /// </summary>
    private void OnRankRequestStateChanged(object aSender, TaskStatusEventArgs aArgs)
    {
        if (aArgs.IsFinished())
        {
            aArgs.GetState().StateChanged -= OnRankRequestStateChanged;

            ServiceRequest rankRequest = aArgs.GetState() as ServiceRequest;
            PagedItemList listRequest = aArgs.GetState().Parent as PagedItemList;

            // An existing entry is rebuilt for the session user with the rank request's Length.
            // Otherwise the rank request's own binding becomes the entry.
            if (listRequest.GetLastEntry() != null)
            {
                listRequest.SetLastEntry(new MediaSegment(listRequest.GetLastEntry(), Platform.GetSession().GetUser(), rankRequest.Length()));
            }
            else
            {
                listRequest.SetLastEntry(rankRequest.Binding());
            }

            uint count = (uint)((Element)rankRequest).Tag;

            // A Length of 0 puts the cursor start at -1 - count, so count 25 gives LongRange(-26,
            // 25). Otherwise a Length of 40 with count 25 passes 39 and 25 to ComputeDelay.
            if (rankRequest.Length() == 0ul)
            {
                listRequest.SetCursor(new LongRange(-1L - count, count));
                return;
            }

            listRequest.SetCursor(ComputeDelay(rankRequest.Length() - 1ul, count));
        }
    }

    public void Save(CompositeKey aLeaderboard, MediaSegment aScore, uint aCount)
    {
        Save(aLeaderboard, aScore, aCount, null);
    }

    public void Save(CompositeKey aLeaderboard, MediaSegment aScore, uint aCount, PackageInfo aContext)
    {
        if (aLeaderboard == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582804070));
        }

        if (aScore == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582805689));
        }

        // A score with no user throws before any request is built.
        if (aScore.Track() == null)
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582805689), StringTable2.Get(-582788985));
        }

        if (aCount == 0u)
        {
            aCount = 25u;
        }

        if (aContext == null)
        {
            aContext = Platform.GetRequestContext();
        }

        if (!aContext.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582807146));
        }

        // An already ranked score takes the rank path, with its StartIndex passed as the mode.
        if (aScore.SourceId() > 0ul)
        {
            Save(aLeaderboard, aScore.SourceId(), aCount, aScore.StartIndex(), aContext);
            return;
        }

        // An unranked score is looked up for the session user, and the list request has no cursor
        // of its own until the rank request finishes.
        ServiceRequest rankRequest = new ServiceRequest(aContext, Platform.GetSession().GetUser(), aLeaderboard, aScore, Platform.GetConnection());
        ((Element)rankRequest).Tag = aCount;
        rankRequest.StateChanged += OnRankRequestStateChanged;

        PagedItemList listRequest = new PagedItemList(aContext, rankRequest.GetSession(), aScore.StartIndex(), Platform.GetConnection());
        listRequest.SetFilter((AuthenticatorBase)aLeaderboard);
        listRequest.SetLastEntry(aScore);
        listRequest.AddChild(rankRequest);
        CancelOperation(listRequest);
    }

    private CompositeKey leaderboard;

    private MediaSegment[] scores;

    private MediaSegment userScore;

    private uint rank;
}
