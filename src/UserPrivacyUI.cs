/*
 * Privacy agreement panel: Show opens it at Z 1000, and agreeing saves isAgreePrivacy as 1 and
 * hides the panel. Declining exits the game through the SDK, and two buttons open the privacy and
 * user-service pages.
 */
using Impy;
using UnityEngine;
using UserAgent;

/// <summary>
/// 隐私协议
/// </summary>
public class UserPrivacyUI : MonoBehaviour
{
    public const string Name = "UserPrivacyUI";

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name, 1000);
    }

    public void OnclickExit()
    {
        SDKManager.instance.sdkInstance.ExitGame();
    }

    public void OnclickAgreement()
    {
        PlayerUtils.Save("isAgreePrivacy", 1);
        UIManager.instance.HidePanel(Name, false);
    }

    public void OnclickUserPrivacy()//跳转隐私协议 url 
    {
        Debug.LogError("11111111");
        UserJumpAPI.jumpUserprivacyPage();
    }

    public void OnclickUserServer()//跳转用户协议 url 
    {
        Debug.LogError("22222222");
        UserJumpAPI.jumpUserServerPage();
    }
}
