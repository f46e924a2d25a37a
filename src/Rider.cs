/*
 * Holds one rider's configuration and derives per-level values from comma-separated strings, while
 * ownership, level and trial state are read from ItemManager, FeedManager and PlayerUtils. Init
 * must run before riderLevelIds and upgradeCounts are read. The IPayData methods supply payment
 * config ids, and dealSuccess applies the resulting unlock, level upgrade or full feed. Trial
 * state persists as a limit time and an isTryEnd flag keyed by itemId, and the unlock price
 * depends on that flag.
 */
using System;
using UnityEngine;
using ValbeVo.FF;

/// <summary>
/// 骑士相关的数据结构
/// </summary>
public class Rider : IPayData
{
    public const string c_tag = "rider";
    public int itemId = (int)ItemID.Rider;
    public int unlockPayItemId = 20;
    public int quickPayItemId = 21;
    public string smallLogo;
    public string gradeSpriteName = "grade_A";
    public string desc;
    public int maxLevel = 5;
    public int minLevel = 1;
    public string upgradePayConfigId = "";
    public int skillId;
    public string additionId = "";
    public string DieResurrectionTimes = "";
    public int feedItemsConfigId;
    public string fightValue = "10,11,12,13,14";
    
    public string riderLevelIdStrs = "";
    public System.Collections.Generic.List<int> riderLevelIds;
    public int useable;
    public string strUpgradeCount = "1,2,3,4,5";
    public System.Collections.Generic.List<int> upgradeCounts;
    public string propertyInfosStr = "";
    public bool off = false;
    //跳转到充值，折扣充值，充值小于这个值跳转原价，大于这个值跳折扣充值（第八关）
    public int UnlockPayItemId_withDiscount = 0;

    #region get data

    #region 坐骑复活时间
    public int getDieResurrectionTime(bool nextLevel = false)
    {
        // Uses the current feed level, or the next one when nextLevel is true.
        return getDieResurrectionTimeByLevel(riderFeedLevel + (nextLevel?1:0));
    }

    public int getDieResurrectionTimeByLevel(int level)
    {
        // The level is a zero-based index: with "30,25,20", level 1 gives 25.
        return FFGameHelper.StringToInts(DieResurrectionTimes, ',')[level];

    }
    #endregion
    
    #region 坐骑进阶技能附加值
    public int getAdditionIDByLevel(int level)
    {
        if (!string.IsNullOrEmpty(additionId))
        {
            // Unlike the resurrection times this index is one-based: with "4,5,6", level 1 gives
            // 4; an empty string gives 0.
            return FFGameHelper.StringToInts(additionId,',')[level-1];
        }

        return 0;
    }
    #endregion

    #region 获取可以释放技能的速度
    public SkillV2 getSkill() {
        // Sets cdTime and duration for the current feed level on the object SkillConfigManager
        // returns before handing it back.
        SkillV2 skill = SkillConfigManager.getSkill(skillId);
        int curLevel = riderFeedLevel;
        skill.cdTime = skill.getCDTimeByLevel(curLevel);
        skill.duration = skill.getDurationByLevel(curLevel);
        return skill;
    }
    #endregion

    #region 炼化相关的数据
    /// <summary>
    /// 经验百分比
    /// </summary>
    public float riderExp {
        get { return FeedManager.getItemFeedExp(itemId); }
    }

    /// <summary>
    /// 炼化等级
    /// </summary>
    public int riderFeedLevel {
        get { return FeedManager.getFeedLevel(Iitem.itemId); }
    }


    public bool isMaxExp {
        get { return riderFeedLevel >= FeedManager.getFeedConfig(feedItemsConfigId).maxFeedLevel; }
    }
    public int RiderFeedMaxLeve
    {
        get { return FeedManager.getFeedConfig(feedItemsConfigId).maxFeedLevel; }
    }
    #endregion

    /// <summary>
    /// 坐骑等级
    /// </summary>
    public int RiderLevel {
        get { return Iitem.Level; }
    }

    /// <summary>
    /// 根据坐骑等级 和 坐骑进阶等级，获取充值配置ID
    /// </summary>
    public int getUpgradePayConfigIDByLevel( int level ){
        if (!string.IsNullOrEmpty(upgradePayConfigId) ) {
            string[] arr = upgradePayConfigId.Split(',');
            // Clamps level to one below the entry count, then reads entry level-1: with "7,8,9,10"
            // and level 6, level becomes 3 and the result is 9. A non-numeric entry or an empty
            // string gives 0.
            level = Math.Min(level, arr.Length - 1);
            
            int payID = 0;
            if (int.TryParse(arr[level - 1], out payID) ){
                return payID;
            }
        }
        
        return 0;
    }

    /// <summary>
    /// 根据坐骑等级 和 坐骑进阶等级，获取属性配置的ID
    /// </summary>
    /// <param name="index">第几个配置列表</param>
    public int getPropertyInfosIDByLevel(int level, int index ) {
        if (!string.IsNullOrEmpty(propertyInfosStr)) {
            string[] arr = propertyInfosStr.Split(',');
            
            int payID = 0;
            // Entries are grouped in blocks of maxLevel per list: with maxLevel 5, level 2 and
            // index 1 read entry 7.
            if (int.TryParse(arr[level + index*maxLevel], out payID)) {
                return payID;
            }
        }

        return 0;
    }

