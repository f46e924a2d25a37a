// Stand-in for the GMG promotion/ads SDK facade (the API that Push forwards): videos play blank and are watched to their end; promotion needs the network and finds none.
using System;
using System.Collections.Generic;
using Impy;

public static class GMGSDK
{
    public static int videosPlayed;

    public static void Init(SDKCallback _callback)
    {
    }

    public static void SendStartGameLog()
    {
    }

    /// <summary>No promotion list can be fetched: answers an empty list.</summary>
    public static void GetGamePromotionData(bool isOnlyOne, int position, Action<List<GameShowData>> onGotDatas)
    {
        if (onGotDatas != null) onGotDatas(new List<GameShowData>());
    }

    public static void SendGamePromotionLog(int position, int adId)
    {
    }

    /// <summary>Blank ads and videos are always at hand.</summary>
    public static bool hasAdType(PushType type)
    {
        return true;
    }

    /// <summary>Plays a blank video and reports it watched to its end.</summary>
    public static void ShowAdAndVideo(int position, Action<bool, PushType, AdPlayResultCode, int> _callback)
    {
        videosPlayed++;
        if (_callback != null) _callback(true, PushType.VIDEO, AdPlayResultCode.Success, 0);
    }

    /// <summary>The positions where a video entrance shows: with videos always at hand, each of the game's video
    /// positions (IosVideoType, -1 to -17).</summary>
    public static List<int> getVideoDisplayPosInfo()
    {
        List<int> positions = new List<int>();
        for (int pos = -1; pos >= -17; pos--) positions.Add(pos);
        return positions;
    }
}
