/*
 * Groups small UI helpers: a struct that carries two int arrays side by side, two MonoBehaviours
 * whose handlers close the no-network alert, and a table of panel name strings. Both alert
 * behaviours close the alert by passing PanelNames.NoNetworkAlertView to
 * UIManager.instance.HidePanel with false, so that constant and the panel's key must stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

public struct RoleStrengthAttr
{
    public int[] additionIds;
    public int[] strengthPayIds;

    /// <summary>
    /// The constructor stores the given array references without copying them, and nothing here
    /// checks for null or for matching lengths.
    /// </summary>
    public RoleStrengthAttr(int[] AdditionIds, int[] StrengthPayIds)
    {
        additionIds = AdditionIds;
        strengthPayIds = StrengthPayIds;
    }
}



//无网络提示框
public class NetworkAlert : MonoBehaviour
{
    public void OnConfirm()
    {
        UIManager.instance.HidePanel(PanelNames.NoNetworkAlertView, false);
    }

    public void OnClose()
    {
        // Close routes through OnConfirm, so both buttons hide the alert in exactly the same way.
        OnConfirm();
    }
}

//无网络提示框
public class NoNetworkAlertViewUI : MonoBehaviour
{
    public static NoNetworkAlertViewUI instance;
    /// <summary>
    /// Awake stores this object in the static field; if a second instance wakes, it replaces the
    /// first.
    /// </summary>
    void Awake(){
        instance=this;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(PanelNames.NoNetworkAlertView, false);
    }
}

//UI界面名称
public class PanelNames
{
    public const string MainPanel = "MainPanel";  //主界面
    public const string ShopPanel = "ShopPanel";  //商店
    public const string UpgradeMaxPanel = "UpgradeMaxPanel";  //到达最高等级
    public const string GamePause = "GamePausePanel";  //游戏暂停
    public const string Resurrection = "ResurrectPanel";  //复活
    public const string GameOver = "GameOverPanel";  //游戏结束
    public const string UnlockRole = "UnlockRolePanel";  //解锁角色
    /// <summary>
    /// Unlike the other values, this one is a path with a folder prefix rather than a bare panel
    /// name.
    /// </summary>
    public const string LoadGameScene = "currentUI/LoadingUI";  //加载游戏场景
    public const string ChargePanel = "ChargePanel";  //充值面板
    public const string ExitGame = "ExitGamePanel";  //退出游戏
    public const string TutorialPanel = "TutorialPanel";  //教程面板
    public const string SevenDayReward = "SevenDayReward";  //7天奖励
    public const string UseGamePropsPanel = "UseGamePropsPanel";  //使用游戏道具
    public const string RankPanel = "RankPanel";  //排行榜
    public const string NoNetworkAlertView = "NoNetworkAlertView";  //无网络提示框
    public const string ExchangePanel = "ExchangePanel";  //礼包领取
    public const string ActivityPanel = "ActivityPanel";  //活动
    public const string LotteryPanel = "LotteryPanel";  //抽奖
    public const string InputCodeView="InputCodeView";  //输入兑换码
    public const string PopAdPanel = "PopAdPanel";  //弹窗广告
    public const string GifPanel = "GifPanel";  //gif图片播放
    public const string SkipCGPanel = "SkipCGPanel";  //跳过CG动画
    public const string UpdateNicknamePanel = "UpdateNicknamePanel";  //随机昵称
    public const string BuyDiamondTipOnResurrection6 = "BuyDiamondTipOnResurrection6Panel";  //复活购买钻石6美元提示
    public const string BuyDiamondTipOnResurrection12 = "BuyDiamondTipOnResurrection12Panel";  //复活购买钻石12美元提示
    public const string ToyExchangePanel = "ToyExchangePanel";  //玩具兑换礼包面板
    public const string RideChoosePanel = "RideChoosePanel";  //坐骑选择面板
    public const string PetChoosePanel = "PetChoosePanel";  //宠物选择面板
    /// <summary>
    /// Values need not match their constant names: RoleChoosePanel resolves to "RolesPanel", so
    /// code must use the value, not the identifier.
    /// </summary>
    public const string RoleChoosePanel = "RolesPanel";  //角色选择面板
    public const string LoadingAllPetAssetPanel = "LoadingAllPetAssetPanel";  //正在加载所有宠物Asset资源
    public const string TaskPanel = "BearTaskPanel";  //任务面板
    public const string GameRun = "GameRunPanel";  //游戏过程
    /// <summary>
    /// RetreatPanel and Name are static fields rather than constants, so any code can reassign them
    /// at run time.
    /// </summary>
    public static string RetreatPanel = "GameRetreatPanel";  // 结算
    public static string Name = "BearPetAtlasPanel";

}
