/*
 * Shows the level-failed panel and routes the player out of it. Start first calls
 * GameRunTargetUI.getCollectionOnGame. When the JumioOnOff value is 2, it then shows only the
 * fixed first drop slot and an empty push. Otherwise it reports the failure with ResultNum,
 * collects the reward, logs play, shows drops and run score, and shows a push offer unless pushes
 * are blocked for the operator. Restart and Close choose between the character chooser, level
 * chooser and main UI from DataController settings, and every button path out is held back while
 * pushComponent is still preparing a push.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelFailedUI : IptvPanel
{
    public static LevelFailedUI instance;

    public Button RestartButton;
    public Button CloseButton;
    public ShowItemCount[] DropItemsObject;
    public GameObject nextArea;

    public PushComponent pushComponent;
    public ShowNumberWithPicComponent showNumber;
    
    /// <summary>
    /// Set before the panel starts; truncated to int for challengeFailed, so 12.7 becomes 12.
    /// </summary>
    public static float ResultNum;


    #region Unity
    public void Awake()
    {
        instance = this;
    }

    public void Start()
    {
        Init();
    }
    #endregion

    #region Public
    private void Init()
    {
        
        GameRunTargetUI.getCollectionOnGame();

        if(GameDataManager.getVali(G_DataType.JumioOnOff,false)==2){ // 难度3
            // With an empty list only the fixed first slot is filled.
            this.setDropItem(new List<Item>());
            this.pushComponent.ShowPushItem(new PushResult(),true);
        }
        else{
            ChallengeFailedResultMessage mes = ModelLevelManager.instance.challengeFailed((int)ResultNum);
            // The target point returned by challengeFailed feeds the reward call, which also
            // updates target progress as a failure.
            GameOverMessage gameoverMes = ModelLevelManager.instance.gameOverAndGetReward(mes.targetPoint,updateTargetSchedule:true,isSuccess:false);
            
            int apCost = GameDataManager.getVali(G_DataType.AccPowFail, false);
            AldeniaManager.instance.logSender.sendPlayLog(false);

            this.setDropItem(gameoverMes.rewardItems);
            this.ShowScore();
            PushResult pushResult;
            // When blocked, an empty PushResult is shown instead of asking PushManager.
            if (DataController.instance.isBlockPushOnOperator())
            {
                pushResult = new PushResult();
            }
            else
            {
                pushResult= PushManager.getPushItem(GameDataManager.getVali(G_DataType.PssFailS, false)).getPushResult(PushPos.NONE);
            }
            this.pushComponent.ShowPushItem(pushResult,true);
            // A non-Random push enables SwitchCloseButton when this object has one.
            if (pushResult.pushType != PushGiftType.Random)
            {
                if(this.GetComponent<SwitchCloseButton>()!=null){
                    this.GetComponent<SwitchCloseButton>().enabled = true;
                }
            }
        }
    }
    #endregion

    #region Logic
    public void ResetClosePos()
    {
    }

    private void setDropItem(List<Item> items)
    {
    	//---add lily to the first item for failed ui
    	DropItemsObject[0].ShowItem(2, 0, GameDataManager.getVali(G_DataType.LilyPS, false), "",false);
        // Slots 1 to 3 take the first three rewards. With 5 rewards, Min(6,4) is 4, so i runs 1 to
        // 3 and two rewards are not shown; with none, the loop bound is 1 and only slot 0 is set.
        for (int i = 1; i < Mathf.Min(items.Count+1,4); i++)
        {
            DropItemsObject[i].ShowItem(items[i - 1].itemId, 0, items[i-1].Count, "",false);
        }
    }

    #endregion

    #region Event
    public override void OnEnable()
    {
        base.OnEnable();
        this.RestartButton.onClick.AddListener(this.OnRestartButtonClicked);
        this.CloseButton.onClick.AddListener(this.OnCloseButtonClicked);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        this.RestartButton.onClick.RemoveListener(this.OnRestartButtonClicked);
        this.CloseButton.onClick.RemoveListener(this.OnCloseButtonClicked);
    }

    /// <summary>
    /// Blocked while a push is preparing; otherwise isChangeContinueOnLevelEnd picks the character
    /// chooser over the level chooser.
    /// </summary>
    private void OnRestartButtonClicked()
    {
        if (this.pushComponent.isPreparingPush)
        {
            return;
        }
        if (DataController.instance.isChangeContinueOnLevelEnd())
        {
            OpenChooseCharacterUI();
        }
        else
        {
            openChooseLevel();
        }
    }

    private void ShowScore()
    {
        float score = DynamicData.RunScore;
        // The float run score is truncated to an int for display.
        showNumber.ShowNum((int)score);
    }
    
    /// <summary>
    /// Unlike the other two exits, this path does not check isPreparingPush itself; the
    /// Restart and Close paths guard it before calling.
    /// </summary>
    static void openChooseLevel(){
        // Flags the level chooser to show a push when DataController asks for a random package on
        // return.
        if (DataController.instance.isRandomPackageOnReturnMap())
        {
            LevelChooseUI.isPush = true;
        }
        // Hides the game and failed panels before loading the level-select scene.
        UIManager.instance.HidePanel(UIPanelNames.GameUI, true);
        UIManager.instance.HidePanel(UIPanelNames.LevelFailedUI, true);
        LoadingUI.StartLoadScene(LoadingType.SelectLevelUI);
    }

    private void OnCloseButtonClicked()
    {
        // A mode of 0 opens the character chooser, 1 the level chooser (only when no push is
        // preparing) and 2 the main UI; any other value does nothing.
        int backMode = DataController.instance.isChangeBackOnLevelEnd();
        if(backMode==0){
            OpenChooseCharacterUI();
        }
        if(backMode==1 && !this.pushComponent.isPreparingPush){
            openChooseLevel();
        }
        if(backMode==2){
            OpenMainUI();
        }
    }

    private void OpenChooseCharacterUI()
    {
        if (this.pushComponent.isPreparingPush)
        {
            return;
        }
        UIManager.instance.HidePanel(UIPanelNames.GameUI, true);
        UIManager.instance.HidePanel(UIPanelNames.LevelFailedUI, true);
        LoadingUI.StartLoadScene(LoadingType.ChooseCharacterUI);

    }

    private void OpenMainUI()
    {
        if (this.pushComponent.isPreparingPush)
        {
            return;
        }
        UIManager.instance.HidePanel(UIPanelNames.GameUI, true);
        UIManager.instance.HidePanel(UIPanelNames.LevelFailedUI, true);
        // The main UI is loaded as a custom UI scene identified by the name MainUI.
        LoadingUI.StartLoadScene(LoadingType.CustomUI, "MainUI");
    }

    private void OnClose()
    {
        this.OnCloseButtonClicked();
    }
    #endregion
}
