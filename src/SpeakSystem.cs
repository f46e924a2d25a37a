/*
 * Loads speech items and per-level speech models from two configs and picks which model to show
 * for the player's speak level, read as the count of the ItemID.SpeakBearLv item. Initialize loads
 * both tables, and OnCfgUpdateResult reloads whichever one a config update names. isShow, isVisit
 * and visit share a player key built from that level, so a once-only model stops showing after
 * visit is called at its level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class SpeakSystem
{
    private const string c_speak_attrs_name = "speaksItemsAttrs";
    private const string c_speak_model_level_name = "speakModelLevels";

    private static SpeakSystem s_instance;
    public static SpeakSystem instance
    {
        get
        {
            if (s_instance == null) s_instance = new SpeakSystem();
            return s_instance;
        }
    }

    private Dictionary<int, SpeakItem> m_dicSpeakItems = new Dictionary<int, SpeakItem>();
    private Dictionary<int, SpeakModelLevel> m_dicSpeakModel = new Dictionary<int, SpeakModelLevel>();

    public void Initialize()
    {
        loadSpeaksItemsAttrs();
        loadSpeaksModelLevel();
    }

    /// <summary>
    /// Clears the table before refilling it, so a reload replaces it; a repeated ID throws from
    /// Dictionary.Add.
    /// </summary>
    private void loadSpeaksItemsAttrs()
    {
        List<SpeakItem> list = new List<SpeakItem>();
        FileUtil.loadConfig(c_speak_attrs_name, ref list, OnCfgUpdateResult, false);
        m_dicSpeakItems.Clear();
        foreach (SpeakItem data in list)
        {
            data.init();
            m_dicSpeakItems.Add(data.ID, data);
        }
    }

    private void loadSpeaksModelLevel()
    {
        List<SpeakModelLevel> list = new List<SpeakModelLevel>();
        FileUtil.loadConfig(c_speak_model_level_name, ref list, OnCfgUpdateResult, false);
        m_dicSpeakModel.Clear();
        foreach (SpeakModelLevel data in list)
        {
            data.init();
            m_dicSpeakModel.Add(data.ID, data);
        }

    }
    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName.Equals(c_speak_attrs_name))
        {
            loadSpeaksItemsAttrs();
        }
        else if (cfgName.Equals(c_speak_model_level_name))
        {
            loadSpeaksModelLevel();
        }
    }

    /// <summary>
    /// Returns the ID of the first model in dictionary order whose level matches. Once-only models
    /// qualify only until visit has been called at that level, and the result is -1 when nothing
    /// matches.
    /// </summary>
    public int isShow()
    {
        int level = ItemManager.instance.GetItem(ItemID.SpeakBearLv).Count;
        foreach (KeyValuePair<int, SpeakModelLevel> var in m_dicSpeakModel)
        {
            if (var.Value.level == level && (
                (var.Value.isOnce() && !isVisit()) ||
                (!var.Value.isOnce())))
            {
                return var.Value.ID;
            }
        }
        return -1;
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown ID rather than returning null.
    /// </summary>
    public SpeakModelLevel getSpeakModelLevel(int id) 
    {
        return m_dicSpeakModel[id];
    }

    public SpeakItem getSpeakItem(int id)
    {
        return m_dicSpeakItems[id];
    }

    public bool isVisit()
    {
        int lvlCount = ItemManager.instance.GetItem(ItemID.SpeakBearLv).Count;
        return PlayerUtils.GetInt("speak_system_level" + lvlCount, 0) == 1;
    }

    public void visit() {
        int lvlCount = ItemManager.instance.GetItem(ItemID.SpeakBearLv).Count;
        PlayerUtils.Save("speak_system_level" + lvlCount, 1);
    }
}
