/*
 * Shows a level's briefing before play, with its title, goal text, earned stars and per-tier
 * rewards, and starts the level. Show(level) opens the panel and calls init, which stores the
 * level, fetches the show message and runs Refresh. The start button checks CheckCanGame; on
 * success it opens the companion screen with callback_startGame. That callback closes this panel
 * and enters either the normal level or, at level 20, the endless path. canClickEnterGameButton
 * stops a second start once one has begun.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_ModelLevelShowPanel : MonoBehaviour
{
	public const string Name = "ModelLevelShowPanel";

	public UILevelStar m_starts;

	public Text targetLabel;

	public string m_stringLevelFormat;

	public List<RewardItemUI> m_listRewardItem0;

	public List<RewardItemUI> m_listRewardItem1;

	public List<RewardItemUI> m_listRewardItem2;

	public string m_stringRewardFormat;

	public float m_intervalX;

	public List<Animator> m_listAnimator;

	public Text m_tileLevel;

	public ModelLevelShowMessage message;

	public static UI_ModelLevelShowPanel _instance;

	private bool canClickEnterGameButton;

	private int level;

	public void SetUnLockButton(bool bl)
	{
		canClickEnterGameButton = bl;
	}

	public void OnClose()
	{
		UIManager.instance.HidePanel("ModelLevelShowPanel", false);
	}

	public void Refresh()
	{
		canClickEnterGameButton = true;
		ModelLevelMessage modelLevelMessage = ModelLevelManager.instance.getModelLevelMessage(message.id);
		// A VIP level of 0 or below is treated as 1 when choosing the VIP reward.
		int num = VIPManager.getVipLevel();
		if (num <= 0)
		{
			num = 1;
		}
		message.vipReward = modelLevelMessage.getVIPRewardByVIPLevel(num);
		RefreshTitle(modelLevelMessage.levelID);
		RefreshGoal(modelLevelMessage.levelType);
		RefreshStar();
		RefreshReward();
	}

	private void RefreshReward()
	{
		// Each row grows by cloning its first entry when a tier has more rewards than slots. Entry
		// j sits j × m_intervalX right of the first entry, and surplus slots are hidden. For
		// example, 4 rewards in 2 slots adds 2 clones at offsets 0, 1, 2 and 3 intervals. Each
		// list needs at least one entry.
		List<List<RewardItemUI>> list = new List<List<RewardItemUI>>
		{
			m_listRewardItem0,
			m_listRewardItem1,
			m_listRewardItem2
		};
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = 0; j < message.Star_Reward[i].Count; j++)
			{
				if (j >= list[i].Count)
				{
					RewardItemUI rewardItemUI = UnityEngine.Object.Instantiate(list[i][0]);
					rewardItemUI.transform.parent = list[i][0].transform.parent;
					rewardItemUI.transform.localScale = list[i][0].transform.localScale;
					rewardItemUI.transform.localRotation = list[i][0].transform.localRotation;
					list[i].Add(rewardItemUI);
				}
				list[i][j].gameObject.SetActive(true);
				list[i][j].transform.localPosition = list[i][0].transform.localPosition + new Vector3(j * m_intervalX, 0f);
				list[i][j].init(message.Star_Reward[i][j], m_stringRewardFormat, false);
			}
			for (int k = message.Star_Reward[i].Count; k < list[i].Count; k++)
			{
				list[i][k].gameObject.SetActive(false);
			}
		}
	}

	private void RefreshStar()
	{
		m_starts.init(ModelLevelCompleteManager.instance.GetStarNum(level));
	}

	private void RefreshGoal(int type)
	{
		string text = string.Format(message.target, message.Full_Message.number, message.Full_Message.getStartCondition(1), message.Full_Message.getStartCondition(2), message.Full_Message.getStartCondition(3));
		targetLabel.text = text;
	}

	public void ShowUpgrade()
	{
		ModelLeveLDebugLog.SendButtonLog(ModelLevelButtonID.关卡描述我要变强按钮);
		ModelLevelUIController.ModelLevelImpl.ShowUpgradeAll();
	}

	private void RefreshTitle(int level)
	{
		m_tileLevel.text = string.Format(m_stringLevelFormat, level);
	}

	private bool isShowProp()
	{
		int vali = GameDataManager.getVali(G_DataType.ACTIVITY_DAY, false);
		bool flag = true;
		bool result;
		// A negative ACTIVITY_DAY gives false, and zero gives true. A positive value bumps a
		// per-day counter stored under a Year_Month_Day key without zero padding, then returns
		// flag.
		if (vali < 0)
		{
			result = false;
		}
		else if (vali == 0)
		{
			result = true;
		}
		else
		{
			DateTime now = DateTime.Now;
			string text = now.Year + "_" + now.Month + "_" + now.Day;
			int @int = PlayerUtils.GetInt(text, 0);
			if (@int < vali)
			{
				flag = false;
			}
			else
			{
				flag = false;
			}
			int num = @int;
			@int = num + 1;
			PlayerUtils.Save(text, @int);
			result = flag;
		}
		return result;
	}

	public void OnClickStartGame()
	{
		if (!canClickEnterGameButton)
		{
			return;
		}
		// Only Success continues. The three lock results show a tip, and any other result does
		// nothing.
		EnterGameResult enterGameResult = ModelLevelManager.instance.CheckCanGame(false);
		switch (enterGameResult)
		{
		case EnterGameResult.Success:
			ModelLevelUIController.ModelLevelImpl.ShowCompanion(true, callback_startGame);
			break;
		case EnterGameResult.Lock_Star:
			UIManager.instance.showAlertTip("已获得星星数不足，无法开启本关卡！");
			break;
		case EnterGameResult.Lock_Physical:
			UIManager.instance.showAlertTip("体力不足，无法进入关卡！");
			break;
		case EnterGameResult.Last_Level_Not_Complete:
			UIManager.instance.showAlertTip("上一关尚未通过，无法进入游戏！");
			break;
		}
	}

	public void callback_startGame()
	{
		// Blocks repeat starts until Refresh or SetUnLockButton re-enables the button.
		canClickEnterGameButton = false;
		GameDataManager.setVal(G_DataType.SCROLL_SELECT_LEVEL, message.id);
		LevelMapUI.Hide();
		OnClose();
		showGamePanel();
	}

	private int getMaxLevel()
	{
		return 20;
	}

	private void showGamePanel()
	{
		// MAP_TYPE is later read by the result panel's OnEnable. The last level sets END_LESS_TYPE
		// to 1, which also stops the result panel's chest; every other level sets it to 0.
		GameDataManager.setVal(G_DataType.MAP_TYPE, 3);
		ModelLevelManager.instance.CurLevelID = level;
		if (level == getMaxLevel())
		{
			GameDataManager.setVal(G_DataType.END_LESS_TYPE, 1);
			ModelLevelUIController.ModelLevelImpl.EndEndless();
		}
		else
		{
			GameDataManager.setVal(G_DataType.END_LESS_TYPE, 0);
			ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
		}
	}

	public void OnEnable()
	{
		// Restarts each animator from its first state every time the panel is enabled.
		foreach (Animator listAnimator in m_listAnimator)
		{
			listAnimator.Play(0);
		}
	}

	public void OnClickShowVIPButton()
	{
		ModelLeveLDebugLog.SendButtonLog(ModelLevelButtonID.关卡描述领取VIP按钮);
		// With a higher VIP level available this goes to the main UI; otherwise it opens the VIP
		// screen.
		if (VIPManager.hasNextLevel(-1))
		{
			ModelLevelUIController.ModelLevelImpl.ShowUIMain();
		}
		else
		{
			ModelLevelUIController.ModelLevelImpl.ShowVIP(-1, -1);
		}
	}

	public static void Show(int level)
	{
		UIManager.instance.ShowPanel("ModelLevelShowPanel", 0);
		instance.init(level);
	}

	private void init(int level)
	{
		ModelLeveLDebugLog.SendPageLog(ModelLevelPageID.关卡描述界面);
		this.level = level;
		message = ModelLevelManager.instance.getLevelShowMessage();
		Refresh();
	}

	private void Awake()
	{
		_instance = this;
	}

	public static UI_ModelLevelShowPanel instance
	{
		get
		{
			return _instance;
		}
	}
}
