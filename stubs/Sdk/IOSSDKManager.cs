// Stand-in for the iOS SDK bridge (alerts, review page, ads, screen notch); this device is no iPhone: videos play blank and are watched to their end.
using System;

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

    public bool CanShowAd(int pos)
    {
        return true;
    }

    /// <summary>Plays a blank video and reports it watched to its end.</summary>
    public void ShowAdAndVideo(int pos, Action<bool, int, AdResultCode, int> callback)
    {
        if (callback != null) callback(true, 1, AdResultCode.播放成功, 0);
    }

    /// <summary>The store's review page needs the network.</summary>
    public void ShowCommentView(string text)
    {
    }

    /// <summary>This device is no iPhone: no alert shows and none is answered.</summary>
    public void ShowIOSAlertView(string title, string message, string okButton, string cancelButton, Action<string> callback)
    {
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
