/*
 * Presents a fixed UserModel as a Unity user profile, with a state set at construction. Friendship
 * is answered by the platform's local user, and the avatar is fetched lazily on access.
 */
using System;
using UnityEngine.SocialPlatforms;

internal sealed class UserProfile : PlatformObject, IUserProfile
{
    internal UserProfile( WelmeVanPlatform platform, UserModel user, UserState state ) : base(platform)
    {
        if ( user == null )
        {
            throw new ArgumentNullException("User");
        }

        this.user = user;
        imageLoader = new ImageLoader( platform.GetDefaultAvatar() );
        userState = state;
    }

    #region IUserProfile

    public string userName
    {
        get { return user.GetLogin() ?? string.Empty; }
    }

    public string id
    {
        get { return user.Id; }
    }


    public bool isFriend
    {
        // True only when LoadFriends has filled the local user's list with a matching id.
        get { return GetPlatform().GetLocalUserImpl().IsFriendOf( user ); }
    }

    public UserState state
    {
        get { return userState; }
    }

    public UnityEngine.Texture2D image
    {
        get
        {
            // Each access offers the user to the loader. When Release returns true, the picture is
            // fetched from the user's location, and the current picture is returned either way.
            if ( imageLoader.Release( user ) )
            {
                imageLoader.Fetch( GetPlatform().GetDeviceSession(), user.GetLocation(), GetPlatform().GetTimeout() );
            }
            
            return imageLoader.GetPicture();
        }
    }

    #endregion


    #region NSObject

    public override string ToString()
    {
        return user.ToString();
    }

    #endregion

    private UserModel user;

    private ImageLoader imageLoader;

    private UserState userState;
}
