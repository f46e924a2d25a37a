// Stand-in for the iOS SDK bridge (alerts, review page, ads, screen notch); this device is no iPhone: videos play blank and are watched to their end.
using System;
using System.Collections.Generic;

public class IOSSDKManager
{
    private static IOSSDKManager _instance;
    public static IOSSDKManager instance
    {
        get
        {
            if (_instance == null) _instance = new IOSSDKManager();
            return _instance;
        }
    }

    public int videosPlayed;
    public readonly List<string> commentRequests = new List<string>();

    /// <summary>The alert on screen (title, message) and the callback that gets the pressed button's index.</summary>
    public string alertTitle;
    public string alertMessage;
    private Action<string> alertCallback;

    public bool CanShowAd(int pos)
    {
        return true;
    }

    /// <summary>Plays a blank video and reports it watched to its end.</summary>
    public void ShowAdAndVideo(int pos, Action<bool, int, AdResultCode, int> callback)
    {
        videosPlayed++;
        if (callback != null) callback(true, 1, AdResultCode.播放成功, 0);
    }

    /// <summary>The store's review page needs the network: only kept.</summary>
    public void ShowCommentView(string text)
    {
        commentRequests.Add(text);
    }

    /// <summary>Shows an alert; it stays until a button is pressed (AnswerAlert).</summary>
    public void ShowIOSAlertView(string title, string message, string okButton, string cancelButton, Action<string> callback)
    {
        alertTitle = title;
        alertMessage = message;
        alertCallback = callback;
    }

    /// <summary>The player presses the alert's button of this index ("0" the first).</summary>
    public void AnswerAlert(int index)
    {
        Action<string> cb = alertCallback;
        alertCallback = null;
        alertTitle = null;
        alertMessage = null;
        if (cb != null) cb(index.ToString());
    }

    public bool iPhoneXSeries()
    {
        return false;
    }

    public float GetiPhoneXSericeTopHeight()
    {
        return 0f;
    }
}
