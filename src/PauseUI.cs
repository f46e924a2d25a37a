/*
 * Fills the pause panel each time it is enabled and handles its buttons. OnEnable tells the SDK
 * the game is paused, shows the round's currency, picks the second counter's value, icon and label
 * by game mode, and shows the run time. OnClose hides the panel and resumes the game. The menu
 * button asks for confirmation and, if accepted, grants the round's gold and leaves for the menu
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseUI : MonoBehaviour
{
	public Text currentCoin;
	public Text currentDebris;
	public Text currentTimes;

	
	public Image m_spriteBox;
	public Text m_labelName;
	private GameType m_endlessType;
	public Sprite m_spriteScore ;
	private void OnEnable()
	{
		Debug.Log("PauseUI OnEnable");
		m_endlessType = (GameType)GameDataManager.getVali(G_DataType.GameMode, false);


		SDKManager.instance.sdkInstance.OnGamePause();//游戏暂停


        currentCoin.text = "X" + GameDataManager.getVali(G_DataType.CurrentGameCurrency, false);
		// Rescue missions use the country item's sprite. The two other named modes use fixed item
		// sprites but still take the label from the country item's name. Every other mode shows
		// the run score as a chest count with m_spriteScore.
		switch (m_endlessType)
		{
			case GameType.isRescueMission://遇险或者打宝
			currentDebris.text = "X" + GameDataManager.getVali(G_DataType.TempDebris,false);
			GameHelper.SetSpriteCustom(m_spriteBox, ItemManager.instance.GetItem(CallsManager.instance.getCountryID()).spriteName);
			m_labelName.text = ItemManager.instance.GetItem(CallsManager.instance.getCountryID()).name+":";
			break; 
			
			case GameType.isDouble://8bit
			currentDebris.text = "X" + GameDataManager.getVali(G_DataType.TempDebris,0);
			GameHelper.SetSpriteCustom(m_spriteBox, ItemManager.instance.GetItem((int)ItemID.iG_12).spriteName);
			m_labelName.text = ItemManager.instance.GetItem(CallsManager.instance.getCountryID()).name+":";
			break;
			case GameType. isSlotMachine:
			currentDebris.text = "X" + GameDataManager.getVali(G_DataType.TempDebris, 0);
			ImageUtil.SetSprite(m_spriteBox, ItemManager.instance.GetItem((int)ItemID.Item_ST_slot).spriteName);
			m_labelName.text = ItemManager.instance.GetItem(CallsManager.instance.getCountryID()).name+":";
			break;

			default://经典
			currentDebris.text ="X"+ (int)DynamicData.RunScore;
			m_labelName.text = "宝箱:";
			GameHelper.SetSpriteCustom(m_spriteBox, m_spriteScore);
			break;

		}

		currentTimes.text = BRAREDORInterface.instance.GetPlayerRunTime();
	}

	public void OnClose()
	{
		UIManager.instance.HidePanel("GamePausePanel", false);
		BRAREDORInterface.instance.ResumeGame();
	}
	
	public void OnClickMenu()
	{
		string onebyone = "你还没有完成任务，确定放弃吗？";
		UIUniversalView.Show(null,  onebyone, null, "确 定", "取 消", new CallBack_Void_B(callback_menu), false, false, -1);
	}
	
	private void OnMenuLoaded() {
		Debug.Log ("PauseUI  :  OnMenuLoaded");
		UIManager.instance.ShowPanel("MainPanel", 0);
	}
	
	public void callback_menu(bool isOK)
	{
		if(isOK)
		{
			// Gold from this round is added before the panels close and the scene changes, so it
			// is credited even though the round is abandoned.
			AddReward();
			
			UIManager.instance.HidePanel("GamePausePanel",false);
			GameRunUI.instance.ShowTargetPanel(false);
			UIManager.instance.HidePanel("GameRunPanel",false);
			
			if(BRAREDORInterface.instance.mInf.isTutorial())
			{
				UIManager.instance.HidePanel("TutorialPanel", false);
				
			}
			BRAREDORInterface.instance.GotoMenuScene(false);
			
		}
		// This runs for both answers, so cancelling only closes the dialog and leaves the pause
		// panel open.
		UIUniversalView.Hide();
	}
	
	private void AddReward()
	{
		ItemManager.instance.AddItem((int)ItemID.Currency_Gold,BRAREDORInterface.instance.GetPlayerSingleRoundCurrency(ItemID.Currency_Gold ));
	}
}
