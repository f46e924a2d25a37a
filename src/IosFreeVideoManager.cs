/*
 * Plays a rewarded video through IOSSDKManager and, on success, adds the requested item, shows a
 * tip and runs the caller's callback. Failures with push type 1 show a tip chosen by AdResultCode.
 * Other failures show nothing and skip the callback. The flow matches the Android path in
 * GMGSDKAssist, but the type check compares with an integer instead of the Impy PushType enum.
 */
using UnityEngine;

public class IosFreeVideoManager : MonoBehaviour
{
    public static void PlayVideo(int _pos, int _itemId, int _itemCount, CallBack_Void _callBack = null)
    {
        IOSSDKManager.instance.ShowAdAndVideo(_pos,
            (_result, _type, _code, _time) =>
            {
                if (_result)
                {
                    // Both id and count must be non-zero, and the item must exist in ItemManager,
                    // before anything is added.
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
                    if (_type == 1)
                    {
                        switch (_code)
                        {
                            case AdResultCode.播放失败:
                                UIManager.instance.showAlertTip("视频未加载完毕或播放失败!");
                                break;
                            case AdResultCode.播放上限:
                                UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
                                break;
                            case AdResultCode.CD时间:
                                UIManager.instance.showAlertTip("广告CD正在运输途中，请稍候再试！");
                                break;
                            // Unlisted codes get the generic failure tip and also log the raw code
                            // so unexpected results can be traced.
                            default:
                                UIManager.instance.showAlertTip("视频未加载完毕或播放失败!");
                                Debug.LogError("广告未正常播放： " + _code);
                                break;
                        }
                    }
                }
            });
    }
}
