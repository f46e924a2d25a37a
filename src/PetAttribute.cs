/*
 * Wraps one PetConfig and reads evolution prices from its comma-separated price strings; the buff
 * and skill queries return zero or an empty string.
 */
using UnityEngine;
using System;

public class PetAttribute
{
    public PetConfig m_Config;
	
    public PetAttribute( PetConfig config )
    {
        m_Config = config;
    }
	
    public float GetBuffBonus( int evoLevel )
    {
        return 0.0f;
    }
	
    public string GetBuffDescription()
    {
		return "";
    }
	
    public float GetSkillCD( int evoLevel )
    {
        return 0.0f;
    }
	
    public string GetSkillDescription()
    {
        return "";
    }

    /// <summary>
    /// evoleve is 1-based: with the default "5, 10, 15, 20, 25", level 2 reads prices[1], " 10",
    /// which int.Parse accepts with its leading space and returns 10; level 5 or higher returns 0.
    /// </summary>
    public int GetEvoLevelPrice(int evoleve)
    {
        if (evoleve >= 5)
        {
            return 0;
        }

        string strPrice = m_Config.m_StrEvolutionLevelPrice;
        string[] prices = strPrice.Split(',');

        return int.Parse(prices[evoleve - 1]);
    }
    public int GetEvoPrice(int evoleve)
    {
        if (evoleve >= 5)
        {
            return 0;
        }

        string strPrice = m_Config.m_StrEvolutionPrice;
        string[] prices = strPrice.Split(',');

        return int.Parse(prices[evoleve - 1]);
    }

    /// <summary>
    /// Flushes all pending PlayerPrefs writes to disk, not only this pet's.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.Save();
    }
}