    /// <summary>
    /// 进阶阶段：满级为第三阶段，3级起为第二阶段（2级的升级按钮即是进阶），其余为第一阶段
    /// </summary>
    public RiderAdvanceStage GetRiderAdvanceStage() {
        // With maxLevel 5, level 5 is the third stage, levels 3 and 4 the second, and lower levels
        // the first.
        return RiderLevel >= maxLevel ? RiderAdvanceStage.ThirdStage : RiderLevel >= 3 ? RiderAdvanceStage.SecondStage : RiderAdvanceStage.FirstStage;
    }

    #endregion

    #region base

    public void Init() {
        int id = 0;
        // Entries that are not integers are skipped, so an empty string adds nothing to
        // riderLevelIds.
        string[] strArr = riderLevelIdStrs.Split(',');
        int iSize = strArr.Length;
        for(int i = 0; i < iSize; i++) {
            if(int.TryParse(strArr[i], out id)) {
                riderLevelIds.Add(id);
            }
        }

        // upgradeCounts is only created when strUpgradeCount is non-empty; the default string
        // parses to 1 through 5.
        if (!string.IsNullOrEmpty(strUpgradeCount)) {
            upgradeCounts = new System.Collections.Generic.List<int>();
            strArr = strUpgradeCount.Split(',');
            foreach (string strUpCount in strArr) {
                if (int.TryParse(strUpCount, out id)) {
                    upgradeCounts.Add(id);
                }
            }
        }
    }
    public void Save() { }

    //体验结束时间心
    public DateTime TryLimitTime {
        // With nothing stored the limit defaults to a day ago, so a rider never put on trial is
        // not in trial time.
        get { return DateTime.Parse(PlayerUtils.GetString("try_pet" + itemId, DateTime.Now.AddDays(-1).ToString("MM/dd/yyyy HH:mm:ss"))); }
        set { 
            // Setting a limit on a rider not yet owned marks a trial as running, which switches
            // getPayConfigIDUnlock to the discount id.
            if(!isGet())
                isTryEnd     = 0;
            PlayerUtils.Save("try_pet" + itemId, value.ToString("MM/dd/yyyy HH:mm:ss")); 
        }
    }

    //是否在体验时间内
    public bool isInTryTime() {
        return DateTime.Now < TryLimitTime;
    }

    //体验是否结束
    public int isTryEnd {
        // Defaults to 1, meaning no trial is running; 0 is set only by the TryLimitTime setter.
        get { return PlayerUtils.GetInt("try" + itemId, 1); }
        set { PlayerUtils.Save("try" + itemId, value); }
    }
    /// <summary>
    /// 剩余体验
    /// </summary>
    public int leftTryTime {
        get {
            // Seconds until the trial ends, negative once it has passed.
            return (int)(this.TryLimitTime - DateTime.Now).TotalSeconds;
        }
    }

    public Item Iitem {
        get {
            // Fetched from ItemManager on first use and kept afterwards.
            if (this._item == null) {
                this._item = ItemManager.instance.GetItem(this.itemId);
            }

            return this._item;
        }
    }
    private Item _item;

    public void dealSuccess(DealReason reason,int toLevel) {
        switch (reason) {
            case DealReason.Unlock:
                RiderManager.instance.is_OnTrial = false;
                // A completed unlock ends any running trial; the count is then adjusted by 1 minus
                // the current count, so a count of 0 gets 1 added.
                if (this.isTryEnd == 0) {
                    this.isTryEnd = 1;
                }
                ItemManager.instance.AddItem(this.itemId, 1 - this.Iitem.Count);
                ItemManager.instance.UpgradeItemTo(this.itemId, toLevel);
                RiderManager.instance.OnRiderUnlockEvent.Invoke();
                RiderManager.instance.curRiderId = this.Iitem.itemId;
                UIManager.instance.showAlertTip("恭喜您解锁 " + this.Iitem.name);
                break;
            case DealReason.UpgradeLevel:
                ItemManager.instance.UpgradeItemTo(this.itemId, toLevel);
                RiderManager.instance.OnRiderUpgradeEvent.Invoke();
                break;
            case DealReason.UpgradePower:
                // Feeds straight to the configured maximum feed level.
                FeedManager.FeedItem(this.itemId, this.RiderFeedMaxLeve);
                FeedManager.instance.OnPetFeedFullEvent.Invoke();
                break;
        }

    }
    #endregion

    #region IPayData

    public int getMaxLevel() {
        return this.maxLevel;
    }

    public int getMinLevel() {
        return this.minLevel;
    }

    public int getPayConfigIDQuickUpgrade() {
        return this.quickPayItemId;
    }

    public int getPayConfigIDUnlock() {

        // A running trial (isTryEnd 0) prices the unlock at the discount id, otherwise at the
        // normal unlock id.
        if (this.isTryEnd == 0)
            return this.UnlockPayItemId_withDiscount;
        else
            return this.unlockPayItemId;
    }

    public int getPayConfigIDUpgradeByLevel(int level) {
        return this.getUpgradePayConfigIDByLevel(level);
    }

    public bool isGet() {
        // Owned means the item count is above zero.
        return this.Iitem.Count > 0;
    }

    #endregion
}
