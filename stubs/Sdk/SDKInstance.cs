// Stand-in for the channel SDKs' common adapter (login, rank, banner/ads, video, pause, exit), as on a device with no account and no network.
using System;
using UnityEngine;

public class SDKInstance
{
    /// <summary>The channel SDK's Java class; there is no Java VM here, so its calls do nothing.</summary>
    public AndroidJavaClass mJavaClass;

    public virtual void Init()
    {
    }

    /// <summary>No account can sign in.</summary>
    public virtual void Login()
    {
    }

    /// <summary>No rank can be shown without the network.</summary>
    public virtual bool ShowRank(string defaultPanelName = "")
    {
        return false;
    }

    /// <summary>The score cannot be sent.</summary>
    public virtual void SubmitScore(int score)
    {
    }

    public virtual void OnGamePause()
    {
    }

    public virtual void ShowInitBanner(bool show)
    {
    }

    /// <summary>Plays a blank ad.</summary>
    public virtual void ShowAD()
    {
    }

    /// <summary>Plays a blank rewarded video and reports it watched to its end.</summary>
    public virtual void ShowVideo(Action<bool> callback)
    {
        if (callback != null) callback(true);
    }

    public virtual void ExitGame()
    {
        Application.Quit();
    }
}
