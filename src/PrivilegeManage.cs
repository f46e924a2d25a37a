using UnityEngine;

/// <summary>
/// 开局特权：玩家拥有的特权（Privilege，存在PlayerUtils里）在每局开始时发放开局道具
/// （吸铁石、护盾、双倍金币）
/// </summary>
public class PrivilegeManage
{
    private const string KEY = "privilege_";
    private static PrivilegeManage _instance;
    private Privilege mPrivilege;

    public static PrivilegeManage instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PrivilegeManage();
            }
            return _instance;
        }
    }

    public Privilege privilege
    {
        get { return mPrivilege; }
    }

    public void Initialize()
    {
        mPrivilege.coinNumber = PlayerUtils.GetInt(KEY + "coinNumber", 0);
        mPrivilege.diamondNumber = PlayerUtils.GetInt(KEY + "diamondNumber", 0);
        mPrivilege.collectNumber = PlayerUtils.GetInt(KEY + "collectNumber", 0);
        mPrivilege.magnetNum = PlayerUtils.GetInt(KEY + "magnetNum", 0);
        mPrivilege.shildNum = PlayerUtils.GetInt(KEY + "shildNum", 0);
        mPrivilege.doubleCoinNum = PlayerUtils.GetInt(KEY + "doubleCoinNum", 0);
    }

    /// <summary>
    /// 开局时调用：按特权发放开局道具
    /// </summary>
    public void UsePrivilege()
    {
        if (mPrivilege.magnetNum > 0) ItemManager.instance.AddItem(ItemID.Magnet, mPrivilege.magnetNum);
        if (mPrivilege.shildNum > 0) ItemManager.instance.AddItem(ItemID.Shield, mPrivilege.shildNum);
        if (mPrivilege.doubleCoinNum > 0) ItemManager.instance.AddItem(ItemID.DoubleCoin, mPrivilege.doubleCoinNum);
    }
}
