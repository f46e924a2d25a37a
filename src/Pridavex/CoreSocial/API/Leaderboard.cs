/*
 * Implements Unity's ILeaderboard on top of platform services. Setting id resolves a
 * LeaderboardQuery through the platform and copies its board number, scopes and title, clearing
 * any earlier scores. Load can start a one-time details request through the terms service, and it
 * always starts a score request through the profile store. Every handler it attaches removes
 * itself when its request succeeds or fails. CompleteLoad wraps the returned entries in
 * ScoreAdapter objects, caches their users, picks the local score and invokes the caller's
 * callback. BuildRequest picks a session key from timeScope and userScope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

internal sealed class Leaderboard : PlatformObject, ILeaderboard
{
	private string leaderboardId;

	private uint boardIdValue;

	private readonly IEntityStore scoreStore;

	private bool detailsLoading;

	private bool detailsLoaded;

	private UserScope userScopeValue;

	private Range rangeValue;

	private TimeScope timeScopeValue;

	private uint maxRangeValue;

	private IScore[] scoreList;

	private string titleValue;

	internal Leaderboard(WelmeVanPlatform platform, string boardId)
		: base(platform)

	{
		// Assigning id runs its setter, which throws for an unknown board and fills scopes, title,
		// localScore and scores; range is set after it because the setter leaves range untouched.
		this.id = boardId;
		this.range = new Range(0, 25);
		this.localScore = new ScoreAdapter(this.GetPlatform(), 0L, boardId);
		this.scoreStore = this.GetPlatform().GetProfileService();
		this.SetScores(new IScore[0]);
	}

	public void SetUserFilter(string[] userIds)
	{
		throw new NotSupportedException(StringTable2.GetString(-582791771));
	}

	public void LoadScores(Action<bool> callback)
	{
		this.Load(true, callback);
	}

	internal void Load(bool loadDetails, Action<bool> callback)
	{
		// detailsLoading blocks a second start while a request is in flight, and detailsLoaded
		// stops any repeat once the request has finished.
		if (loadDetails && !this.detailsLoaded && !this.detailsLoading)
		{
			this.detailsLoading = true;
			IDataLoader loader = this.GetPlatform().GetTermsService();
			loader.Changed += new EventHandler<ContextArgs<IDataLoader>>(this.OnDetailsChanged);
			loader.AddProgressChangedHandler(new EventHandler<ContextArgs<INotifier>>(this.OnDetailsFailed));
			((INotifier)loader).AddStatusChangedHandler(new EventHandler<ContextArgs<INotifier>>(this.OnDetailsFailed));
			loader.Load(this.BuildRequest(), this.boardIdValue);
		}
		((INotifier)this.scoreStore).RaiseStatusChanged(callback);
		this.scoreStore.Saved += new EventHandler<ContextArgs<IEntityStore>>(this.OnScoresSaved);
		((INotifier)this.scoreStore).AddStatusChangedHandler(new EventHandler<ContextArgs<INotifier>>(this.OnScoresFailed));
		this.scoreStore.AddProgressChangedHandler(new EventHandler<ContextArgs<INotifier>>(this.OnScoresFailed));
		// A negative range.from selects the overload that takes a null user and only a count;
		// otherwise the request covers count entries starting at from.
		if (this.range.from < 0)
		{
			this.scoreStore.Save(this.BuildRequest(), (UserModel)null, (uint)this.range.count, this.boardIdValue);
			return;
		}
		this.scoreStore.Save(this.BuildRequest(), new LongRange(this.range.from, (uint)this.range.count), this.boardIdValue);
	}

	private void FinishDetailsLoad(IDataLoader loader, MediaSegment score, bool succeeded)
	{
		// Unsubscribing with a fresh delegate works because delegates compare equal by target and
		// method.
		loader.Changed -= new EventHandler<ContextArgs<IDataLoader>>(this.OnDetailsChanged);
		loader.RemoveProgressChangedHandler(new EventHandler<ContextArgs<INotifier>>(this.OnDetailsFailed));
		loader.RemoveStatusChangedHandler(new EventHandler<ContextArgs<INotifier>>(this.OnDetailsFailed));
		if (succeeded)
		{
			this.SetLocalScore(score);
			// maxRange is taken from the loader's GetVersion result.
			this.SetMaxRange((uint)loader.GetVersion());
		}
		// This is set even on failure, so later Load calls do not retry the details request.
		this.detailsLoaded = true;
		this.detailsLoading = false;
	}

	private void OnDetailsChanged(object sender, ContextArgs<IDataLoader> args)
	{
		this.FinishDetailsLoad(args.Item(), args.Item().GetLoadedScore(), true);
	}

	private void OnDetailsFailed(object sender, ContextArgs<INotifier> args)
	{
		this.FinishDetailsLoad(args.Item() as IDataLoader, null, false);
	}

	private void CompleteLoad(bool succeeded)
	{
		Action<bool> callback = (Action<bool>)((INotifier)this.scoreStore).GetUserState();
		this.scoreStore.Saved -= new EventHandler<ContextArgs<IEntityStore>>(this.OnScoresSaved);
		this.scoreStore.RemoveStatusChangedHandler(new EventHandler<ContextArgs<INotifier>>(this.OnScoresFailed));
		this.scoreStore.RemoveProgressChangedHandler(new EventHandler<ContextArgs<INotifier>>(this.OnScoresFailed));
		// The store's user score is used only when its SourceId is nonzero; any verified entry in
		// the loop below replaces it, and the last verified entry wins.
		if (this.scoreStore.GetUserScore() != null && this.scoreStore.GetUserScore().SourceId() > 0uL)
		{
			this.SetLocalScore(this.scoreStore.GetUserScore());
		}
		List<IScore> loadedScores = new List<IScore>();
		List<UserModel> users = new List<UserModel>();
		foreach (MediaSegment entry in this.scoreStore.GetScores())
		{
			loadedScores.Add(new ScoreAdapter(this.GetPlatform(), entry, false, this.id));
			users.Add(entry.Track());
			if (entry.Track().GetIsVerified())
			{
				this.SetLocalScore(entry);
			}
		}
		this.SetScores(loadedScores.ToArray());
		// Every returned entry's user is passed to the platform cache, not only the local one.
		this.GetPlatform().CacheUsers(users);
		if (callback != null)
		{
			callback(succeeded);
		}
	}

	private void OnScoresSaved(object sender, ContextArgs<IEntityStore> args)
	{
		this.CompleteLoad(true);
	}

	private void OnScoresFailed(object sender, ContextArgs<INotifier> args)
	{
		this.CompleteLoad(false);
	}

	private void SetLocalScore(MediaSegment score)
	{
		if (score != null)
		{
			this.localScore = new ScoreAdapter(this.GetPlatform(), score, true, this.id);
		}
	}

	public bool loading
	{
		get
		{
			// Reflects only the score store's busy state, not the details request.
			return ((INotifier)this.scoreStore).IsBusy();
		}
	}

	public string id
	{
		get
		{
			return this.leaderboardId;
		}
		set
		{
			LeaderboardQuery query = this.GetPlatform().FindLeaderboard(value);
			if (query == null)
			{
				// A null id is reported with a substitute string in the message.
				throw new InvalidOperationException(StringTable2.GetString(-582791789) + ((value == null) ? StringTable2.GetString(-582791869) : value) + StringTable2.GetString(-582797856));
			}
			this.leaderboardId = value;
			this.boardIdValue = query.GetBoardIdValue();
			this.userScope = query.GetUserScope();
			this.timeScope = query.GetTimeScope();
			this.SetTitle(query.GetBoardData());
			// Changing boards resets the local score to zero and empties the score list, so
			// results from the previous board never remain.
			this.localScore = new ScoreAdapter(this.GetPlatform(), 0L, this.leaderboardId);
			this.SetScores(new IScore[0]);
		}
	}

	public UserScope userScope
	{
		get
		{
			return this.userScopeValue;
		}
		set
		{
			this.userScopeValue = value;
		}
	}

	public Range range
	{
		get
		{
			return this.rangeValue;
		}
		set
		{
			this.rangeValue = value;
		}
	}

	public TimeScope timeScope
	{
		get
		{
			return this.timeScopeValue;
		}
		set
		{
			this.timeScopeValue = value;
		}
	}

	public IScore localUserScore
	{
		get
		{
			return this.localScore;
		}
	}

	public uint maxRange
	{
		get
		{
			return this.maxRangeValue;
		}
	}

	private void SetMaxRange(uint value)
	{
		this.maxRangeValue = value;
	}

	public IScore[] scores
	{
		get
		{
			return this.scoreList;
		}
	}

	private void SetScores(IScore[] value)
	{
		this.scoreList = value;
	}

	public string title
	{
		get
		{
			return this.titleValue;
		}
	}

	private void SetTitle(string value)
	{
		this.titleValue = value;
	}

	/// <summary>
	/// Only Today selects a today key; any other time scope uses an overall key. For example, Today
	/// with FriendsOnly gives the friends-today key, and AllTime with Global gives the
	/// global-overall key.
	/// </summary>
	internal CompositeKey BuildRequest()
	{
		if (this.timeScope == TimeScope.Today)
		{
			if (this.userScope == UserScope.FriendsOnly)
			{
				return this.GetPlatform().GetSession().GetFriendsTodayKey();
			}
			return this.GetPlatform().GetSession().GetGlobalTodayKey();
		}
		else
		{
			if (this.userScope == UserScope.FriendsOnly)
			{
				return this.GetPlatform().GetSession().GetFriendsOverallKey();
			}
			return this.GetPlatform().GetSession().GetGlobalOverallKey();
		}
	}
}
