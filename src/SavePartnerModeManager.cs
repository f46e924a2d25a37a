/*
 * Keeps the save-partner mode's progress in persistent player storage through static properties:
 * current mission, boss life, completion flag, free challenge count and boss leave time.
 * resetMission moves to a mission and refills these values from its config. ComplectCurrentMission
 * grants the rewards and marks the mission complete, and payChallengeCost decides whether a new
 * challenge is free or paid.
 */
using UnityEngine;
using ValbeVo;
using ValbeVo.FF;
using System;
using System.Collections.Generic;
using System.Globalization;

public class SavePartnerModeManager : MonoBehaviour
{
	//累计通关任务数
	public static  int CurMission{
		get{ 
            // Returns -1 when nothing is stored; the value is used both as a mission id and as the
            // fallback list index in getMission.
            return PlayerUtils.GetInt("SaveParnterMission",-1);
		}
		set{

            PlayerUtils.Save("SaveParnterMission",value);
		}
	}

	public static  DateTime  BossLeaveTime {
		get{
			// ToString and ParseExact both use the current culture's separators, so the stored
			// text only round-trips if the culture does not change between saving and loading.
			return  DateTime.ParseExact (MD5Code.Decode (PlayerPrefs.GetString ("SavePartner_BossTime")), "MM/dd/yyyy HH:mm:ss", CultureInfo.CurrentCulture);
		}
		set{ 
			PlayerPrefs.SetString ("SavePartner_BossTime",MD5Code.Encode(value.ToString("MM/dd/yyyy HH:mm:ss"))); 
		} 

	}
    
	public static int CurBossLife {
		get{
            return PlayerUtils.GetInt("Save_Boss_blood", 0);
		}
		set{
            PlayerUtils.Save("Save_Boss_blood", value);
		}
	}

    public static bool isMissionComplete{

		get{
            return PlayerUtils.GetInt("save_complete",0) == 1;
		}
		private set{ 
            PlayerUtils.Save("save_complete", value ? 1 : 0);
		}
	}

	public static int LeftChallengeTime{

		get{
            return PlayerUtils.GetInt("save_chaCount",0);
		}

		set{
            PlayerUtils.Save("save_chaCount", value);
		}

	}

	[ContextMenu("完成任务")]
	public static List<Item> ComplectCurrentMission ()
	{
		var mission = SavePartnerMissionManager.getMission (CurMission);
		var list = mission.RewardItemList;
		// All rewards are added before the completion flag is saved.
		foreach (var rew in list) {
			FFGameHelper.AddItemWithTimeLimitedRole(ItemManager.instance, rew);
		}
		isMissionComplete = true;

		return list;
	}

/// <summary>
/// 重置任务为下一个任务
/// </summary>
	public static SavePartnerMission resetMission (bool nextMission,bool refreshChallengeTime)
	{
		if (nextMission) {
			// The index is clamped at the last mission: with 5 missions and CurMission 4, the
			// increment gives 5, which is set back to 4.
			CurMission++;
			//严格检查
			if(!(CurMission < SavePartnerMissionManager.getMissionCount())){
				CurMission = SavePartnerMissionManager.getMissionCount() - 1;
			}
		}

		var mission = SavePartnerMissionManager.getMission (CurMission);
		isMissionComplete = false;
		if (refreshChallengeTime) {
			LeftChallengeTime = mission.freeChallengTime;
			// DateTime.Today plus one day is the next local midnight.
			BossLeaveTime = DateTime.Today.AddDays (1);
		}
		// Boss life refills to full on every reset, even when the challenge count is kept.
		CurBossLife = mission.BossMaxBlood;
		return mission;
	}

	public static void getTimeLimitedItem(Item rew){
		var item = ItemManager.instance.GetItem(rew.itemId);

		switch(item.tag)
		{
		case "role":
			// The duration in seconds from now comes from the Count of the item returned by
			// ItemManager, not from rew; tags other than these three change nothing.
			RoleManager.instance.getRoleAttr (item.itemId).TryLimitTime = DateTime.Now.AddSeconds (item.Count);
			break;
		case "pet":
			PetManager.instance.GetPetAttribute (item.itemId).m_Config.TryLimitTime = DateTime.Now.AddSeconds (item.Count);
			break;
		case "rider":
			RiderManager.instance.getRider (item.itemId).TryLimitTime = DateTime.Now.AddSeconds (item.Count);
			break;
		}
	}

	// 挑战次数不足时候的付费
	public static void payChallengeCost (CallBack_Void_B callback)
	{
		// The checks run in order: the daily VIP free challenge first, then the free count, then
		// payment. Nothing here calls the callback with false.
		if (VIPManager.HasVip () && !VIPManager.isTodayUsedFreeSavePartner ()) {
			VIPManager.setTodayUsedFreeSavePartner (true);
			callback (true);
			return;
		}
		if (LeftChallengeTime > 0) {
            LeftChallengeTime--;
			callback (true);
			return;
		}
		
		int payId = SavePartnerMissionManager.getMission (CurMission).AddTimePayConfig;

        GameHelper.dealPay(payId,300, -1,-1,PayReason.购买道具,PayPosCustom.Save_partner,()=>{
            callback(true);
        }); 
	}
}
