/*
 * Shows a channel login button only for the one channel checked in Awake, reached through a static
 * instance. RefreshButton swaps its sprite and hides it once ActivitysInterface reports a login.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 渠道服公用按钮
/// </summary>
public class ChannelButton : MonoBehaviour
{
    public static ChannelButton channelButton;
    private ChannelIcon icontype;

    public Sprite[] ChannelIcons;
    /// <summary>
    /// 替换当前icon
    /// </summary>
    public static void RefreshButton()
    {
        // The empty catch swallows any exception, such as channelButton still being null before
        // any Awake has run, so callers never see one.
        try
        {
            // icontype is cast straight to an index into ChannelIcons, so the array order must
            // match the ChannelIcon enum values.
            if (channelButton.icontype != ChannelIcon.None)
            {
                channelButton.GetComponent<Image>().sprite = channelButton.ChannelIcons[(int)channelButton.icontype];
            }

            if (channelButton.icontype == ChannelIcon.QIHU360)
            {
                bool islogin = ActivitysInterface.s_isLogin;

                channelButton.gameObject.SetActive(!islogin);
            }
        }
        catch { }
    }

    public void Awake()
    {
        channelButton = this;
        if(GameDataManager.getCurrentChannel() == GameChannel.QIHOO_360)
        {
            icontype = ChannelIcon.QIHU360;
            gameObject.SetActive(true);
        }
        else
        {
            icontype = ChannelIcon.None;
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    public void OnClickChannel()
    {
        SDKManager.instance.sdkInstance.Login();
    }

    public void OnEnable()
    {
        RefreshButton();
    }
}
