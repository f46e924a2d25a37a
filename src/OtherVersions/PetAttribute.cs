/*
 * Wraps a pet's config together with its changeable state, and derives buff, skill and evolution
 * values from them. The on-boat flag is read from player storage at construction and written back
 * by Save, under a key that ends with the pet id.
 */
using UnityEngine;
using System;

/// <summary>
/// 宠物属性类 包含所有会变化的属性
/// </summary>
public class PetAttribute
{
    public PetConfig m_Config;
    public int m_Age = 0;

    public PetBuff m_PetBuff;
    public bool m_IsOnBoat;
    public int m_EvoLevel;

    public int m_Exp;

    public PetAttribute(PetConfig config)
    {
        this.m_Config = config;
        if (PlayerUtils.GetInt("PetAttribute.m_IsOnBoat" + config.m_PetId, 0) == 1)
        {
            m_IsOnBoat = true;
        }
        else
            m_IsOnBoat = false;
    }

    public float GetBuffBonus(int evoLevel)
    {
        // Grows linearly from level 1: with an initial bonus of 10, an increment of 2 and evoLevel
        // 3, it returns 10 + 2*2 = 14.
        return m_PetBuff.m_InitBonus + (evoLevel - 1) * m_PetBuff.m_BonusIncrement;
    }

    public string GetBuffDescription()
    {
        return m_PetBuff.m_Description;
    }

    public float GetSkillCD(int evoLevel)
    {
        return PetManager.SharedPetManager().mPetInf.GetSkillCDTime(m_Config.m_SkillId, evoLevel);
    }

    public string GetSkillDescription()
    {
        return PetManager.SharedPetManager().mPetInf.GetSkillName(m_Config.m_SkillId);
    }

    /// <summary>
    /// 获取宠物进化等级价格
    /// </summary>
    /// <returns></returns>
    public int GetEvoLevelPrice(int evoleve)
    {
        if (evoleve >= 5)
            return 0;
        string ss = m_Config.m_StrEvolutionLevelPrice;
        string[] strSplit = ss.Split(new char[] { ',' }); //分割字符串
        // Level 1 reads the first comma-separated price, so levels 1 to 4 map to indexes 0 to 3;
        // level 5 and above returns 0 before this point.
        return int.Parse(strSplit[evoleve-1]);
    }

    /// <summary>
    /// 获取宠物进化价格
    /// </summary>
    /// <returns></returns>
    public int GetEvoPrice(int evoleve)
    {
        if (evoleve >= 5)
            return 0;
        string ss = m_Config.m_StrEvolutionPrice;
        string[] strSplit = ss.Split(new char[] { ',' }); //分割字符串
        return int.Parse(strSplit[evoleve - 1]);
    }

    public void Save()
    {
        PlayerUtils.Save("PetAttribute.m_IsOnBoat" + m_Config.m_PetId, m_IsOnBoat?1:0);
        // Flushes PlayerPrefs to disk after the flag is stored as 1 or 0.
        PlayerPrefs.Save();
    }

}
