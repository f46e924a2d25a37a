/*
 * Loads the mission list from a config file on Awake into a static list and parses each mission's
 * reward string. It reloads when the config update callback reports the same path. The static
 * lookups then serve missions to SavePartnerModeManager.
 */
using UnityEngine;
using System.Collections.Generic;
using ValbeVo.FF;

public class SavePartnerMissionManager : MonoBehaviour
{
	public string xmlPath_SavePatnerMission;
	public void Awake ()
	{
		LoadShopMissionXml ();   
	}

	void LoadShopMissionXml ()
	{

		FileUtil.loadConfig<List<SavePartnerMission>> (xmlPath_SavePatnerMission, ref SavePartnerMissionDatas,
            OnCfgUpdateResult);
		// Runs after every load, including reloads, so RewardItemList is rebuilt from the current
		// RewardItems.
		foreach (SavePartnerMission item in SavePartnerMissionDatas) {
			item.init ();
		}
	}

	void OnCfgUpdateResult (string param)
	{
		if (param == xmlPath_SavePatnerMission) {
			LoadShopMissionXml ();
		}
	}

	static List<SavePartnerMission> SavePartnerMissionDatas = new List<SavePartnerMission> ();

	public static SavePartnerMission getMission (int missionId)
	{

		for (int i = 0; i < SavePartnerMissionDatas.Count; i++) {
			if (SavePartnerMissionDatas [i].MissionId == missionId)
				return SavePartnerMissionDatas [i];
		}
		// The fallback treats CurMission as a list index, not an id, so it needs 0 <= CurMission <
		// count; the stored default of -1 would throw.
		return SavePartnerMissionDatas [SavePartnerModeManager.CurMission];
	}

	public static int getMissionCount ()
	{

		return SavePartnerMissionDatas.Count;
	}
}

[System.Serializable]
public class SavePartnerMission
{

	public int MissionId = 0;
	public int BossMaxBlood;
	public string RewardItems;
    public string MissionIcon;
    public int LevelId;
	public int freeChallengTime;
	public int AddTimePayConfig;
	public List<Item> RewardItemList;

	public void init ()
	{

		// RewardItems holds comma-separated id_count pairs: "11_3,12_1" builds two items, 11 x3
		// and 12 x1. Each pair needs both numbers.
		var rewards = RewardItems.StringToStrings (',');
		RewardItemList = new List<Item> ();
		for (int i = 0; i < rewards.Length; i++) {
			var item = new Item ();
			var id_count = rewards [i].StringToInts ('_');
			item.itemId = id_count [0];
			item.Count = id_count [1];
			RewardItemList.Add (item);
		}
	}
}
