using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

using DG.Tweening;

public class ShopMission
{
    public int MissionId;
    public bool MissionStaus;
    public string MissionName;
    public string MissionIconName;

    public string MissionDesc;            // PERMANENT("永久"),  DAILY("每日") ONCE("一次性")
    public string MissionFinishCondition;
    public string MissionPrize;
    public  ShopMission(int _MissionId, string _MissionName, string _MissionIconName, string _MissionDesc, string _MissionFinishCondition, string _MissionPrize,bool _MissionStaus = false)
    {
        this.MissionId = _MissionId;
        this.MissionName = _MissionName;
        this.MissionIconName = _MissionIconName;
        this.MissionDesc = _MissionDesc;
        this.MissionFinishCondition = _MissionFinishCondition;
        this.MissionPrize = _MissionPrize;
        this.MissionStaus = _MissionStaus;
    }
    public void init()
    {
	
    }
}

/// <summary>
/// Loads shop missions from configuration at Awake and reloads when that configuration file reports
/// an update.
/// </summary>
public class ShopMissionManager : MonoBehaviour
{
    public string xmlPath_ShopMission;
    /// <summary>
    /// Static, so every instance and the static lookups share one list; the last load replaces it.
    /// </summary>
    static List<ShopMission> ShopMissionDatas = new List<ShopMission>();

    public static int ShopMissionCount { get { return ShopMissionDatas.Count; } }

    public void Awake()
    {
        LoadShopMissionXml();
    }

    void LoadShopMissionXml()
    {
        FileUtil.loadConfig(xmlPath_ShopMission, ref ShopMissionDatas, OnCfgUpdateResult);

        foreach (ShopMission cur in ShopMissionDatas)
            cur.init();
    }
    void OnCfgUpdateResult(string param)
    {
        if (param == xmlPath_ShopMission)
            LoadShopMissionXml();
    }

    public static ShopMission getShopMission(int missionId)
    {
        for (int i = 0; i < ShopMissionDatas.Count; i++)
            if (ShopMissionDatas[i].MissionId == missionId)
                return ShopMissionDatas[i];
        // Returns null when no mission has that id.
        return null;
    }
}
