/*
 * Panel offering a video reward. Show opens it 500 above the current top panel's Z and records
 * which video position opened it. The play button sends that position to the Android or iOS video
 * path with item 1, count 10 and OnClose as the success callback, so the panel closes after a
 * successful reward.
 */
using Impy;
using UnityEngine;

/// <summary>
///  ios 视频
/// </summary>
public class IosVedioGiftUI : IptvPanel
{
    /// <summary>
    /// Static, so the position from the last Show call is used by whichever instance handles the
    /// button.
    /// </summary>
    static IosVideoType m_FromPos = IosVideoType.视频礼包;

    public static void Show(IosVideoType _pos = IosVideoType.视频礼包)
    {
        UIManager.instance.ShowPanel(UIPanelNames.IosVedioGiftUI, UIManager.instance.GetTopPanelZ() + 500);
        m_FromPos = _pos;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.IosVedioGiftUI, true);
    }

    public void OnClickPlayVideoBtn()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            GMGSDKAssist.AndroidPlayVideo((int)m_FromPos, 1, 10, OnClose);
        }
        else
        {
            IosFreeVideoManager.PlayVideo((int)m_FromPos, 1, 10, OnClose);
        }
    }
}
