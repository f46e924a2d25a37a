/*
 * Main menu panel: Awake registers for mail-count events and stores itself in s_instance, Start
 * schedules the startup ad and plays menu audio, and OnEnable refreshes the player ID, sound
 * sprite, starter WANTED item and menu music each time the panel is shown. Most button handlers
 * hand off to SDK managers or open other panels through UIManager. The three start buttons log
 * different IDs, then share StartGame, which hides this panel and shows UIMain. OnClose acts as
 * the back action for whichever panel is on top.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SelectModelUI : MonoBehaviour
{
    public const string Name = "SelectModelUI";

    public Button musicButton;

    public GameObject setupPanel;

    public static SelectModelUI s_instance;

    public Text labPlayerID;

    void Awake()
    {
        //添加到邮件监听
        GameEventDispatcher.addListener("OnMailCountChangeEvent", OnEmailChanged);
        // The listener is registered before the mail count is requested, and OnDestroy removes it
        // again.
        AldeniaManager.instance.aldeniaSDK.GetNeverReadMailNum();
        s_instance = this;
    }

    void Start()
    {
        // Invoke looks InitAd up by name after 0.5 seconds, so renaming that method stops the call
        // without a compile error.
        this.Invoke("InitAd", 0.5f);
        SDKManager.instance.sdkInstance.ShowAD();
        MusicManager.instance.PlayMenuStart();
    }

    void OnDestroy()
    {
        //移除监听
        GameEventDispatcher.removeListener("OnMailCountChangeEvent", OnEmailChanged);
    }

    void InitAd()
    {
        //自然量
        AldeniaManager.instance.aldeniaSDK.showInitAd();
    }

    /*****各种活动相关按钮*****/
    public void OnVIP()
    {
        UIVIP.Show();
    }

    public void OnTask()
    {
        AldeniaManager.instance.aldeniaSDK.openOldRank("", "normal");
    }

    public void GetNewActivity()
    {
        bool result = AldeniaManager.instance.aldeniaSDK.showActivityPage(false);
        if (!result)
        {
            UIManager.instance.showAlertTip("数据异常，检查你的网络是否正常！");
        }
    }

    public void ShowGameCenter()
    {
        UIManager.instance.ShowPanel("ActivityPanel", 0);
    }

    public void OpenKefu()
    {
        AldeniaManager.instance.aldeniaSDK.openKefu();
    }

    /*****设置相关按钮*****/
    public void OnSetupButtonClick()
    {
        if (setupPanel.activeSelf)
        {
            setupPanel.SetActive(false);
        }
        else
        {
            setupPanel.SetActive(true);
        }
    }


    public void OnSoundButtonClick()
    {
        MusicManager.instance.Toogle();
        // Music and IsMute are flipped separately, and the sprite is read from IsMusicOn after the
        // toggle.
        BRAREDORInterface.instance.IsMute = !BRAREDORInterface.instance.IsMute;
        musicButton.SetSpriteCustom(MusicManager.instance.IsMusicOn ? "shouye_6" : "shouye_4");
    }


    public void ShowHelp()
    {
        UIHelp.Show();
    }


    public void ShowAbout()
    {
    }

    public void ShowMoreGame()
    {
        PaymentManager.instance.paymentSdk.startMoreGame( );
    }

    public void Login() {
        SDKManager.instance.sdkInstance.Login();
        
    }

    /// <summary>
    /// 今日奖励
    /// </summary>
    public void GetGiftReward()
    {
        AldeniaManager.instance.aldeniaSDK.openOldRank("giftReward", "normal");
    }

    void OnEnable()
    {
        labPlayerID.text = "ID:" + AldeniaManager.instance.aldeniaSDK.getUid(); 
        // Gives one WANTED item when none is held, and raises it to level 1 if its level is 1 or
        // below.
        if (ItemManager.instance.GetItem(ItemID.WANTED).Count <= 0)
        {
            //在待机界面给他加一个通缉犯
            ItemManager.instance.AddItem(ItemID.WANTED, 1);
            if (ItemManager.instance.GetItem(ItemID.WANTED).Level <= 1)
            {
                //添加完之后专门再升级它
                ItemManager.instance.UpgradeItemTo(ItemID.WANTED, 1);
            }
        }

        // CRAZY_GIVE_UP is reset to 0 each time the menu is shown.
        GameDataManager.setVal(G_DataType.CRAZY_GIVE_UP, 0);
        musicButton.SetSpriteCustom(MusicManager.instance.IsMusicOn ? "shouye_6" : "shouye_4");
        setupPanel.SetActive(false);
		// Switches music only when menu music is not already playing, so reopening the menu does
		// not restart it.
		if (!MusicManager.instance.isMenuBGM())
		{
			MusicManager.instance.PauseBGM();
			MusicManager.instance.PlayMenuBGM();
		}
        DebugLog.SendPageLog(PageID.待机界面);
    }

    /// <summary>
    /// 兑换码
    /// </summary>
    public void ShowExchange()
    {
        UIManager.instance.ShowPanel("InputCodeView");
    }

    public void ShowEmail()
    {
        AldeniaManager.instance.aldeniaSDK.showMailDialogT("normal");
    }

    /// <summary>
    /// 邮件数量改变（是否有未读邮件改变）时的事件
    /// </summary>
    public void OnEmailChanged(object sender, GameEvent evt)
    {
        // The cast throws InvalidCastException if any other event type arrives on this channel.
        OnMailCountChangeEvent ev = (OnMailCountChangeEvent)evt;

        if (ev.curCount > 0)
        {
        }
        else
        {
        }
    }

	public static void Show()
	{
		UIManager.instance.ShowPanel(Name, 0);
	}

    public void OnClickStart()
    {
        DebugLog.SendButtonLog(ButtonID.关卡模式按钮, "");
        StartGame();
    }
    public void StarExcting()
    {
        DebugLog.SendButtonLog(ButtonID.关卡模式按钮, "");
        StartGame();
    }
    public void StartNormal()
    {
        DebugLog.SendButtonLog(ButtonID.无尽模式按钮, "");
        StartGame();
    }

    private void StartGame()
    {
        UIManager.instance.HidePanel(Name);
        UIMain.Show();
    }


    public void OnClose ()
    {
        // If another panel is on top, OnClose is forwarded to it, and DontRequireReceiver lets
        // panels without OnClose ignore it; only when this menu is on top does the game exit.
        if (UIManager.instance.GetTopPanel() != gameObject)
        {
            UIManager.instance.GetTopPanel().SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SDKManager.instance.sdkInstance.ExitGame();
        }
    }

    public void onClickWheels()
    {
        // The wheel manager is initialized before its panel is shown at depth 1500.
        UIBigWheelManager.SharedUIBigWheelManager().init(2, 1, false);
        UIManager.instance.ShowPanel("UIBigWheelMainPanel", 1500);
    }

    public void OnClickOpenEgg()
    {
    }
}
