/*
 * Loads shop mission config from xmlPath_ShopMission into a static list shared by all instances,
 * calls init on each entry, and reloads when the config loader reports an update for the same
 * path; lookups by mission id read the shared list.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

using DG.Tweening;

public class ShopMissionManager : MonoBehaviour
{
    public string xmlPath_ShopMission;
    static List<ShopMission> ShopMissionDatas = new List<ShopMission>();

    public static int ShopMissionCount { get { return ShopMissionDatas.Count; } }

    public void Awake()
    {
        LoadShopMissionXml();
    }

    void LoadShopMissionXml()
    {
        // The callback lets FileUtil report a changed config later; OnCfgUpdateResult then reloads
        // and re-inits the list.
        FileUtil.loadConfig(xmlPath_ShopMission, ref ShopMissionDatas, OnCfgUpdateResult);

        foreach (ShopMission cur in ShopMissionDatas)
            cur.init();
    }
    void OnCfgUpdateResult(string param)
    {
        // Reloads only for this manager's own path.
        if (param == xmlPath_ShopMission)
            LoadShopMissionXml();
    }

    /// <summary>
    /// Linear scan; on duplicate ids the first entry wins, and an unknown id gives null.
    /// </summary>
    public static ShopMission getShopMission(int missionId)
    {
        for (int i = 0; i < ShopMissionDatas.Count; i++)
            if (ShopMissionDatas[i].MissionId == missionId)
                return ShopMissionDatas[i];
        return null;
    }
}
