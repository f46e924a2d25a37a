// Stand-in for the channel SDKs' common adapter (login, rank, banner/ads, video, pause, exit), as on a device with no account and no network.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SDKInstance
{
    /// <summary>The channel SDK's Java class; there is no Java VM here, so its calls are only recorded.</summary>
    public AndroidJavaClass mJavaClass;
    public bool inited;
    public int loginRequests;
    public int pauseRequests;
    public int adsShown;
    public int videosPlayed;
    public bool bannerShown;
    public readonly List<int> submittedScores = new List<int>();

    public virtual void Init()
    {
        inited = true;
    }

    /// <summary>No account can sign in; the request is only counted.</summary>
    public virtual void Login()
    {
        loginRequests++;
    }

    /// <summary>No rank can be shown without the network.</summary>
    public virtual bool ShowRank(string defaultPanelName = "")
    {
        return false;
    }

    /// <summary>Keeps the score; it cannot be sent.</summary>
    public virtual void SubmitScore(int score)
    {
        submittedScores.Add(score);
    }

    public virtual void OnGamePause()
    {
        pauseRequests++;
    }

    public virtual void ShowInitBanner(bool show)
    {
        bannerShown = show;
    }

    /// <summary>Plays a blank ad.</summary>
    public virtual void ShowAD()
    {
        adsShown++;
    }

    /// <summary>Plays a blank rewarded video and reports it watched to its end.</summary>
    public virtual void ShowVideo(Action<bool> callback)
    {
        videosPlayed++;
        if (callback != null) callback(true);
    }

    public virtual void ExitGame()
    {
        Application.Quit();
    }
}
