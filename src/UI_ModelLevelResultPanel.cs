/*
 * Shows the end-of-level result screen for a model level: win or lose art, star rewards, a coin
 * count-up, an optional chest animation and a hint for upgrading the current role. Callers enter
 * through the static Show, ShowAfterBuy or ShowFail. Show may first send the player to a purchase
 * screen; in that case it parks the message in s_message so that ShowAfterBuy can resume with it.
 * ShowPage stores the message and calls Flush, which works out isWin and refreshes every part of
 * the screen. lockPanel keeps OnClose from working while newly earned stars are still being shown.
 * The screen is closed through showInitPanel, which hands isWin back to the controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_ModelLevelResultPanel : MonoBehaviour
{
	public const string Name = "ModelLevelResultPanel";

	private bool isWin1 = true;

	private bool isWin;

	public string m_stringWinLabel;

	public string m_stringLoseLabel;

	public Text winOrLoseLabel;

	public Transform[] starReward;

	public GameObject Star_Bomb_Prefab;

	public Text labCoin;

	public Text labCoinAdd;

	public GameObject rlContinue;

	public GameObject rlBtnUpgrade;

	public GameObject rlUpgradeNum;

	public Text labUpgradeNum;

	public Text m_targetInfo;

	public Image m_targetSprite;

	public GameObject rlFinger;

	public string m_stringButtonWin = "主菜单";

	public string m_stringButtonLose = "主菜单";

	public string m_stringButtonOther = "重新挑战";

	private GameObject Item_Prefab;

	private int nextRewardIndex;

	private bool lockPanel;

	private bool firstPlay;

	public GameObject m_objectChestPrefab;

	public GameObject m_objectChestParent;

	public GameObject m_objectRed;

	public List<GameObject> m_listRedHide;

	public List<GameObject> m_listSuccess;

	public List<GameObject> m_listFail;

	public Image m_spriteRedLose;

	public Image m_spriteRedWin;

	public Text m_labelButton;

	public GameObject m_objectRedPaperIcon;

	private GameObject m_objectChest;

	private int coinCollection;

	private List<Item> rewards;

	public string m_stringStart;

	private GameOverMessage message;

	private static GameOverMessage s_message;

	private int m_endlessType;

	private static UI_ModelLevelResultPanel _instance;

	public void OnEnable()
	{
		// The incoming MAP_TYPE is read before it is overwritten with 3. m_endlessType then drives
		// the mode-specific branches in RrefreshNode, refreshButtonLabel, UpdateWinOrLoseSprite
		// and refreshTitleString. Mode 1 syncs one item count from REAL_END_LESS_NUMBER, and mode
		// 2 syncs another.
		m_endlessType = GameDataManager.getVali(G_DataType.MAP_TYPE, false);
		GameDataManager.setVal(G_DataType.MAP_TYPE, 3);
		switch (m_endlessType)
		{
		case 1:
			setCallsNumber(GameDataManager.getVali(G_DataType.REAL_END_LESS_NUMBER, 0));
			break;
		case 2:
			setRedPaperNumber(GameDataManager.getVali(G_DataType.REAL_END_LESS_NUMBER, 0));
			break;
		}
	}

	public void OnDisable()
	{
	}

	public void setCallsNumber(int callsName)
	{
		// The difference is added so the item ends at exactly callsName. For example, current 30
		// and target 50 gives AddItem(+20); a target below the current count gives a negative
		// delta.
		Item item = ItemManager.instance.GetItem(ItemIDCustom.话费);
		ItemManager.instance.AddItem(item.itemId, callsName - item.Count);
	}

	public void setRedPaperNumber(int redName)
	{
		Item item = ItemManager.instance.GetItem(ItemIDCustom.红包);
		ItemManager.instance.AddItem(item.itemId, redName - item.Count);
	}

	private IEnumerator PlayAddScoreAnia(int cout)
	{
		// The count-up moves in steps of 10, one step per frame, since yielding a plain number
		// waits a single frame. For cout = 125, p = 12 and the label shows +0 to +110, then jumps
		// to the exact +125 after the loop. The sound plays only at i = 0 and then at every 100th
		// step.
		int p = cout / 10;
		for (int i = 0; i < p; i++)
		{
			labCoinAdd.text = "+" + i * 10;
			labCoin.text = Convert.ToString(coinCollection + i * 10);
			if (i % 100 == 0)
			{
				ModelLevelUIController.ModelLevelImpl.PlayMusic(PlayMusicID.获得奖励);
			}
			yield return 2;
		}
		labCoinAdd.text = "+" + cout;
		labCoin.text = Convert.ToString(cout + coinCollection);
	}

	private void OnClose()
	{
		// Closing is refused while the reward popup exists and is active, or while lockPanel is
		// set. It is also refused until showStarTween has finished revealing new stars.
		if ((!(LevelOverRewardUI.instnce != null) || !LevelOverRewardUI.instnce.gameObject.activeSelf) && !lockPanel)
		{
			CancelInvoke("ShowReward");
			UIManager.instance.HidePanel("LevelOverRewardUI", false);
			showInitPanel();
		}
	}

	public void showInitPanel()
	{
		// Stops the count-up, chest and star coroutines, so an interrupted chest never reaches
		// ShowCard.
		StopAllCoroutines();
		UIManager.instance.HidePanel("ModelLevelResultPanel", false);
		ModelLevelUIController.ModelLevelImpl.OnGameOver(isWin);
	}

	public void OnClickUpdate()
	{
		ModelLeveLDebugLog.SendButtonLog(ModelLevelButtonID.关卡结算领取VIP按钮);
		if (VIPManager.hasNextLevel(-1))
		{
			ModelLevelUIController.ModelLevelImpl.ShowVIP(-1, -1);
		}
	}

	public void OnUpgrade()
	{
		ModelLeveLDebugLog.SendButtonLog(ModelLevelButtonID.关卡结算升级按钮);
		ModelLevelUIController.ModelLevelImpl.UpdatePlayer(false);
	}

	public void setFail()
	{
		isWin1 = false;
	}

	private void RrefreshNode()
	{
		ModelLevelMessage modelLevelMessage = ModelLevelManager.instance.getModelLevelMessage();
		TaskCardsData taskCardsData = new TaskCardsData();
		if (isWin)
		{
			modelLevelMessage.successTimes++;
			taskCardsData.itemID = modelLevelMessage.UILevelTaskType;
			taskCardsData.itemNumber = message.Full_Message.number;
			if (m_endlessType != 2)
			{
				m_objectRed.SetActive(false);
				foreach (GameObject listRedHide in m_listRedHide)
				{
					listRedHide.SetActive(true);
				}
			}
			else
			{
				m_objectRed.SetActive(true);
				foreach (GameObject listRedHide2 in m_listRedHide)
				{
					listRedHide2.SetActive(false);
				}
			}
		}
		else
		{
			modelLevelMessage.failedTimes++;
			taskCardsData.itemID = -1;
			taskCardsData.itemNumber = 0;
			if (m_endlessType != 2)
			{
				m_objectRed.SetActive(false);
				foreach (GameObject listRedHide3 in m_listRedHide)
				{
					listRedHide3.SetActive(true);
				}
			}
			else
			{
				m_objectRed.SetActive(true);
				foreach (GameObject listRedHide4 in m_listRedHide)
				{
					listRedHide4.SetActive(false);
				}
			}
		}
		TaskCardsManager.intance.saveTaskCardsData(taskCardsData);
		if (m_endlessType != 2)
		{
			ImageUtil.SetSprite(m_targetSprite, modelLevelMessage.iconSpriteName);
		}
		else
		{
			ImageUtil.SetSprite(m_targetSprite, "");
		}
		foreach (GameObject listFail in m_listFail)
		{
			listFail.SetActive(!isWin);
		}
		foreach (GameObject listSuccess in m_listSuccess)
		{
			listSuccess.SetActive(isWin);
		}
		m_objectRedPaperIcon.SetActive(m_endlessType == 2);
	}

	private void refreshButtonLabel()
	{
		if (m_endlessType == 3)
		{
			m_labelButton.text = ((!isWin) ? m_stringButtonLose : m_stringButtonWin);
		}
		else
		{
			m_labelButton.text = m_stringButtonOther;
		}
	}

	public void Flush()
	{
		// A win needs both at least one star and isWin1. ShowFail clears both, and zero stars with
		// isWin1 still true counts as a loss. This must run before RrefreshNode and
		// UpdateWinOrLoseSprite, which read isWin.
		isWin = ((message.starNumber <= 0) ? false : isWin1);
		refreshButtonLabel();
		RrefreshNode();
		// nextRewardIndex holds the previous best star count. If it is below the new starNumber,
		// stars were gained and lockPanel is raised below.
		nextRewardIndex = message.bestStarNum;
		UpdateWinOrLoseSprite();
		UpdateStarConditionAndReward();
		UpgradeNum();
		if (isWin)
		{
			GameDataManager.setVal(G_DataType.CUR_LEVEL_STAR, message.starNumber);
		}
		else
		{
			GameDataManager.setVal(G_DataType.CUR_LEVEL_STAR, 0);
		}
		ModelLevelUIController.ModelLevelImpl.SendGameOverLog(isWin);
		int coinAdd = ModelLevelUIController.ModelLevelImpl.GetCoinAdd(true);
		int coinAdd2 = ModelLevelUIController.ModelLevelImpl.GetCoinAdd(false);
		// The label starts at the total minus the amount being added, and the count-up ends on
		// coinAdd2 + coinCollection, which equals coinAdd. For example, 500 and 120 start the
		// label at 380 and finish at 500.
		coinCollection = coinAdd - coinAdd2;
		labCoin.text = coinCollection + string.Empty;
		StopCoroutine("PlayAddScoreAnia");
		if (coinAdd2 > 0)
		{
			labCoinAdd.gameObject.SetActive(true);
			StartCoroutine(PlayAddScoreAnia(coinAdd2));
		}
		else
		{
			labCoinAdd.gameObject.SetActive(false);
		}
		// The chest is shown only when END_LESS_TYPE is 0, which
		// UI_ModelLevelShowPanel.showGamePanel sets for every level except the last.
		if (GameDataManager.getVali(G_DataType.END_LESS_TYPE, false) == 0)
		{
			StartCoroutine("showChest");
		}
		if (nextRewardIndex < message.starNumber)
		{
			lockPanel = true;
		}
		refreshTitleString();
	}

	public void refreshTitleString()
	{
		int vali = GameDataManager.getVali(G_DataType.REAL_END_LESS_NUMBER, 0);
		string text = string.Empty;
		if (m_endlessType == 2)
		{
			// Mode 2 shows the accumulated amount. Other modes fill finishDescription with {0} the
			// target number and {1} to {3} the three star conditions.
			text = string.Format("累计金额：{0}元", vali);
		}
		else
		{
			text = string.Format(message.Full_Message.finishDescription, message.Full_Message.number, message.Full_Message.getStartCondition(1), message.Full_Message.getStartCondition(2), message.Full_Message.getStartCondition(3));
		}
		m_targetInfo.text = text;
	}

	private IEnumerator showChest()
	{
		m_objectChestParent.gameObject.SetActive(true);
		// The chest is a scene object parented under the UI. It is put on the UI layer with a
		// fixed scale and offset, kept for the length of its child animation clip, then destroyed
		// before the card is offered.
		m_objectChest = UnityEngine.Object.Instantiate(m_objectChestPrefab);
		GameHelper.SetLayer(m_objectChest, LayerMask.NameToLayer("UI"));
		m_objectChest.transform.parent = m_objectChestParent.transform;
		m_objectChest.transform.localScale = new Vector3(200f, 200f, 200f);
		m_objectChest.transform.localPosition = new Vector3(80.4f, 0f, -1941.6f);
		m_objectChest.transform.localRotation = Quaternion.identity;
		Animation tChestAnimation = m_objectChest.transform.FindChild("胜利开宝箱_宝箱").GetComponent<Animation>();
		yield return new WaitForSeconds(tChestAnimation.clip.length);
		m_objectChestParent.gameObject.SetActive(false);
		UnityEngine.Object.Destroy(m_objectChest);
		ShowCard();
	}

	public void ShowAnimation()
	{
		if (message.starNumber > 0)
		{
			StartCoroutine(showStarTween());
		}
		UpdateWinOrLoseSprite();
	}

	/// <summary>
	/// Runs by name through Invoke, which OnClose cancels. The third argument is true when no new
	/// star was earned. CheckRewardResult is passed as the callback that releases lockPanel.
	/// </summary>
	private void ShowReward()
	{
		if (base.gameObject.activeSelf)
		{
			LevelOverRewardUI.Show(rewards, CheckRewardResult, nextRewardIndex >= message.starNumber, 1f + ModelLevelUIController.ModelLevelImpl.getRewardRate(), ModelLevelUIController.ModelLevelImpl.getRewardNumic(), 0, true);
		}
	}

	private void CheckRewardResult()
	{
		lockPanel = false;
	}

	private void ShowCard()
	{
		CardType rewardShowType = ModelLevelUIController.ModelLevelImpl.GetRewardShowType(CardType.最后一张VIP卡牌);
		if (rewardShowType != CardType.关闭)
		{
			CardUI.Show(-1);
		}
	}

	/// <summary>
	/// Holds no value of its own; both accessors forward to the controller.
	/// </summary>
	public static ItemID mCurShownRoleId
	{
		get
		{
			return ModelLevelUIController.ModelLevelImpl.getRoleItemID();
		}
		set
		{
			ModelLevelUIController.ModelLevelImpl.setRoleItemID(value);
		}
	}

	private void UpgradeNum()
	{
		// Roles below level 5 show the upgrade button with the levels remaining, so Level 2 shows
		// "3". The continue button shifts left to make room, and it is centred again once level 5
		// is reached.
		Item item = ItemManager.instance.GetItem((int)mCurShownRoleId);
		if (item.Level < 5)
		{
			rlBtnUpgrade.SetActive(true);
			rlContinue.transform.localPosition = new Vector3(-160f, 0f, 0f);
			rlBtnUpgrade.transform.localPosition = new Vector3(130f, 0f, 0f);
			labUpgradeNum.text = (5 - item.Level).ToString();
		}
		else
		{
			rlBtnUpgrade.SetActive(false);
			rlContinue.transform.localPosition = Vector3.zero;
		}
	}

	private void UpdateWinOrLoseSprite()
	{
		// A win picks a sprite by the full message number. A zero-star loss with isWin1 still true
		// reuses the same sprite family with suffix 4. A loss from ShowFail shows the separate
		// lose image instead.
		if (isWin)
		{
			winOrLoseLabel.text = m_stringWinLabel;
			m_spriteRedLose.gameObject.SetActive(false);
			m_spriteRedWin.gameObject.SetActive(true);
			ImageUtil.SetSprite(m_spriteRedWin, ConstType.c_lose_spriteName + message.Full_Message.number);
		}
		else
		{
			winOrLoseLabel.text = m_stringLoseLabel;
			if (isWin1)
			{
				m_spriteRedLose.gameObject.SetActive(false);
				m_spriteRedWin.gameObject.SetActive(true);
				ImageUtil.SetSprite(m_spriteRedWin, ConstType.c_lose_spriteName + 4);
			}
			else
			{
				m_spriteRedWin.gameObject.SetActive(false);
				m_spriteRedLose.gameObject.SetActive(true);
			}
		}
		GameType gameType = (GameType)m_endlessType;
		// Red mode enlarges the win sprite's parent; the other modes enlarge the text label.
		if (gameType != GameType.Game_Red)
		{
			winOrLoseLabel.transform.localScale = Vector3.one * 5f;
		}
		else
		{
			m_spriteRedWin.transform.parent.localScale = Vector3.one * 5f;
		}
	}

	private void UpdateStarConditionAndReward()
	{
		ModelLevelMessage modelLevelMessage = ModelLevelManager.instance.getModelLevelMessage();
		bool flag = modelLevelMessage.levelType == 9;
		// For each of the three tiers, each reward adds "X" plus (int)(Count × (1 + rate) +
		// numic). For example, Count 10, rate 0.5 and numic 2 gives X17. The logo ends up showing
		// the tier's last item. IsGet marks indices below bestStarNum as already owned.
		for (int i = 0; i < 3; i++)
		{
			string text = string.Empty;
			foreach (Item item in message.Star_Reward[i])
			{
				text = text + "X" + (int)(item.Count * (1f + ModelLevelUIController.ModelLevelImpl.getRewardRate()) + ModelLevelUIController.ModelLevelImpl.getRewardNumic());
				ImageUtil.SetSprite(starReward[i].Find("spLogo").GetComponent<Image>(), item.spriteName);
			}
			int num = starReward.Length;
			for (int j = 0; j < num; j++)
			{
				if (j < message.bestStarNum)
				{
					starReward[j].Find("IsGet").gameObject.SetActive(true);
				}
				else
				{
					starReward[j].Find("IsGet").gameObject.SetActive(false);
				}
			}
			starReward[i].Find("RewardList").GetComponent<Text>().text = text;
		}
	}

	private IEnumerator showStarTween()
	{
		// Owned stars are shown at once. After a 0.9 s wait (three rounds of 0.1 + 0.2), the stars
		// from bestStarNum up to starNumber − 1 are revealed at scale 5. For example, best 1 and
		// new 3 reveal indices 1 and 2, then the panel is unlocked.
		for (int j = 0; j < starReward.Length; j++)
		{
			Transform t2 = starReward[j].Find("IsGet");
			t2.gameObject.SetActive(j < message.bestStarNum);
		}
		for (int i = 0; i < 3; i++)
		{
			yield return new WaitForSeconds(0.1f);
			yield return new WaitForSeconds(0.2f);
		}
		for (int i = message.bestStarNum; i < message.starNumber; i++)
		{
			Transform t = starReward[i].Find("IsGet");
			t.gameObject.SetActive(true);
			t.localScale = Vector3.one * 5f;
		}
		CheckRewardResult();
	}

	private IEnumerator showItemsTween(Transform grid)
	{
		for (int i = 0; i < grid.childCount; i++)
		{
			Transform t = grid.GetChild(i);
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void ShowStarBomb(Transform starTra)
	{
		UnityEngine.Object.Instantiate(Star_Bomb_Prefab, starTra.position, Quaternion.identity);
		Debug.Log("一个星级动画播放成功！");
	}

	public static void Show(GameOverMessage message, int depth = -1)
	{
		// The gates run in order: purchase screen, then level type 7 with no item 931, then the
		// current role not owned. Any gate saves the message for ShowAfterBuy and returns without
		// opening the panel.
		if (ModelLevelUIController.ModelLevelImpl.isGameBuyShow())
		{
			s_message = message;
			ModelLevelUIController.ModelLevelImpl.ShowGameBuy(ModelLevelUIController.ModelLevelImpl.getGameBuyID(), 0);
			return;
		}
		Item item = ItemManager.instance.GetItem(931);
		if (message.Full_Message.levelType == 7 && item.Count <= 0)
		{
			s_message = message;
			ModelLevelUIController.ModelLevelImpl.ShowGameBuy(931, 0);
			return;
		}
		Item item2 = ItemManager.instance.GetItem(ModelLevelUIController.ModelLevelImpl.getCurRoleID());
		if (item2.Count <= 0)
		{
			s_message = message;
			ModelLevelUIController.ModelLevelImpl.ShowGameBuyRole(item2.itemId, 0);
			return;
		}
		UIManager.instance.ShowPanel("ModelLevelResultPanel", 0);
		// The instance persists between shows, so isWin1 must be reset after a ShowFail.
		instance.isWin1 = true;
		instance.ShowPage(message);
	}

	public static void ShowAfterBuy()
	{
		UIManager.instance.ShowPanel("ModelLevelResultPanel", 0);
		instance.isWin1 = true;
		instance.ShowPage(s_message);
	}

	public static void ShowFail(GameOverMessage message, int depth = -1)
	{
		UIManager.instance.ShowPanel("ModelLevelResultPanel", 0);
		// This changes the caller's message object, which forces the zero-star path in Flush.
		message.starNumber = 0;
		instance.isWin1 = false;
		instance.ShowPage(message);
	}

	private void ShowPage(GameOverMessage message)
	{
		// lockPanel and message are reset before Flush, which reads both.
		lockPanel = false;
		ModelLeveLDebugLog.SendPageLog(ModelLevelPageID.关卡结算界面);
		this.message = message;
		rlFinger.SetActive(ModelLevelUIController.ModelLevelImpl.ShowFingerInButton());
		Flush();
	}

	public int getEndlessType()
	{
		return m_endlessType;
	}

	private void Awake()
	{
		Item_Prefab = (Resources.Load("UI/ModelLevelUIPrefab/ModelLevelUI_RewardItem") as GameObject);
		// The static instance stays null until the panel has been awakened. Show uses it only
		// after ShowPanel.
		_instance = this;
		GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
		GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
	}

	private void OnDestroy()
	{
		GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
		GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
	}

	public static UI_ModelLevelResultPanel instance
	{
		get
		{
			return _instance;
		}
	}

	public void OnItemCountChangeEvent(object sender, GameEvent evt)
	{
		ItemCountChangeEvent itemCountChangeEvent = (ItemCountChangeEvent)evt;
		// Only changes to this item re-render the title text.
		if (itemCountChangeEvent.itemId == (int)ItemIDCustom.红包)
		{
			refreshTitleString();
		}
	}

	public void OnItemUpgradeEvent(object sender, GameEvent evt)
	{
		ItemUpgradeEvent itemUpgradeEvent = (ItemUpgradeEvent)evt;
		// VIP upgrades are ignored. Upgrades of role-tagged items refresh the remaining-levels
		// hint.
		if (itemUpgradeEvent.itemId == (int)ItemIDCustom.VIP)
		{
			return;
		}
		Item item = ItemManager.instance.GetItem(itemUpgradeEvent.itemId);
		if (item.tag == "role")
		{
			UpgradeNum();
		}
	}
}
