/*
 * Declares, with no implementation here, one contract that groups level-mode game flow (entering,
 * continuing, ending and reporting a result), purchases of currency and stamina, reward and drop
 * queries, voice and music playback, and calls that open UI panels, so callers can reach all of
 * them through a single reference. A small struct alongside pairs a star count with reward items.
 */
using UnityEngine;
using System.Collections.Generic;
using LM = LanguageManager;

public interface ModelLevelInterface
{
	void PurchaseDiamond();

	void PurchaseCoin();

	void EnterModelLevel();

	void EndEndless();
	//游戏结束了，输了也好，赢了也好
	void GameOver();

	/// <summary>
	/// Receives the outcome of the finished game, where true means it was won.
	/// </summary>
	void OnGameOver(bool isWin);

    void UpdatePlayer(bool isFirstTime);
    
	void ContinueGame();

	void ChallengeZeroStar();

	void BuyPermanentPhysical(ItemID id, int num, CallBack_Void_B buyResult);

	bool shouldShowHelp();

    void GamePanelOnClose();

    void SendGameOverLog(bool result);

    void StopBGMWhenModelLevelGameOver();

    void BackModelLevelListAndShow();

	void PlayGameResultVoice();

    void PlayMusic(PlayMusicID type);

	void OnReachStar(int star);

	void ShowPropUI();

	int GetCoinAdd (bool withAdd);
    
    void BackToMenu();

	bool ShowFingerInButton();

    bool ShowUpgradeBtnInLevelDesc(int level);

    void ShowUpgradeAll();

	bool DropBox();
	string GetDropBoxRate();

    float getRewardNumic();
	float getRewardRate();
	float getLettryFreeNumic();

	ItemID getRoleItemID();
	void setRoleItemID(ItemID v);

	bool startSpeak(int speakId, CallBack_Void_B c);

    string getSpriteName(int st);
    
    void clearAllStar();

	void ShowNotice(string message, string payAnnotate, CallBack_Void_B onPageResult);

	Item GetCardVipReward();

	string GetPayItemAnnotate(PayConfigItem payItem);
	CardType GetRewardShowType(CardType defaultVal);

	void showSecondGame ();

	int getCurRoleID();

	void setGameBuyShow(bool bl);
	bool isGameBuyShow();
	void ShowGameBuy(int id, int type);
	int getGameBuyID();
	void setGameBuyID(int id);

	void ShowGameBuyRole (int id, int type);
	bool ShowBallonPackage(CallBack_Void_B c);

	void ShowUIMain();
	void ShowVIP(int l, int d);
	void ShowCompanion(bool isGame, CallBack_Void callback);
    void getTimeLimitedItem(Item item);
}
/// <summary>
/// As a struct, a default value has starCount 0 and a null RewardItems list, so readers must check
/// the list before iterating it.
/// </summary>
public struct chapterRewardMessage
{
	public int starCount;
	public List<Item> RewardItems;
}
