/*
 * Exposes the signed-in session user as Unity's ILocalUser, reading name, id and state live from
 * the platform session. Authenticate and LoadFriends follow one pattern. The caller's callback is
 * parked in the service's Tag, success and failure handlers are attached, and the request starts.
 * A Finish method then reads the callback, detaches every handler and reports the outcome. The
 * avatar is held by an ImageLoader that is offered the new user whenever the session user changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

internal sealed class LocalUser : PlatformObject, ILocalUser, IUserProfile
{
    public LocalUser(WelmeVanPlatform platform)
        : base(platform)
    {
        imageLoader = new ImageLoader(platform.GetDefaultAvatar());

        // friendList starts empty rather than null, so friends and IsFriendOf work before
        // LoadFriends succeeds.
        friendList = new IUserProfile[0];

        platform.GetSession().AddUserChangedHandler(OnClientLoginFinished);

        // The avatar is fetched at construction only when a user is already authenticated, the
        // image cache is enabled and the user has a location to load from.
        if (platform.GetSession().IsAuthenticated() && platform.GetAchievementService().IsImageCacheEnabled() && platform.GetSession().GetUser().HasLocation())
        {
            imageLoader.Fetch(platform.GetDeviceSession(), platform.GetSession().GetUser().GetLocation(), GetPlatform().GetTimeout());
        }
    }

    private void OnClientLoginFinished(object aSender, PairedRequest aEventArg)
    {
        // On each user change the loader is handed the new user, and when Release returns true the
        // picture is fetched again from that user's location.
        if (imageLoader.Release(GetPlatform().GetSession().GetUser()))
        {
            imageLoader.Fetch(GetPlatform().GetDeviceSession(), GetPlatform().GetSession().GetUser().GetLocation(), GetPlatform().GetTimeout());
        }
    }

    #region ILocalUser

    public string userName
    {
        get
        {
            return GetPlatform().GetSession().GetUser().GetLogin() ?? string.Empty;
        }
    }

    public string id
    {
        get
        {
            return GetPlatform().GetSession().GetUser().Id;
        }
    }

    public bool isFriend
    {
        get
        {
            return false;
        }
    }

    public UserState state
    {
        get
        {
            return GetPlatform().GetSession().IsAuthenticated() ? UserState.Playing : UserState.Offline;
        }
    }

    public UnityEngine.Texture2D image
    {
        get { return imageLoader.GetPicture(); }
    }

    public void Authenticate(Action<bool> aHandler)
    {
        // Tag holds a single callback, so calling Authenticate again before the first attempt
        // finishes replaces the earlier callback. One failure handler serves both the status and
        // the progress notifications.
        IRealtimeNotifier controller = GetPlatform().GetSessionService();
        ((INotifier)controller).Tag = aHandler;
        ((INotifier)controller).AddStatusChangedHandler(OnLoginDidFailAuthenticate);
        controller.AddProgressChangedHandler(OnLoginDidFailAuthenticate);
        controller.Notified += OnLoginDidChangeUserAuthenticate;
        controller.Notify();
    }

    private void FinishAuthenticate(IRealtimeNotifier aController, bool aSucceeded)
    {
        // The callback is read from Tag before detaching. Every handler is removed so that a later
        // Authenticate does not fire this attempt's handlers again.
        Action<bool> handler = (Action<bool>)((INotifier)aController).Tag;
        aController.RemoveStatusChangedHandler(OnLoginDidFailAuthenticate);
        aController.RemoveProgressChangedHandler(OnLoginDidFailAuthenticate);
        aController.Notified -= OnLoginDidChangeUserAuthenticate;

        // A null callback is allowed, and the attempt still cleans up.
        if (handler != null)
        {
            handler(aSucceeded);
        }
    }

    private void OnLoginDidChangeUserAuthenticate(object sender, SessionEventArgs e)
    {
        FinishAuthenticate(sender as IRealtimeNotifier, true);
    }

    private void OnLoginDidFailAuthenticate(object sender, ContextArgs<INotifier> e)
    {
        // The failing controller comes from the event argument rather than from the sender.
        FinishAuthenticate(e.Item() as IRealtimeNotifier, false);
    }

    /// <summary>
    /// Mirrors Authenticate, using the leaderboard service's Opened event for success and its Users
    /// list for the result.
    /// </summary>
    public void LoadFriends(Action<bool> aHandler)
    {
        IConnection controller = GetPlatform().GetLeaderboardService();
        ((INotifier)controller).Tag = aHandler;
        ((INotifier)controller).AddStatusChangedHandler(OnFetchDidFailLoadFriends);
        controller.AddProgressChangedHandler(OnFetchDidFailLoadFriends);
        controller.Opened += OnFetchDidSucceedLoadFriends;
        controller.FetchFriends();
    }

    private void FinishLoadFriends(IConnection aRequestController, bool aSucceeded)
    {
        Action<bool> handler = (Action<bool>)((INotifier)aRequestController).Tag;
        aRequestController.RemoveStatusChangedHandler(OnFetchDidFailLoadFriends);
        aRequestController.RemoveProgressChangedHandler(OnFetchDidFailLoadFriends);
        aRequestController.Opened -= OnFetchDidSucceedLoadFriends;

        if (handler != null)
        {
            handler(aSucceeded);
        }
    }

    private void OnFetchDidSucceedLoadFriends(object sender, ContextArgs<IConnection> e)
    {
        // Every fetched user becomes a UserProfile marked Offline, and the whole array is replaced
        // rather than merged.
        var list = new List<IUserProfile>();
        foreach (UserModel user in e.Item().Users)
        {
            list.Add(new UserProfile(GetPlatform(), user, UserState.Offline) as IUserProfile);
        }

        friendList = list.ToArray();

        FinishLoadFriends(e.Item(), true);
    }

    private void OnFetchDidFailLoadFriends(object sender, ContextArgs<INotifier> e)
    {
        FinishLoadFriends(e.Item() as IConnection, false);
    }

    #endregion

    #region IUserProfile

    public IUserProfile[] friends
    {
        get { return friendList; }
    }

    public bool authenticated
    {
        get { return GetPlatform().GetSession().IsAuthenticated(); }
    }

    public bool underage
    {
        get { return false; }
    }

    /// <summary>
    /// Does a linear scan of the cached friends by id. A null user or an empty list yields false.
    /// UserProfile.isFriend relies on this.
    /// </summary>
    internal bool IsFriendOf(UserModel user)
    {
        if ( user == null )
        {
            return false;
        }

        foreach ( IUserProfile friend in friends )
        {
            if ( user.NameEquals( friend.id ) )
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region NSObject

    public override string ToString()
    {
        return GetPlatform().GetSession().GetUser().ToString();
    }

    #endregion

    private ImageLoader imageLoader;

    private IUserProfile[] friendList;
}
