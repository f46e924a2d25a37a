/*
 * Implements UIInterface with fixed answers: most queries return constants, most actions are
 * empty, and both ref-taking use methods report success with a set duration. Only getDistance and
 * getPlayerScore read live data from DynamicData. overCg forwards a message to the scene object
 * named Control. acquiredToyCardDistance is the only property that keeps a value written to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestUIInterface : UIInterface
{
    /// <summary>
    /// Backing store for acquiredToyCardDistance, starting at 100 until a caller sets it; no other
    /// member reads it.
    /// </summary>
    private int cardDistance = 100;
    public int acquiredToyCardDistance
    {
        get
        {
            return cardDistance;
        }
        set
        {
            cardDistance = value;
        }
    }
    /// <summary>
    /// Returns null rather than an empty dictionary, so callers that iterate the result need a null
    /// check first.
    /// </summary>
    public Dictionary<int, Item> costItem()
    {
        return null;
    }
    public int getResurrectCount()
    {
        return 1;
    }
    public int getPlayerItemDropAdd()
    {
        return 0;
    }
    public bool getIsRowing()
    {
        return true;
    }
    public void setXiaobaiDistance(int distance)
    {
    }
    public bool UseRoleSkill(int skillID, bool release)
    {
        return false;
    }
    public string getStartTime()
    {
        return "0";
    }
    public bool isTutorial()
    {
        return false;
    }
    public void addPet()
    {
    }
    /// <summary>
    /// Casts DynamicData.RunDistance to int, which truncates toward zero; for example, 123.9
    /// becomes 123.
    /// </summary>
    public int getDistance()
    {
        return (int)DynamicData.RunDistance;
    }
    public bool isDoubleCoin()
    {
        return false;
    }
    public bool isPowerUpShark()
    {
        return false;
    }
    public bool isPowerUpDophin()
    {
        return false;
    }
    public void equipMagnet()
    {
    }
    public void equipShield()
    {
    }
    public void rideShark()
    {
    }
    public int getPowerUpItemNum()
    {
        return 0;
    }
    public int getRideSharkPropNum()
    {
        return 0;
    }
    public int getRideDolphinPropNum()
    {
        return 0;
    }
    /// <summary>
    /// Looks up the object named Control by name on each call. DontRequireReceiver means no error
    /// is raised if none of its components defines OverCG.
    /// </summary>
    public void overCg()
    {
        GameObject.Find("Control").SendMessage("OverCG",SendMessageOptions.DontRequireReceiver);
    }
    public string getObstacleName()
    {
        return "ObstacleName";
    }
    public string getPlayerRunTime()
    {
        return "";
    }
    /// <summary>
    /// Uses the same truncating cast as getDistance, applied to DynamicData.RunScore.
    /// </summary>
    public int getPlayerScore()
    {
        return (int)DynamicData.RunScore;
    }
    public void createRoadAndRole(bool bl)
    {
    }
    public void Resurrection()
    {
    }
    public Item acquiredToyCard
    {
        get
        {
            return null;
        }
        set
        {
        }
    }
    /// <summary>
    /// Always reports 1000; the empty setter discards any assignment.
    /// </summary>
    public int disCheck
    {
        get
        {
            return 1000;
        }
        set
        {
        }
    }
    public float getLoadAssetPercent()
    {
        return 0.0f;
    }
    /// <summary>
    /// Always true, paired with a load percent that stays fixed at 0.
    /// </summary>
    public bool isAssetLoading()
    {
        return true;
    }
    public bool isPre1000
    {
        get
        {
            return false;
        }
        set
        {
        }
    }
    public void OnRide()
    {
    }
    /// <summary>
    /// Returns true whatever DontStopBGM is, and changes no game state.
    /// </summary>
    public bool PauseGame(bool DontStopBGM = false)
    {
        return true;
    }
    public void ReverseGameState()
    {
    }
    public void SaveGameStateAndPause()
    {
    }
    public bool IsGameRunState()
    {
        return true;
    }
    public void ResumeGame()
    {
    }
    public void ConsumeGame()
    {
    }
    /// <summary>
    /// Writes 10.0 to duration and returns true for every PropType.
    /// </summary>
    public bool UseProp(PropType type, ref float duration)
    {
        duration = 10.0f;
        return true;
    }

    public void PlayHumanAnima(GameObject player)
    {
    }
    public void playHumanHello(GameObject player)
    {
    }
    /// <summary>
    /// Only logs, unlike the other animation methods here, which are empty.
    /// </summary>
    public void PlayChoiceAnima(int petId)
    {
        Debug.Log(" call local PlayChoiceAnima");
    }

    public void PlayRoleChoiceAnima(int aniId)
    {
        Debug.Log(" call local PlayRoleChoiceAnima");
    }

    public void PlayNeedPetAni()
    {
    }

    public string GetSkillName(int petId)
    {
        return null;
    }

    public float GetSkillCDTime(int petid, int evoLevel)
    {
        return 0.0f;
    }

    /// <summary>
    /// Both round-coin queries return 100 regardless of play.
    /// </summary>
    public int getSingleRoundCoin()
    {
        return 100;
    }
    public int getPlayerSingleRoundCurrencyWithoutEncode()
    {
        return 100;
    }

    public void addCoin(int num)
    {
    }
    public void setDoubleCoin(bool bl)
    {
    }
    /// <summary>
    /// Writes 20.0 to duration and returns true for any skill id and level.
    /// </summary>
    public bool UseSkill(int skillId, int level, ref float duration)
    {
        duration = 20.0f;
        return true;
    }

    /// <summary>
    /// Maps every skill id to item id 11.
    /// </summary>
    public int getSkillItemId(int skillId)
    {
        return 11;
    }

    public void PlayRoleFailAnim()
    {

    }

    /// <summary>
    /// Logs at error level each time it is called and does nothing else.
    /// </summary>
    public void UseBufferProp()
    {
        Debug.LogError("Use default bufferprop");
    }

    public bool UseDriverSkill(int skillID)
    {
        return false;
    }

    public void OnClickRetreat()
    {
    }
    public void setCallsAndDistance(int count, int money)
    {

    }
    public void UseRedPaperProp()
    {

    }

    public int[][] getRankInfo()
    {
        return null;
    }
    public bool setRelay(bool bl)
    {
        return false;
    }


    public bool IsIdlePlaying(GameObject pet)
    {
        return false;
    }

    public void playIdleAni(GameObject obj, int idle)
    {
    }
    #region 跑酷新手引导PRO相关

    public void SetTutorialManagerInputGesture(Gesture gesture)
    {
    }

    public bool GetTutorialManagerIsDragonGuid()
    {
        return false;
    }

    public void ResetPlayerHealty(int toValue)
    {
    }
    #endregion

    public void ReSetPlayerSpeed()
    {
    }


    public bool IsBossShowById(int bossId)
    {
        return false;
    }

    public void ChangeWeaponAfterBuyWeapon(int weaponId)
    {
    }

    /// <summary>
    /// The default of -1 has no effect here; the result is false for any id.
    /// </summary>
    public bool UseDriver(int driverId = -1)
    {
        return false;
    }

    /// <summary>
    /// Fixed at 2.0 for the pickup effect duration.
    /// </summary>
    public float getPickUpRiderUIEffectDuration()
    {
        return 2.0f;
    }

    public int getPlayerHealth()
    {
        return 0;
    }


    public void SetSpecialShootPoint(bool _IsShow, Vector3 _screenPos = new Vector3())
    {
    }

    public void GuideRoleSkillButton()
    {
    }

    public void IsShowRiderBtn(bool _isShow)
    {
    }

    public bool UsePetSkill()
    {
        return false;
    }

    public void ReloadPet()
    {
    }
    public void ReloadRide()
    {
    }

    public bool UseFlySkill()
    {
        return false;
    }



    public void HandleSwipe(int _dir)
    {
    }

    public void KillEnemy(int radius)
    {
    }

    /// <summary>
    /// All four CanUse checks return false, unlike UseProp and UseSkill, which report success.
    /// </summary>
    public bool CanUseRoleSkill(int skillID)
    {
        return false;
    }

    public bool CanUseDriverSkill(int skillID)
    {
        return false;
    }

    public bool CanUsePetSkill()
    {
        return false;
    }

    public bool CanUseFlySkill()
    {
        return false;
    }
}
