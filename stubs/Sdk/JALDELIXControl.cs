// Stand-in for the UCommonModule push/ads SDK's control (JALDELIXControl.QUARORIOControl.getPushImpl()); its push implementation answers through the GMGSDK stand-in.
using System;
using System.Collections.Generic;

namespace UCommonModule
{
    public static class JALDELIXControl
    {
        public static readonly PushControl QUARORIOControl = new PushControl();
    }

    public class PushControl
    {
        private readonly PushImpl impl = new PushImpl();

        public PushImpl getPushImpl()
        {
            return impl;
        }
    }

    /// <summary>
    /// The push implementation. The ad kind is the caller's own enum, so the methods that take it are generic.
    /// </summary>
    public class PushImpl
    {
        public void GetGamePromotionData(bool isOnlyOne, int position, Action<List<GameShowData>> onGotDatas)
        {
            GMGSDK.GetGamePromotionData(isOnlyOne, position, onGotDatas);
        }

        public void SendGamePromotionLog(int position, int adId)
        {
            GMGSDK.SendGamePromotionLog(position, adId);
        }

        /// <summary>Jumping to a promoted game needs the network: only logged.</summary>
        public void CallPushEvent(GameShowData data, int position)
        {
            GMGSDK.SendGamePromotionLog(position, data == null ? -1 : data.id);
        }

        public void SetIsVIP(bool isVIP)
        {
        }

        /// <summary>Plays a blank video and reports it watched to its end.</summary>
        public void ShowAdAndVideo<T>(int position, Action<bool, T, AdPlayResultCode, int> callback)
        {
            GMGSDK.videosPlayed++;
            if (callback != null) callback(true, default(T), AdPlayResultCode.Success, 0);
        }

        /// <summary>A banner must be fetched: with no network none shows.</summary>
        public void ShowBanner(int position, string bgColor_argb, bool bottom, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }

        public int GetBannerHeight()
        {
            return 0;
        }

        public bool hasAdType<T>(T type)
        {
            return true;
        }

        public bool canPlayToday<T>(int pos, T type)
        {
            return true;
        }

        public void isVideoReady(Action<bool> callback)
        {
            if (callback != null) callback(true);
        }

        public void isAdReady(int position, Action<bool> callback)
        {
            if (callback != null) callback(true);
        }

        /// <summary>A native ad must be fetched: with no network none shows.</summary>
        public void ShowNative(int position, int x, int y, int height, Action<bool> callback, int bgColor)
        {
            if (callback != null) callback(false);
        }

        public void HideNative()
        {
        }

        public void HideBanner()
        {
        }

        public bool HasBannerShow()
        {
            return false;
        }

        public bool canShowMoreGame()
        {
            return false;
        }

        public void startMoreGame()
        {
        }

        /// <summary>No server sent video positions.</summary>
        public string getVideoPosInfo()
        {
            return "";
        }

        public bool checkCanVideoShow(int position)
        {
            return true;
        }
    }
}
