/*
 * Shows the result panel of a lottery draw and lets the player draw again. Show stores the
 * rewards, type, hint text and next item in static fields. It then either refreshes the live
 * instance or asks UIManager to open the panel, whose Awake reads those same fields. The pay
 * button closes the panel and starts a one- or ten-item bet on BigWheelUI, chosen by the stored
 * type.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LotteryRewardUI : IptvPanel
{
	
	public static LotteryRewardUI instance;
	
	public Button PayButton;
	
	public Button CloseButton;
	
	public Sprite[] PayImages;
	
	public GameObject RewardArea_Ten;
	
	public LotteryRewardItem[] RewardItem_Ten;
	
	public GameObject RewardArea_One;
	
	public LotteryRewardItem RewardItem_One;
	
	public Text ShowText;
	
	public GameObject BuyTipArea;
	
	public Text BuyText;
	
	void Awake ()
	{
		instance = this;
		
		// The config must load before RefreshButton runs, because that method reads its pay config
		// ids.
		lotteryConfig = Activity_LotteryManager.getConfig ();
		
		RefreshButton ();
		
		ShowRewardItems ();
	}
	
	void RefreshButton ()
	{
		if (_Type == Activity_LotteryType.Normal)
		{
			BuyText.text = "再来一次";
			
			PayButton.GetComponent<PayCostTip>().setPayCost(PayConfigManager.getPayConfig(_Type == Activity_LotteryType.Normal ? lotteryConfig.NormalPayConfigId : lotteryConfig.AdvancedPayConfigId));
		}
		
		else
		{
			if (DataController.instance.UseValidateUI (false))
			{
				BuyText.text = "10元超级冒险";
			}
			else
			{
				BuyText.text = "超级冒险";
			}
			
			PayButton.GetComponent<PayCostTip>().setPayCost(0, false);
		}

		// Runs after both branches; the ternary picks the normal or the advanced pay config id
		// from the stored type.
		PayButton.GetComponent<PayCostTip>().setPayCost(PayConfigManager.getPayConfig(_Type == Activity_LotteryType.Normal ? lotteryConfig.NormalPayConfigId : lotteryConfig.AdvancedPayConfigId));
	}
	
	LotteryConfig lotteryConfig;
	
	/// <summary>
	/// These are static so Show can set them before the panel exists; Awake and ShowRewardItems
	/// read them later.
	/// </summary>
	static List<Item> _RewardItems;
	
	static Activity_LotteryType _Type;
	
	static string _ShowText;
	
	static int _NextGetItem;
	
	public static void Show (List<Item> rewards, Activity_LotteryType type, string showText, int NextItem = 0)
	{
		_RewardItems = rewards;
		
		_Type = type;
		
		_ShowText = showText;
		
		_NextGetItem = NextItem;
		
		if (instance != null)
		
		{
			instance.ShowRewardItems ();
		}
		
		else
		
		{
			
			UIManager.instance.ShowPanel (UIPanelNames.LotteryRewardUI);
		}
	}
	
	public override void OnEnable ()
	
	{
		
		base.OnEnable ();
		
		// Listeners are added in OnEnable and removed in OnDisable, so each button keeps a single
		// listener across repeated show and hide cycles.
		CloseButton.onClick.AddListener (OnCloseButtonClicked);
		
		PayButton.onClick.AddListener (OnPayButtonClicked);
	}
	
	public override void OnDisable ()
	
	{
		
		base.OnDisable ();
		
		CloseButton.onClick.RemoveListener (OnCloseButtonClicked);
		
		PayButton.onClick.RemoveListener (OnPayButtonClicked);
	}
	
	public void OnClose ()
	
	{	
		OnCloseButtonClicked ();
	}
	
	public void OnCloseButtonClicked ()
	
	{	
		UIManager.instance.HidePanel (UIPanelNames.LotteryRewardUI, true);
	}
	
	public void OnPayButtonClicked ()
	
	{	
		// A type other than the three listed leaves the click with no effect.
		switch (_Type)
		
		{
		case Activity_LotteryType.Normal:
			OnClickOne ();
			break;
			
		case Activity_LotteryType.Advanced:
		case Activity_LotteryType.Advance_Free:
			OnClickTen ();
			break;
		}
	}
	
	void ShowRewardItems ()
	
	{
		if (_Type == Activity_LotteryType.Advanced)
		
		{
			// The hint appears only for an advanced draw whose next item the player does not own
			// yet.
			if (_NextGetItem > 0 && ItemManager.instance.GetItem (_NextGetItem).Count <= 0)
			
			{
				ShowText.gameObject.SetActive (true);
				
				// _ShowText must be at least 9 characters long. The first 6 stay plain, the next 3
				// are colored and anything after is dropped; a shorter string makes Substring
				// throw.
				string left = _ShowText.Substring (0, 6);
				
				string item = _ShowText.Substring (6, 3);
				
				ShowText.text = left + "<color=#E6FF00FF>" + item + "</color>";
			}
			
			else ShowText.gameObject.SetActive (false);
			
		}
		
		else		
		
		{
			ShowText.gameObject.SetActive (false);
		}
		
		switch (_Type)
		
		{
		case Activity_LotteryType.Normal:
			
			RewardArea_One.SetActive (true);
			RewardArea_Ten.SetActive (false);
			
			RewardItem_One.BindData (_RewardItems [0]);
			
			break;
			
		case Activity_LotteryType.Advanced:
		case Activity_LotteryType.Advance_Free:
			RewardArea_One.SetActive (false);
			RewardArea_Ten.SetActive (true);
			
			// The loop runs over the cells, so _RewardItems needs at least as many entries as
			// RewardItem_Ten; for example, 10 cells need 10 rewards.
			for (int i = 0; i < RewardItem_Ten.Length; i++)
			{
				RewardItem_Ten [i].BindData (_RewardItems [i]);
			}
			break;
		}
	}

    public void playMusicDanChou()
    {

        Debug.Log("playMusicDanChou");
    }
	public void OnClickOne ()
	{	
		OnCloseButtonClicked ();
		
		BigWheelUI.instance.OnOneBetButtonClick ();
	}
	
	public void OnClickTen ()
	{	
		OnCloseButtonClicked ();
		
		BigWheelUI.instance.OnTenBetButtonClick ();
	}
}
