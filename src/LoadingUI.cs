/*
 * Runs the loading screen between the menu scene and the game scene. A caller first runs
 * StartLoadScene, which stores the load kind and target panel in static fields, writes run data
 * through GameDataManager and shows this panel. Start then runs LoadScene, which waits half a
 * second and starts the async scene load. Update polls GetLevelLoadProgress each frame to drive
 * the bar. When progress reaches 1, Update hides the panel and runs OnLoadEnd, which opens the
 * follow-up panel, starts music and, for menu loads, restores items swapped in for trial.
 * checkTryTimeEnd is a separate helper that offers purchase dialogs for trial items whose time has
 * run out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingUI : IptvPanel
{
    /// <summary>
    /// Shared with callers: StartLoadScene must set this before the panel is shown, because
    /// LoadScene and OnLoadEnd both branch on it.
    /// </summary>
    public static LoadingType loadingType;
    /// <summary>
    /// Used only for CustomUI loads, where OnLoadEnd opens "currentUI/" + toPanel; for example
    /// "Shop" opens "currentUI/Shop".
    /// </summary>
    public static string toPanel;
    /// <summary>
    /// Menu-group loads in LoadScene reset this to Empty; game loads leave it as it was.
    /// </summary>
    public static RoadType roadType = RoadType.Empty;
    public ProgressBar LoadingProgress;
    public Text LoadingProgressText;
    public GameObject objFTLOGO;
    /// <summary>
    /// True only for game-scene loads, where progress comes from BRAREDORInterface instead of the
    /// scene's AsyncOperation.
    /// </summary>
    private bool useLTLoadProgress = false;
    /// <summary>
    /// Set once the bar reaches 1, so that Update hides the panel and runs OnLoadEnd only once.
    /// </summary>
    private bool AlreadyLoaded = false;
    /// <summary>
    /// Stays null until the half-second delay in LoadScene ends, so GetLevelLoadProgress reports 0
    /// until then.
    /// </summary>
    AsyncOperation loadOperation;

    // Use this for initialization
    public void Start()
    {
        Init();
    }

    void Init()
    {
        if (objFTLOGO != null) {
            objFTLOGO.SetActive(false);
        }
        // Menu music stops here; OnLoadEnd starts the matching track after the load.
        MusicManager.instance.StopBGM();
        LoadingProgress.CurrentValue = 0;
        LoadingProgressText.text = "0%";
        StartCoroutine(LoadScene());
    }

    public IEnumerator LoadScene()
    {
        //这里先延时，由于加载UI资源，太小了，体验不好。
        yield return new WaitForSeconds(0.5f);
        // Game loads switch to the game scene and take their progress from
        // mInf.getLoadAssetPercent. Menu loads switch to the Menu scene and use the scene
        // operation's own progress. A value in neither group starts no load, and the bar stays at
        // 0.
        switch (loadingType)
        {
            case LoadingType.LevelMode:
            case LoadingType.SavePartner:
            case LoadingType.Endless:
                if (objFTLOGO != null) {
                    objFTLOGO.SetActive(true);
                }
                VIPManager.ResetResurrectNum();
                // The listener is off for game loads; menu loads turn it on again below.
                AudioListenerControl.instnace.DisableAudioListener();
                loadOperation = Application.LoadLevelAsync("RowingLevelModel");
                useLTLoadProgress = true;
            break;
            case LoadingType.Init:
            case LoadingType.CustomUI:
            case LoadingType.ChooseCharacterUI:
            case LoadingType.SelectLevelUI:
            case LoadingType.SavePartnerUI:
                // The logo shows for the three menu loads that lead to a specific panel, but not
                // for Init or CustomUI.
                if (objFTLOGO != null && LoadingUI.loadingType != LoadingType.Init && LoadingUI.loadingType != LoadingType.CustomUI){
                        objFTLOGO.SetActive(true);
                }
                useLTLoadProgress = false;
                roadType = RoadType.Empty;
                AudioListenerControl.instnace.EnableAudioListener();
                loadOperation = Application.LoadLevelAsync("Menu");
            break;
        }
    }

    public void Update()
    {
        float progress = GetLevelLoadProgress();
        if (AlreadyLoaded == true)
            return;
        LoadingProgress.CurrentValue = progress;
        // Truncates to a whole percent: a progress of 0.456 shows as 45%.
        LoadingProgressText.text = ((int)(progress * 100)) + "%";
        // The flag is set first, then the panel is hidden, then OnLoadEnd opens whatever follows.
        if (progress >= 1)
        {
            AlreadyLoaded = true;
            UIManager.instance.HidePanel(UIPanelNames.LoadingUI, true);
            OnLoadEnd();
        }
    }

    /// <summary>
    /// Runs three independent switches on loadingType. The first opens the panel the load leads to,
    /// and the second starts game or menu music. The third runs for menu loads only: it clears
    /// trials and restores the pet, fly equipment and rider selections from their backups, so trial
    /// items do not carry into the menu.
    /// </summary>
    private static void OnLoadEnd()
    {
        switch (loadingType)
        {
            case LoadingType.ChooseCharacterUI:
                UIManager.instance.ShowPanel(UIPanelNames.RoleUI, 0);
                break;
            case LoadingType.SelectLevelUI:
                UIManager.instance.ShowPanel(UIPanelNames.LevelChooseUI, 0);
                break;
            case LoadingType.SavePartnerUI:
                UIManager.instance.ShowPanel(UIPanelNames.Activity_SavePartnerUI, 0);
                break;
            case LoadingType.CustomUI:
                UIManager.instance.ShowPanel("currentUI/" + toPanel, 0);
                break;
            case LoadingType.Init:
                UIManager.instance.ShowPanel(UIPanelNames.MainUI, 0);
                break;
            default:
                break;
        }

        switch (loadingType)
        {
            case LoadingType.LevelMode:
            case LoadingType.SavePartner:
            case LoadingType.Endless:
                MusicManager.instance.PlayStartBGM(true);
                break;
            case LoadingType.Init:
            case LoadingType.CustomUI:
            case LoadingType.ChooseCharacterUI:
            case LoadingType.SelectLevelUI:
            case LoadingType.SavePartnerUI:
                MusicManager.instance.PlayMenuBGM(true);
            break;
            default:
                break;
        }
        switch (loadingType)
        {
            case LoadingType.Init:
            case LoadingType.CustomUI:
            case LoadingType.ChooseCharacterUI:
            case LoadingType.SelectLevelUI:
            case LoadingType.SavePartnerUI:
                OnTrialManager.instance.ClearOnTrial();
                PetManager.instance.curPetId = PetManager.instance.PetIDBackup;
                PetManager.instance.is_OnTrial = false;
                FlyEquipmentManager.instance.CurFlyEquipment = FlyEquipmentManager.instance.FlyEquipmentBackup;
                FlyEquipmentManager.instance.is_OnTrial = false;
                RiderManager.instance.curRiderId = RiderManager.instance.RiderIdBackup;
                RiderManager.instance.is_OnTrial = false;
            break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stores loadType and toPanel in the static fields and records the level entry source and
    /// level. For game loads it also snapshots the chosen role, pet, weapon, rider and role HP.
    /// Then it shows this panel. It returns true on every path.
    /// </summary>
    public static bool StartLoadScene(LoadingType loadType, string toPanel = "")
    {
        // 紧接着写LoadingUI的静态变量
        loadingType = loadType;
        LoadingUI.toPanel = toPanel;

        switch (loadingType)
        {
            case LoadingType.Endless:
                {
                    // Endless runs always use level 32: the assignment sets CurLevelID, and its
                    // value, 32, is what gets stored as CurrentLevel.
                    GameDataManager.setVal(G_DataType.LevelEnterSource, 2);
                    GameDataManager.setVal(G_DataType.CurrentLevel, ModelLevelManager.instance.CurLevelID = 32);
                    break;
                }
            case LoadingType.LevelMode:
                {
                    GameDataManager.setVal(G_DataType.LevelEnterSource, 0);
                    // Level mode keeps the level already chosen in ModelLevelManager.
                    GameDataManager.setVal(G_DataType.CurrentLevel, ModelLevelManager.instance.CurLevelID);
                    break;
                }

            case LoadingType.SavePartner:
                {
                    GameDataManager.setVal(G_DataType.LevelEnterSource, 1);
                    // The level comes from the current mission and is written both to
                    // ModelLevelManager and to the saved data.
                    int levelId = SavePartnerMissionManager.getMission(SavePartnerModeManager.CurMission).LevelId;
                    ModelLevelManager.instance.CurLevelID = levelId;
                    GameDataManager.setVal(G_DataType.CurrentLevel, levelId);
                    break;
                }
            case LoadingType.SavePartnerUI:
            break;
            default:
            break;
        }

        UIManager.instance.HidePanel(UIPanelNames.GameUI, true);

        switch (loadingType)
        {
            case LoadingType.Endless:
            case LoadingType.LevelMode:
            case LoadingType.SavePartner:
                {
                    // A new run: the last run's in-level data (its coins, kills, revives) is cleared first.
                    GameDataManager.ResetInGame();
                    int roleID = RoleManager.instance.curRoleID;

                    GameDataManager.setVal(G_DataType.PetID, PetManager.instance.curPetId);
                    GameDataManager.setVal(G_DataType.CurrentRoleId, roleID);
                    GameDataManager.setVal(G_DataType.CurWeaponId, WeaponManager.instance.curWeaponId);
                    GameDataManager.setVal(G_DataType.RideID, RiderManager.instance.curRiderId);
                    GameDataManager.setVal(G_DataType.CurrentRoleHP, RoleManager.instance.getRoleAttr(roleID).getBlood(false));
                }
                break;
            case LoadingType.CustomUI:
            case LoadingType.ChooseCharacterUI:
            case LoadingType.SelectLevelUI:
            case LoadingType.SavePartnerUI:
                UIManager.instance.HidePanel("TutorialPanel", true);
                UIManager.instance.HidePanel(UIPanelNames.GamePauseUI, true);
                // Menu loads store -9999 as the current level and set timeScale back to 1 while
                // the pause panel is hidden.
                GameDataManager.setVal(G_DataType.CurrentLevel, -9999);
                Time.timeScale = 1;
                break;
            default:
                break;
        }

        // The win reward is zeroed for every load kind before the panel appears.
        GameDataManager.setVal(G_DataType.CurrentLevelWinReward, 0);
        UIManager.instance.ShowPanel(UIPanelNames.LoadingUI,0);
        return true;
    }

    /// <summary>
    /// Checks the current role, pet and rider in that order, skipping a pet or rider id of -1. Each
    /// one that is not owned and is past its trial time gets its own purchase dialog, so up to
    /// three dialogs can open. Returns true if any dialog was shown.
    /// </summary>
    public static bool checkTryTimeEnd()
    {
        bool isShow = false;

        RoleAttr ra = RoleManager.instance.getRoleAttr(RoleManager.instance.curRoleID);
        if (!ra.isGet() && !ra.isInTryTime())
        {
            showTryEndDialog(ra);
            isShow = true;
        }

        if (PetManager.instance.curPetId != -1)
        {
            PetAttribute pa = PetManager.instance.GetPetAttribute(PetManager.instance.curPetId);
            if (!pa.m_Config.isGet() && !pa.m_Config.isInTryTime())
            {
                showTryEndDialog(pa);
                isShow = true;
            }
        }

        if (RiderManager.instance.curRiderId != -1)
        {
            Rider ridePet = RiderManager.instance.getRider(RiderManager.instance.curRiderId);
            if (!ridePet.isGet() && !ridePet.isInTryTime())
            {
                showTryEndDialog(ridePet);
                isShow = true;
            }
        }
        return isShow;
    }

    /// <summary>
    /// Confirming starts an unlock purchase for the pet's config; declining marks the trial as
    /// ended and sets the pet selection to -1.
    /// </summary>
    private static void showTryEndDialog(PetAttribute pa)
    {
        GameHelper.ShowDialogPanel(UIManager.instance, string.Format("{0:%s}试用已过期，{1:%s}即可获得,是否立即购买？", pa.m_Config.Iitem.name, DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(pa.m_Config.getPayConfigIDUnlock()), true)), delegate(bool isConfirm)
        {
            if (isConfirm)
                GameHelper.dealPay(pa.m_Config, DealReason.Unlock, PayPosCustom.TRIAL_END_PET_DO_PAY, null);
            else
            {
                pa.m_Config.isTryEnd = 1;
                PetManager.instance.curPetId = -1;
            }
        }, true, -1, "", -1);
    }

    /// <summary>
    /// Same flow for a rider; declining sets curRiderId to -1.
    /// </summary>
    private static void showTryEndDialog(Rider pa)
    {
        GameHelper.ShowDialogPanel(UIManager.instance, string.Format("{0:%s}试用已过期，{1:%s}即可获得,是否立即购买？", pa.Iitem.name, DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(pa.getPayConfigIDUnlock()), true)), delegate(bool isConfirm)
        {
            if (isConfirm)
                GameHelper.dealPay(pa, DealReason.Unlock, PayPosCustom.TRIAL_END_PET_DO_PAY, null);
            else
            {
                pa.isTryEnd = 1;
                RiderManager.instance.curRiderId = -1;
            }
        }, true, -1, "", -1);
    }

    /// <summary>
    /// Same flow for a role; declining sets isTryEnd and switches the current role to id 100.
    /// </summary>
    private static void showTryEndDialog(RoleAttr pa)
    {
        GameHelper.ShowDialogPanel(UIManager.instance, string.Format("{0:%s}试用已过期，{1:%s}即可获得,是否立即购买？", pa.Iitem.name, DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(pa.getPayConfigIDUnlock()), true)), delegate(bool isConfirm)
        {
            if (isConfirm)
                GameHelper.dealPay(pa, DealReason.Unlock, PayPosCustom.TRIAL_END_PET_DO_PAY, null);
            else
            {
                pa.isTryEnd = 1;
                RoleManager.instance.curRoleID = 100;
            }
        }, true, -1, "", -1);
    }

    /// <summary>
    /// useLTLoadProgress picks the source. Either source returns 0 while it is not ready, so Update
    /// keeps the bar at 0 instead of failing.
    /// </summary>
    public float GetLevelLoadProgress()
    {
        if (!useLTLoadProgress)
        {
            if (loadOperation != null)     //V1.2.0bug修正------疯狂点击开始游戏
                return loadOperation.progress;
            return 0;
        }
        else
        {
            if (BRAREDORInterface.instance.mInf != null)
                return BRAREDORInterface.instance.mInf.getLoadAssetPercent();
            return 0;
        }
    }

    /// <summary>
    /// Disabling the panel forces the bar to 100% and runs OnLoadEnd. The follow-up panel, music
    /// and trial restore therefore also happen when the panel is turned off by something other than
    /// Update.
    /// </summary>
    public void OnDisable()
    {
        LoadingProgress.CurrentValue = 1;
        LoadingProgressText.text = "100%";

        OnLoadEnd();
    }
}
