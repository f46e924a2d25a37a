/*
 * Wraps the GMG SDK for the game. InitSDK registers an Impy_GMGSSDK as the SDK's callback object
 * and then sends the start-game log. The two video methods play a rewarded ad and turn its result
 * into an item grant, a tip and the caller's callback. In the Unity editor both video methods skip
 * the SDK and act as if the ad had finished, so rewards can be tested without a device. Failure
 * tips appear only for the ADS push type, and the caller's callback runs only on success.
 */
using Impy;
using UnityEngine;

public static class GMGSDKAssist
{
    //初始化SDK
    public static void InitSDK()
    {
        // The callback object is handed over first, so the start log is sent only after Init has
        // run.
        GMGSDK.Init(new Impy_GMGSSDK());
        GMGSDK.SendStartGameLog();
    }

    public static bool isAdsOpen()
    {
        // True when the SDK reports the ADS push type as available.
        return GMGSDK.hasAdType(Impy.PushType.ADS);
    }
    
    /// <summary>
    /// _pos goes unchanged to the SDK as the ad position. _itemCount defaults to 0, which on a
    /// device means no item is granted even when _itemId is set.
    /// </summary>
    public static void AndroidPlayVideo(int _pos, int _itemId, int _itemCount = 0, CallBack_Void _callBack = null)
    {
        // Editor shortcut: the grant depends only on a positive _itemId and an item that
        // ItemManager knows, and the callback always runs.
        if (Application.isEditor)
        {
            if (_itemId > 0)
            {
                var item = ItemManager.instance.GetItem(_itemId);

                if (item != null)
                {
                    ItemManager.instance.AddItem(_itemId, _itemCount);
                    UIManager.instance.showAlertTip("恭喜获得" + _itemCount + item.name);
                }
            }

            if (_callBack != null) _callBack();
        }
        else

            GMGSDK.ShowAdAndVideo(_pos,
                (_result, _type, _code, _time) =>
                {
                    // The SDK answers with a success flag, the push type, a result code and a
                    // time; the time is not used here.
                    if (_result)
                    {
                        // Both id and count must be non-zero. For example, AndroidPlayVideo(pos,
                        // 1, 10) adds 10 of item 1 and shows a tip naming the count and the item.
                        if (_itemId != 0 && _itemCount != 0)
                        {
                            var item = ItemManager.instance.GetItem(_itemId);

                            if (item != null)
                            {
                                ItemManager.instance.AddItem(_itemId, _itemCount);
                                UIManager.instance.showAlertTip("恭喜获得" + _itemCount + item.name);
                            }
                        }

                        if (_callBack != null) _callBack();
                    }
                    else
                    {
                        // Failures of other push types end silently, and the caller's callback is
                        // not called for any failure.
                        if (_type == Impy.PushType.ADS)
                        {
                            switch (_code)
                            {
                                case AdPlayResultCode.CdTime:
                                    UIManager.instance.showAlertTip("广告CD正在运输途中，请稍候再试！");
                                    break;
                                case AdPlayResultCode.TotalPlayCount:
                                    UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
                                    break;
                                // PlayFailure shares the default branch, so any unknown code also
                                // shows the load-or-play failure tip.
                                case AdPlayResultCode.PlayFailure:
                                default:
                                    UIManager.instance.showAlertTip("视频未加载完毕或播放失败!");
                                    break;
                            }
                        }
                    }
                });
    }

    /// <summary>
    /// Same flow as AndroidPlayVideo, but _itemCount is required. Every actual grant also calls
    /// LightBearUI.instance.AdvertisingControl, so LightBearUI must exist whenever an item is
    /// granted.
    /// </summary>
    public static void AndroidPlayVideoHyj(int _pos, int _itemId, int _itemCount, CallBack_Void _callBack = null)
    {
        if (Application.isEditor)
        {
            if (_itemId > 0)
            {
                var item = ItemManager.instance.GetItem(_itemId);

                if (item != null)
                {
                    ItemManager.instance.AddItem(_itemId, _itemCount);
                    UIManager.instance.showAlertTip("恭喜获得" + _itemCount + item.name);
                    LightBearUI.instance.AdvertisingControl();
                }
            }

            if (_callBack != null) _callBack();
        }
        else
        {
            GMGSDK.ShowAdAndVideo(_pos,
                (_result, _type, _code, _time) =>
                {
                    if (_result)
                    {
                        if (_itemId != 0 && _itemCount != 0)
                        {
                            var item = ItemManager.instance.GetItem(_itemId);

                            if (item != null)
                            {
                                ItemManager.instance.AddItem(_itemId, _itemCount);
                                UIManager.instance.showAlertTip("恭喜获得" + _itemCount + item.name);
                                LightBearUI.instance.AdvertisingControl();
                            }
                        }
                        
                        if (_callBack != null) _callBack();
                    }
                    else
                    {
                        if (_type == Impy.PushType.ADS)
                        {
                            switch (_code)
                            {
                                case AdPlayResultCode.CdTime:
                                    UIManager.instance.showAlertTip("广告CD正在运输途中，请稍候再试！");
                                    break;
                                case AdPlayResultCode.TotalPlayCount:
                                    UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
                                    break;
                                case AdPlayResultCode.PlayFailure:
                                default:
                                    UIManager.instance.showAlertTip("视频未加载完毕或播放失败!");
                                    break;
                            }
                        }
                    }
                });
        }
    }
}
