/*
 * Holds the inputs of one user profile lookup: the requested ids, the matching user models, and
 * the callback that receives the resulting IUserProfile array. The constructor sets all three
 * through private setters, and the getters return the same array and list references without
 * copying them.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

internal sealed class UserProfileRequest
{

    private string[] userIds;
    private List<UserModel> users;
    private Action<IUserProfile[]> callback;

    public UserProfileRequest(string[] userIds, List<UserModel> users, Action<IUserProfile[]> callback)
    {
        SetUserIds(userIds);
        SetUsers(users);
        SetCallback(callback);
    }

    public string[] GetUserIds()
    {
        return userIds;
    }

    private void SetUserIds(string[] value)
    {
        userIds = value;
    }

    public List<UserModel> GetUsers()
    {
        return users;
    }

    private void SetUsers(List<UserModel> value)
    {
        users = value;
    }

    public Action<IUserProfile[]> GetCallback()
    {
        return callback;
    }

    private void SetCallback(Action<IUserProfile[]> value)
    {
        callback = value;
    }
}
