/*
 * Holds one pet's configuration and exposes its saved progress through PlayerUtils keys suffixed
 * with m_PetId: egg stage, hatch deadline, trial expiry and trial flag. Ownership and pet level
 * come from the Item that ItemManager returns for the pet id, while feed level and feed cap come
 * from FeedManager. getPetEggState combines ownership, the stored stage, the hatch deadline and
 * the feed level into the current egg stage, and StartHatch begins the timer. dealSuccess applies
 * a finished purchase for unlock, level-up or feed-full, and Init fills levelIds from levelStrs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ValbeVo.FF;
using UnityEngine;

[Serializable]
public class PetConfig : IPayData
{
#region OldPetConfig
    public const string c_tag = "pet";												// 保存对应的TAG
	
    public int m_PetId = 0;
    public int m_Version = 1;
    public int m_InitLevel = 1;
    public int index = 1;
    private EggState curEggState = EggState.Egg;
    public int isFeedFromEgg = 0;
    public float BrokenSecTime;   //需要孵化的时间，单位秒
    public int HatchFeedLevel;
    public System.DateTime EggBrokenTime
    {
        get {
            string key = "EggBrokenTime" + m_PetId;
            // A missing key defaults to one day ago, so an egg that never started hatching reads
            // as already past its timer. The stored format must match this pattern, read back
            // with the same culture the setter writes with.
            return DateTime.ParseExact(PlayerUtils.GetString(key, DateTime.Now.AddDays(-1f).ToString("MM/dd/yyyy HH:mm:ss")), "MM/dd/yyyy HH:mm:ss", CultureInfo.CurrentCulture);
        }
        set
        {
            string key = "EggBrokenTime" + m_PetId;
            PlayerUtils.Save(key, value.ToString("MM/dd/yyyy HH:mm:ss"));
        }
    }
    public EggState curEggStateLocal
    {
        get
        {
            // A missing key reads as 1, which maps to Egg; any number outside the four cases also
            // falls back to Egg.
            int state = PlayerUtils.GetInt("curEggStateLocal" + m_PetId, 1);
            switch (state)
            {
                case 1:
                    return EggState.Egg;
                case 2:
                    return EggState.BrokenEgg;
                case 0:
                    return EggState.Hatched;
                case 3:
                    return EggState.Hatching;
                default:
                    return EggState.Egg;
            }
        }
        set
        {
            PlayerUtils.Save("curEggStateLocal" + m_PetId, (int)value);
        }
    }
    public EggState getPetEggState()
    {
        // Pets not raised from an egg report Hatched regardless of stored state.
        if (isFeedFromEgg != 1)
        {
            return EggState.Hatched;
        }
        else
        {
            // An unowned pet always reads as an unopened egg.
            if (Iitem.Count <= 0)
                return EggState.Egg;
            // While Hatching, the stage changes only once the deadline has passed, and that result
            // is returned without being saved; before the deadline the stored Hatching is
            // returned.
            if (curEggStateLocal == EggState.Hatching)
            {
                if (DateTime.Now >= EggBrokenTime)
                {
                    // With HatchFeedLevel 3, feed level 2 gives 3 >= 3 and hatches; feed level 1
                    // leaves a broken egg.
                    if (petFeedLevel + 1 >= HatchFeedLevel)
                    {
                        return EggState.Hatched;
                    }
                    return EggState.BrokenEgg;
                }
            }
            else if(curEggStateLocal == EggState.BrokenEgg)
            {
                // Unlike the Hatching branch, this one saves its result, so a broken egg that
                // reaches the feed threshold stays Hatched afterwards.
                if(petFeedLevel+1 >= HatchFeedLevel)
                {
                    curEggStateLocal = EggState.Hatched;
                }
                else
                {
                    curEggStateLocal = EggState.BrokenEgg;
                }
            }
            return curEggStateLocal;
        }
    }
    public void StartHatch(CallBack_Void callback = null)
    {
        // Non-egg pets get no deadline, no state change and no callback.
        if (isFeedFromEgg == 1)
        {
            EggBrokenTime = DateTime.Now.AddSeconds(BrokenSecTime);
            curEggStateLocal = EggState.Hatching;
            if (callback != null) callback();
        }
    }
#endregion
    // 最低等级（解锁后的等级）
    public int minLevel { get { return m_InitLevel; } }
    public string desc = "";
    public string upgradePayConfigId = "";

    public string smallLogo = "pet_11";

    public string fightValue = "10,11,12,13,14";


    public int maxLevel;

    public int getMaxLevel()
    {
        return this.maxLevel;
    }
    public int getMinLevel()
    {
        return this.minLevel;
    }
    public int getUpgradepayConfigIDByLevel(int level)
    {
        if (!string.IsNullOrEmpty(upgradePayConfigId))
        {
            string[] ids = upgradePayConfigId.Split(',');
            int id;
            // With "11,12,13", level 2 reads 12 and level 5 is capped to the last entry, 13; an
            // entry that does not parse returns 0.
            if(int.TryParse(ids[Mathf.Min(ids.Length - 1,level - 1)], out id))
            {
                return id;
            }
        }
        return 0;
    }
    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return getUpgradepayConfigIDByLevel(level);
    }
    public int upgradePayId { get { return getUpgradepayConfigIDByLevel(petLevel); } }

    public int unlockPayConfigId = 0;

    public int getPayConfigIDUnlock()
    {
        // isTryEnd is 0 only after TryLimitTime is set on an unowned pet, and until then the
        // discounted unlock id is offered.
        if (isTryEnd == 0)
            return UnlockPayItemId_withDiscount;
        return unlockPayConfigId;
    }
    public int quickPayItemId = 0;
    public int getPayConfigIDQuickUpgrade()
    {
        return quickPayItemId;
    }

    private Item _item;
    public Item Iitem
    {
        get
        {
            // The first Item that ItemManager returns for m_PetId is kept and reused by every
            // later read.
            if (_item == null)
            {
                _item = ItemManager.instance.GetItem(m_PetId);
            }
            return _item;
        }
    }

    public bool isGet()
    {
        return Iitem.Count > 0;
    }

    public bool isHavePet { get { return isGet(); } }
    public int petLevel { get { return Iitem.Level; } }
    public int feedItemsConfigId;
    public int getAdditionIDByLevel(int level)
    {
        if (!string.IsNullOrEmpty(additionId))
        {
            // level is 1-based here: level 1 reads the first number in additionId.
            return ValbeVo.FF.FFGameHelper.StringToInts(additionId, ',')[level - 1];
        }
        return 0;
    }
    /// <summary>
    /// 获取对应宠物的技能
    /// </summary>
    /// <returns></returns>
    public SkillV2 getSkill()
    {
        return SkillConfigManager.getSkill(m_SkillId);
    }
    public int m_SkillId = 0;
    public float petExp
    {
        get
        {            
            return FeedManager.getItemFeedExp(m_PetId);
        }
    }
    public int petFeedLevel
    {
        get
        {
            // Feed level is keyed by the item's itemId, whereas petExp is keyed by m_PetId.
            return FeedManager.getFeedLevel(Iitem.itemId);
        }
    }
    public bool isMaxExp
    {
        get
        {
            // Needs a loaded FeedConfig whose FeedId equals feedItemsConfigId.
            return petFeedLevel >= FeedManager.getFeedConfig(feedItemsConfigId).maxFeedLevel;
        }
    }
    public int PetFeedMaxLeve
    {
        get
        {
            return FeedManager.getFeedConfig(feedItemsConfigId).maxFeedLevel;
        }
        
    }    

    /// <summary>
    /// 碎片id
    /// </summary>
    public int upgradeFragmentId;
    /// <summary>
    /// 与碎片交换数量关系
    /// </summary>
    public string levelStrs;
    public int UnlockPayItemId_withDiscount = 0;
    public string gradeSpriteName = "grade_A";

    public List<int> levelIds;
    [NonSerialized]
	public int[] m_ExpByLevel = null;
    public String m_StrExpByLevel = "100, 200, 300, 400, 500, 600, 700, 800, 900, 1000,\r\n\t\t1100, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000,\r\n\t\t2100, 2200, 2300, 2400, 2500, 2600, 2700, 2800, 2900, 3000";
    public String m_FoodPackByLevel = "72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5,\r\n        72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5,\r\n        72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5, 72_5";
    // 外观进化等级
    public String m_EvolutionByLevel = "5_1, 10_1, 15_2, 20_2, 25_2";                 // Lv5_1, Lv10_1, Lv15_2, Lv20_2, Lv25_2（等级1上一阶段的外形模型， 等级2上二阶段的外形模型）
    public String m_StrEvolutionLevelPrice = "5, 10, 15, 20, 25";
    public String m_StrEvolutionPrice = "5, 10, 15, 20, 25";
    public String m_DescriptionOnEvo = "进化后会发生变化$ 进化后会发生变化$ 进化后会发生变化$ 进化后会发生变化$ 进化后会发生变化";         // 进化后的描述
	
    public int m_MaxLevel
    {
        get
        {
            // m_ExpByLevel is excluded from serialization, so the count is 0 until something
            // assigns the array.
            if (m_ExpByLevel != null)
            {
                return m_ExpByLevel.Length;
            }
            return 0;
        }
    }
    public int m_MaxEvoLevel
    {
        get
        {
            if (m_EvolutionByLevel != null)
            {
                // The default string has five entries, so the maximum evolution level is 6.
                string[] tmps = m_EvolutionByLevel.Split(',');
                return tmps.Length + 1;
            }
            return 0;
        }
    }
    /// <summary>
    /// 限时试用到期时间
    /// </summary>
    public DateTime TryLimitTime
    {
        get
        {
            string key = "try_pet" + m_PetId;
            // A missing key defaults to one day ago, so a pet with no trial is never in its trial
            // window; the value is read back with DateTime.Parse in the current culture.
            return DateTime.Parse(PlayerUtils.GetString(key, DateTime.Now.AddDays(-1f).ToString("MM/dd/yyyy HH:mm:ss")));
        }
        set
        {
            // Starting a trial on an unowned pet marks the trial as not ended, which switches
            // getPayConfigIDUnlock to the discounted id.
            if (!isGet())
                isTryEnd = 0;
            string key = "try_pet" + m_PetId;
            PlayerUtils.Save(key, value.ToString("MM/dd/yyyy HH:mm:ss"));
        }
    }
    public bool isInTryTime()
    {
        return DateTime.Now < TryLimitTime;
    }
    /// <summary>
    /// 是否结束限时体验了？
    /// </summary>
    public int isTryEnd
    {
        get
        {
           // Defaults to 1 when never written.
           return PlayerUtils.GetInt("try" + m_PetId, 1);
        }
        set
        {
          PlayerUtils.Save("try"+m_PetId, value);
        }
    }
    /// <summary>
    /// Goes negative once the trial has expired; fractional seconds are truncated.
    /// </summary>
    public int leftTryTime { get { TimeSpan span = TryLimitTime - DateTime.Now; return (int)span.TotalSeconds; } }

    public int getPropertyInfoByLevel(int level, int index)
    {
        if (!string.IsNullOrEmpty(additionId))
        {
            var values = additionId.Split(',');
            // additionId is read as a flat table with maxLevel entries per property: with maxLevel
            // 5, level 2 and index 1 read values[7].
            return int.Parse(values[level + index * maxLevel]);
        }
        return 0;
    }
    //附加数字id用逗号隔开
    public string additionId = "";
    public bool off = false;


    public void dealSuccess(DealReason reason, int toLevel)
    {
        switch (reason)
        {
            case DealReason.UnLock:
                // Unlocking ends any running trial and closes a trial left open by the
                // TryLimitTime setter.
                PetManager.instance.is_OnTrial = false;
                if (isTryEnd == 0)
                {
                    isTryEnd = 1;
                }
                // Adds 1 - Count so the pet ends with a count of exactly one: 0 owned adds 1, 1
                // owned adds 0.
                ItemManager.instance.AddItem(m_PetId, 1 - Iitem.Count);
                ItemManager.instance.UpgradeItemTo(m_PetId, toLevel);
                
                
                var tip = "恭喜您解锁 " + Iitem.name;
                // A pet raised from an egg is not made current here even when its model exists; a
                // missing model is downloaded when there is internet, otherwise the tip asks the
                // player to go online.
                if (isFeedFromEgg == 0 && PetManager.instance.IsPetHasModel(m_PetId))
                {
                    PetManager.instance.curPetId = Iitem.itemId;                    
                }
                else if (!PetManager.instance.IsPetHasModel(m_PetId))
                {
                    if (PaymentManager.instance.paymentSdk.isHaveInternet)
                        PetManager.instance.DownloadPet(m_PetId);
                    else
                    {
                        tip += "\n请联网下载宠物";
                    }
                }
                UIManager.instance.showAlertTip(tip);
			    // Fires after the item count and level are already updated, so listeners see the
			    // unlocked state.
			    PetManager.instance.OnPetUnlockEvent.Invoke(Iitem.itemId);
                
                break;


            case DealReason.LevelUp:
                ItemManager.instance.UpgradeItemTo(m_PetId, toLevel);
                PetManager.instance.OnPetUpgradeEvent.Invoke();
                break;

            case DealReason.FeedFull:
                // Sets both the item level and the stored feed level, the latter to the config's
                // maxFeedLevel, before raising the feed-full event.
                ItemManager.instance.UpgradeItemTo(m_PetId, toLevel);
                FeedManager.FeedItem(m_PetId,PetFeedMaxLeve);
                FeedManager.instance.OnPetFeedFullEvent.Invoke();                
                break;
        }
    }

    public void Init()
    {
        // levelIds must already be non-null; entries that don't parse are skipped, and each call
        // appends again, so calling twice duplicates the list.
        if (!string.IsNullOrEmpty(levelStrs))
        {
            string[] targets = levelStrs.Split(',');
            int len = targets.Length;
            int res;
            for (int i = 0; i < len; i++)
            {
                if (int.TryParse(targets[i], out res))
                {
                    levelIds.Add(res);
                }
            }
        }    
    }
}
