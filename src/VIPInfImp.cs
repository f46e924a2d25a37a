using UnityEngine;

/// <summary>
/// VIPManager（EasyVIP.cs）用到的界面接口的实现
/// </summary>
public class VIPInfImp : VIPInf
{
    public bool GetShowFingerInButton()
    {
        return DataController.instance.GetShowFingerInButton();
    }

    public bool GetCloseAllColliderInVIPUI()
    {
        return DataController.instance.GetCloseAllColliderInVIPUI();
    }

    /// <summary>
    /// VIP界面不显示模型，只给出等级标记和是否是默认（未拥有）的道具
    /// </summary>
    public GameObject RefreshModel(int itemId, int level, bool isNew, out string levelFlag, out bool isDefault)
    {
        Item item = ItemManager.instance.GetItem(itemId);
        levelFlag = "Lv" + level;
        isDefault = !isNew && item.Count <= 0;
        return null;
    }

    public string GetAdditionDesc(int additionId)
    {
        AdditionItem addition = AdditionManager.instance.GetAddition(additionId);
        return addition != null ? addition.desc : "";
    }

    /// <summary>
    /// 成为VIP后打开签到界面领VIP奖励
    /// </summary>
    public void GetSevenDayRewardVip()
    {
        SevenDayRewardUI.Show();
    }

    public void ShowVIPRewardUI()
    {
        UIManager.instance.ShowPanel(UIPanelNames.VIPRewardUI);
    }
}
