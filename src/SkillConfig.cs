/*
 * Loads skill definitions from the "skillConfig" configuration into a static table keyed by skill
 * id, and serves them with cooldown and duration set for the player's current item level.
 * SkillConfigManager.Initialize fills a list through FileUtil.loadConfig. It then calls Init on
 * each SkillV2, which parses the comma-separated cdTimeStr and durationStr into integer lists. The
 * load runs again when the loader reports that config as updated. getSkill writes the level values
 * into the cached instance's cdTime and duration before returning it.
 */
using ValbeVo.FF;

using UnityEngine;

using System;
using System.Collections.Generic;

using LitJson;

/// <summary>
/// SkillV2 also serves as the pay target for unlocking a skill. Only dealSuccess and getMinLevel do
/// work; the other IPayData members throw NotSupportedException.
/// </summary>
public class SkillV2 : IPayData
{
    public int skillID = 1;
    public int itemID = 150;
    public float cdTime = 10f;
    public float duration = 0;
    public int ownerType = 0;
    public int skillType = 0;
    public int initiative = 0;
    /// <summary>
    /// Filled by Iitem on first read and kept from then on, so a later change to itemID does not
    /// replace it.
    /// </summary>
    private Item _item;

    public string cdTimeStr = "";
    public string durationStr = "";
    /// <summary>
    /// Filled by Init from cdTimeStr and indexed by level; for example "10,8,6" yields [10, 8, 6].
    /// </summary>
    public List<int> cdTimeList = new List<int>();
    public List<int> durationList = new List<int>();

    public string cdTimeInfoStr = "";
    public string durationInfoStr = "";

    public string[] getSkillPreviewImages { get { return FFGameHelper.StringToStrings(this.skillPreviewImagesStr, ','); } }
    public string skillPreviewImagesStr = "";

    /// <summary>
    /// Levels past the end use the last entry: with [10, 8, 6], level 1 gives 8 and level 7 gives
    /// 6. An empty list or a negative level makes the indexer throw ArgumentOutOfRangeException.
    /// </summary>
    public int getCDTimeByLevel(int level)
    {
        if (level >= cdTimeList.Count)
        {
            return cdTimeList[cdTimeList.Count - 1];
        }
        else
        {
            return cdTimeList[level];
        }
    }
    /// <summary>
    /// cdTimeInfoStr is a format string whose {0} receives that level's cooldown.
    /// </summary>
    public string getCDTimeInfoByLevel(int level)
    {
        return string.Format(this.cdTimeInfoStr, getCDTimeByLevel(level));
    }

    public int getDurationByLevel(int level)
    {
        if (level >= durationList.Count)
        {
            return durationList[durationList.Count - 1];
        }
        else
        {
            return durationList[level];
        }
    }
    public string getDurationInfoByLevel(int level)
    {
        return string.Format(durationInfoStr, getDurationByLevel(level));
    }

    /// <summary>
    /// Entries that fail int.TryParse are logged and skipped, so "10,x,6" yields [10, 6] and every
    /// later level moves down one index. Each call appends, so a second call on the same instance
    /// doubles the lists.
    /// </summary>
    public void Init()
    {
        if (!string.IsNullOrEmpty(cdTimeStr))
        {
            string[] cdTimes = cdTimeStr.Split(',');
            int cnt = cdTimes.Length;
            for (int i = 0; i < cnt; i++)
            {
                int time;
                if (int.TryParse(cdTimes[i], out time))
                {
                    cdTimeList.Add(time);
                }
                else
                {
                    Debug.LogError("解析技能信息出错");
                }
            }
        }
        if (!string.IsNullOrEmpty(durationStr))
        {
            string[] cdTimes = durationStr.Split(',');
            int cnt = cdTimes.Length;
            for (int i = 0; i < cnt; i++)
            {
                int time;
                if (int.TryParse(cdTimes[i], out time))
                {
                    durationList.Add(time);
                }
                else
                {
                    Debug.LogError("解析技能信息出错");
                }
            }
        }

    }

    /// <summary>
    /// Copies the scalar fields and the two source strings. The lists are assigned by reference, so
    /// the clone and the original share them. The info strings and the preview image string keep
    /// their defaults.
    /// </summary>
    public SkillV2 Clone()
    {
        return new SkillV2()
        {
            skillID = skillID,
            itemID = itemID,
            cdTime = cdTime,
            duration = duration,
            ownerType = ownerType,
            skillType = skillType,
            initiative = initiative,
            cdTimeList = cdTimeList,
            durationList = durationList,
            cdTimeStr = cdTimeStr,
            durationStr = durationStr,
        };
    }

    #region IPayData数据

    public Item Iitem
    {
        get
        {
            if (_item == null)
                _item = ItemManager.instance.GetItem(itemID);
            return _item;
        }
    }

    public void dealSuccess(DealReason reason, int toLevel)
    {
        switch (reason)
        {
            case DealReason.Unlock:
                // Passes 1 minus the current count, so a count of 0 gives +1 and a count of 3
                // gives -2, leaving a count of one.
                ItemManager.instance.AddItem(itemID, 1 - Iitem.Count);
                break;
            default:
                break;
        }
    }

    public int getMaxLevel()
    {
        throw new NotSupportedException();
    }

    public int getMinLevel()
    {
        return 1;
    }

    public int getPayConfigIDQuickUpgrade()
    {
        throw new NotSupportedException();
    }

    public int getPayConfigIDUnlock()
    {
        throw new NotSupportedException();
    }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        throw new NotSupportedException();
    }

    public bool isGet()
    {
        throw new NotSupportedException();
    }

    #endregion

}

public class SkillConfigManager
{
    /// <summary>
    /// Keyed by skillID and rebuilt by LoadCfg.
    /// </summary>
    private static Dictionary<int, SkillV2> skills = new Dictionary<int, SkillV2>();
    private const string CFG_NAME = "skillConfig";

    public static void Initialize()
    {
        LoadCfg();
    }

    static void LoadCfg()
    {
		List<SkillV2> l = new List<SkillV2>();
        // The callback receives config update notifications; OnCfgUpdateResult checks the name and
        // reloads.
        FileUtil.loadConfig<List<SkillV2>>(CFG_NAME, ref l, OnCfgUpdateResult);
        // A null or empty result keeps the previous table, because the table is cleared only once
        // new entries exist. Dictionary.Add throws on a repeated skillID.
        if (l != null && l.Count > 0)
        {
            int cnt = l.Count;
            skills.Clear();
            for (int i = 0; i < cnt; i++)
            {
				SkillV2 itc = l[i];
                itc.Init();
                skills.Add(itc.skillID, itc);
            }
        }
    }

    private static void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == CFG_NAME)
        {
            LoadCfg();
        }
    }

    public static SkillV2 getSkill(int skillId)
    {
        if (skills.ContainsKey(skillId))
        {
			SkillV2 skill = skills[skillId];
            // The level comes from the skill's item. The values are written into the shared cached
            // instance, so every holder of it sees the latest level's numbers.
            skill.duration = skill.getDurationByLevel(skill.Iitem.Level);
            skill.cdTime = skill.getCDTimeByLevel(skill.Iitem.Level);
            return skill;
        }
        else
        {
            return DefaultSkill;
        }
    }

    /// <summary>
    /// Returned for unknown ids. Its lists are empty, and its cdTime, duration and itemID stay at
    /// the field defaults.
    /// </summary>
    private static SkillV2 DefaultSkill = new SkillV2()
    {
        skillType = 0,
        ownerType = 0,
    };

}
