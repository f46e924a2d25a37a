/*
 * One interface gathers calls for reading a run's state, pausing and resuming, using props and
 * skills, handling pets, drivers and rides, and playing character animations. It holds only
 * signatures, so every result and side effect comes from the implementing class.
 */
using UnityEngine;
using System.Collections.Generic;

public interface UIInterface
{
    int getPlayerItemDropAdd();
    bool getIsRowing();
    void setXiaobaiDistance(int distance);

    string getStartTime();
    bool isTutorial();

    void addPet();
    int getDistance();

    bool UseRoleSkill(int skillID, bool release);
    bool CanUseRoleSkill(int skillID);
    bool isDoubleCoin();
    bool isPowerUpShark();
    bool isPowerUpDophin();
    int getPowerUpItemNum();
    int getRideSharkPropNum();
    int getRideDolphinPropNum();
    void overCg();
    string getObstacleName();
    string getPlayerRunTime();
    int getPlayerScore();
    /// <summary>
    /// Keys are ints, so each key maps to at most one Item.
    /// </summary>
    Dictionary<int, Item> costItem();

    void createRoadAndRole(bool bl);

    void Resurrection();

    float getLoadAssetPercent();
    bool isAssetLoading();

    /// <summary>
    /// Read-write property, so implementers must keep state that callers can overwrite, unlike the
    /// getter methods.
    /// </summary>
    int acquiredToyCardDistance { get; set; }
    void PlayHumanAnima(GameObject player);

    void playHumanHello(GameObject player);
    int getSingleRoundCoin();
    int getPlayerSingleRoundCurrencyWithoutEncode();
    void addCoin(int num);
    void setDoubleCoin(bool bl);
    Item acquiredToyCard { get; set; }
    int disCheck { get; set; }
    bool isPre1000 { get; set; }

    void OnRide();

    /// <summary>
    /// A bare PauseGame() call passes false for DontStopBGM.
    /// </summary>
    bool PauseGame(bool DontStopBGM = false);
    void ReverseGameState();
    void SaveGameStateAndPause();
    bool IsGameRunState();

    void ResumeGame();
    /// <summary>
    /// duration is passed by ref, so the caller must assign it first and the implementation may
    /// change it.
    /// </summary>
    bool UseProp(PropType type, ref float duration);
    /// <summary>
    /// Same ref rule as UseProp: the caller's duration can come back changed.
    /// </summary>
    bool UseSkill(int skillId, int skillLevel, ref float duration);
    void PlayChoiceAnima(int petId);
    void PlayRoleChoiceAnima(int aniId);
    void PlayNeedPetAni();
    int getSkillItemId(int skillId);
    float GetSkillCDTime(int petid, int evoLevel);
    void PlayRoleFailAnim();
    void UseBufferProp();
    void UseRedPaperProp();

    /// <summary>
    /// A call with no argument passes -1 as driverId.
    /// </summary>
    bool UseDriver(int driverId = -1);
    bool UseDriverSkill(int skillID);
    bool CanUseDriverSkill(int skillID);

    void OnClickRetreat();

    void setCallsAndDistance(int count, int money);
    /// <summary>
    /// Jagged array: each inner array can have its own length.
    /// </summary>
    int[][] getRankInfo();

    bool setRelay(bool bl);

    bool IsIdlePlaying(GameObject pet);
    void playIdleAni(GameObject obj, int idle);
    float getPickUpRiderUIEffectDuration();
    int getPlayerHealth();

    void SetTutorialManagerInputGesture(Gesture gesture);
    bool GetTutorialManagerIsDragonGuid();
    void ResetPlayerHealty(int toValue);
    void ReSetPlayerSpeed();
    bool IsBossShowById(int bossId);
    void ChangeWeaponAfterBuyWeapon(int weaponId);
    /// <summary>
    /// Passing only the flag leaves _screenPos as new Vector3(), the zero vector.
    /// </summary>
    void SetSpecialShootPoint(bool _IsShow, Vector3 _screenPos = new Vector3());
    void GuideRoleSkillButton();
    void IsShowRiderBtn(bool _isShow);

    bool UsePetSkill();
    bool CanUsePetSkill();
    void ReloadPet();
    void ReloadRide();

    bool UseFlySkill();
    bool CanUseFlySkill();

    void HandleSwipe(int _dir);

    void KillEnemy(int radius);
}
