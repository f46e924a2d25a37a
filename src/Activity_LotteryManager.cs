/*
 * Loads lottery configurations from an XML path into a static list shared by all instances, and
 * keeps the free-draw timers and a free flag in player storage through PlayerUtils. Awake loads
 * the file and initialises each LotteryConfig, and the load callback reloads when an update
 * reports the same path. The lottery UI reads the static getters and timer properties to pick pay
 * configs and to decide whether a draw is free.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;  
using UnityEngine.UI;


public class Activity_LotteryManager : MonoBehaviour
{

    static List<LotteryConfig> LotteryConfigDates = new List<LotteryConfig>();


    public string xmlPath_LotteryConfig;
    
    public void Awake()
    {
        LoadLotteryXml();
    }
    
    private void LoadLotteryXml()
    {

        // init runs after every load, including reloads started from OnCfgUpdateResult, so each
        // entry's pools are rebuilt from its current item string.
        FileUtil.loadConfig(xmlPath_LotteryConfig, ref LotteryConfigDates, OnCfgUpdateResult, false);
      
        foreach (LotteryConfig config in LotteryConfigDates)
        {
            config.init();
        }
     
    }

    void OnCfgUpdateResult(string param)
    {
        // Only an update for this manager's own path triggers a reload. Other config paths are
        // ignored.
        if (param == xmlPath_LotteryConfig)
        {
            LoadLotteryXml();
        }
    }


    public static LotteryConfig getConfig()
    {
        return LotteryConfigDates[0];
    }

    /// <summary>
    /// Linear search by id. An unknown id falls back to the first entry instead of returning null.
    /// </summary>
    public static LotteryConfig getConfig(int configId)
    {
        for (int i = 0; i < LotteryConfigDates.Count; i++)
        {
            if (LotteryConfigDates[i].configId == configId)
                return LotteryConfigDates[i];
        }
        return LotteryConfigDates[0];
    }


    public static bool isLotteryFree
    {
        get
        {
            return PlayerUtils.GetInt("isLotteryFree", 1) == 1 ? true : false;
        }
        set
        {
            PlayerUtils.Save("isLotteryFree", value == true ? 1 : 0);
        }
    }

    public static DateTime nextNormalLotteryTime
    {
        get
        {
            // If nothing is stored yet, the default is "now", which makes the draw free on first
            // use. Save and default use the same "MM/dd/yyyy HH:mm:ss.fff" format so that ParseExact
            // can read them back.
            return DateTime.ParseExact(PlayerUtils.GetString("nextNormalLotteryTime", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.fff")), "MM/dd/yyyy HH:mm:ss.fff", CultureInfo.CurrentCulture);
        }
        set
        {
            PlayerUtils.Save("nextNormalLotteryTime", value.ToString("MM/dd/yyyy HH:mm:ss.fff"));
        }
    }

    public static DateTime nextAdvancedLotteryTime
    {
        get
        {
            return DateTime.ParseExact(PlayerUtils.GetString("nextAdvancedLotteryTime", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.fff")), "MM/dd/yyyy HH:mm:ss.fff", CultureInfo.CurrentCulture);
        }

        set
        {
            PlayerUtils.Save("nextAdvancedLotteryTime", value.ToString("MM/dd/yyyy HH:mm:ss.fff"));
        }
    }

    /// <summary>
    /// True when either timer has passed. For example, a normal timer in the past with the advanced
    /// timer still running returns true.
    /// </summary>
    public static bool isHaveFreeLotteryChance()
    {
        if (DateTime.Now > Activity_LotteryManager.nextAdvancedLotteryTime || DateTime.Now > Activity_LotteryManager.nextNormalLotteryTime)
        {
            return true;
        }
        return false;
    }
}
