/*
 * Runs a card-flip reward page where the player flips cards one at a time and can then pay once to
 * collect every card not yet rewarded. RefreshPage resets the shared bookkeeping lists and
 * counters. OnClickItem and ShowCard drive the flip animations, and animationCount blocks new
 * clicks while any animation is still running. After the first non-VIP flip, a LevelOverRewardUI
 * popup appears, and its callback reveals the remaining cards and decides when the collect-all and
 * close buttons appear. CollectionAll, OnVIP and OnClose share the same lists, and each purchase
 * callback re-enters its caller once the purchase succeeds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;



public class CardUI : MonoBehaviour {
    const string Name = "CardUI";
    public List<CardItemUI> cards = null;
    public GameObject rlButton;
    /// <summary>
    /// Local positions for rlButton: Single when the VIP panel is hidden, Double when it is shown.
    /// </summary>
    public Vector3 rlButtonSingle = new Vector3(0, 280, 0);
    public Vector3 rlButtonDouble = new Vector3(0, 210, 0);
    public GameObject rlVIP;
    public Image spVipRewardLogo;
    public Text labVipRewardPrice;
    public GameObject rlPay;
    public Image spCurrentyLogo;
    public Text labDiamond;
    public Text labButton;
    /// <summary>
    /// Gate for OnClose; it becomes true only once a reward has been given or every card has been
    /// revealed.
    /// </summary>
    private bool canBack = true;
    public int collectionAllCost = 50;

    public GameObject rlFinger;
    public Button m_buttonClose;
    public Text m_labelInfo;

    public float timeToDelay = 0.5f;

    public bool showVipAtEnd = false;

    private Item mCost;

    private Item vipRewardItem;

    CardType mType = CardType.最后一张VIP卡牌;

    /// <summary>
    /// bindIndex values of cards whose reward has been granted; when this covers every card, the
    /// buttons are hidden.
    /// </summary>
    List<int> getItems = new List<int>();
    /// <summary>
    /// Card ids already on display, passed to CardManager so the other cards are drawn from the
    /// rest.
    /// </summary>
    List<int> showItems = new List<int>();
    bool hasGetVipReward = false;
    /// <summary>
    /// Number of flip animations that have started but whose completion callback has not yet run.
    /// </summary>
    int animationCount = 0;
    /// <summary>
    /// Rewards granted this session; reaching 10 attempts OnClose.
    /// </summary>
    int addCount = 0;
    [ContextMenu("测试")]
    public void Test() {

        RefreshPage();
    }

    public static CardUI instance;

    private void Awake() {
        instance = this;
        GameUtil.SaveEnterPage(Name);
    }
    /// <summary>
    /// Picks a depth 1000 above the top panel unless one is given, then refreshes through the
    /// static instance, which only Awake assigns.
    /// </summary>
    public static void Show(int depth = -1) {
        if (depth < 0) {
            depth = UIManager.instance.GetTopPanelZ() + 1000;
        }
        CardManager.Initilize();
        UIManager.instance.ShowPanel(Name, depth);
        instance.RefreshPage();
    }

    /// <summary>
    /// Reads the price as "itemId_count", defaulting to item 1 x 50; for example, "2_30" gives item
    /// 2 x 30. A malformed value throws, which is caught here and returns null.
    /// </summary>
    Item GetCardCollectionAllPrice() {
        try {
            string value = 1 + "_50";
            if (ServerData.Dynamicparams.ContainsKey("cardCollection")) {
                value = ServerData.Dynamicparams["cardCollection"];
            }
            string[] costArr = value.Split('_');
            int itemId = int.Parse(costArr[0]);
            int count = int.Parse(costArr[1]);
            if (GameDataManager.getVali(G_DataType.C_NEW_PLAYER_END_INDEX, false) == 1 && GameDataManager.getVali(G_DataType.C_LATEST_FIND_INDEX, false) == 0) {
                count = 0;//新手40获得福利，不收费
            }
            Item price = ItemManager.instance.CloneItem(itemId, count);
            return price;
        }
        catch (System.Exception) {

        }
        return null;
    }

    /// <summary>
    /// Resets every per-session list and counter before the cards are reset, so a reopened page
    /// starts with no rewards counted. canBack starts false, so OnClose does nothing until a reward
    /// is given.
    /// </summary>
    void RefreshPage() {
        mCost = GetCardCollectionAllPrice();
        if (mCost == null) {
            mCost = ItemManager.instance.CloneItem(1, 50);
        }

        addCount = 0;
        animationCount = 0;
        ModelLeveLDebugLog.SendPageLog(ModelLevelPageID.翻牌界面);//debug
        getItems.Clear();
        showItems.Clear();
        hasGetVipReward = false;
        rlFinger.SetActive(ModelLevelUIController.ModelLevelImpl.ShowFingerInButton());
        canBack = false;
        m_labelInfo.gameObject.SetActive(!canBack);

        // The labDiamond null check guards only the price row; the button text below is still set.
        if (labDiamond != null) {
            if (mCost.Count == 0) {
                rlPay.SetActive(false);
            }
            else {
                rlPay.SetActive(true);
                ImageUtil.SetSprite(spCurrentyLogo, mCost.spriteName);
                labDiamond.text = "x" + mCost.Count;
            }

        }
        if (mCost.Count == 0) {
            labButton.text = "免费领取";
            rlFinger.SetActive(true);
        }
        else {
            labButton.text = "全部领取";
        }

        mType = ModelLevelUIController.ModelLevelImpl.GetRewardShowType(CardType.最后一张VIP卡牌);

        TryShowVip();

        // bindIndex is the card's position in the cards list, and getItems and CollectionAll
        // compare against it.
        int count = cards.Count;
        for (int i = 0; i < count; i++) {
            CardItemUI card = cards[i];
            card.bindIndex = i;

            if (mType == CardType.全普通卡牌) {//全卡牌，VIP不作特殊标记
                card.isVipItem = false;
            }
            card.Reset();
        }
    }

    /// <summary>
    /// Both known modes hide the collect button and the close button until the flips finish; any
    /// other mType leaves the layout unchanged.
    /// </summary>
    private void TryShowVip() {
        switch (mType) {
            case CardType.最后一张VIP卡牌:
                rlVIP.gameObject.SetActive(false);
                rlButton.transform.localPosition = rlButtonSingle;
                rlButton.SetActive(false);
                m_buttonClose.gameObject.SetActive(false);
                break;
            case CardType.全普通卡牌:
                rlVIP.gameObject.SetActive(true);
                rlButton.transform.localPosition = rlButtonDouble;
                rlButton.SetActive(false);
                m_buttonClose.gameObject.SetActive(false);
                vipRewardItem = ModelLevelUIController.ModelLevelImpl.GetCardVipReward();
                if (vipRewardItem != null) {
                    ImageUtil.SetSprite(spVipRewardLogo, vipRewardItem.spriteName);
                    labVipRewardPrice.text = "x" + vipRewardItem.Count;
                }

                break;
        }
    }

    /// <summary>
    /// The clicked card's content is always drawn at random. For a non-VIP card, every other hidden
    /// card is also rebound to a card whose id is not in showItems. With 6 cards and 1 id shown, 5
    /// are requested for the 5 other hidden cards. A VIP card flips alone, and the other cards keep
    /// their bindings.
    /// </summary>
    public void OnClickItem(CardItemUI card) {
        if (animationCount > 0) {
            return;
        }
        CardItem cardItem = CardManager.GetRandomCard();
        card.Bind(cardItem,true);
        if (!showItems.Contains(cardItem.id)) {
            showItems.Add(cardItem.id);
        }

        if (!card.isVipItem) {
            //非VIP玩家独立翻点击VIP亦然
            //1.生成要显示不同图的数据
            List<CardItem> showCards = CardManager.GetRandomCard(cards.Count - showItems.Count, showItems);
            int count = cards.Count;
            CardItem cardData;
            CardItemUI tempCardItem;
            int j = 0;
            for (int i = 0; i < count; i++) {
                tempCardItem = cards[i];
                if (tempCardItem == card || tempCardItem.isShowContent) {
                    continue;
                }
                // Assumes showCards holds at least as many entries as there are other hidden
                // cards.
                cardData = showCards[j++];
                tempCardItem.Bind(cardData, true);
            }
        }
        
        //2.自身翻牌
        ShowCard(card, true);

    }

    /// <summary>
    /// Only the true result of card.Show decrements animationCount, so clicks stay locked until
    /// then. The false result only reveals the card's content.
    /// </summary>
    private void ShowCard(CardItemUI card, bool giveReward) {
        animationCount++;
        card.Show((result) => {
            if (!result) {
                card.ShowContent(giveReward);
            }
            else {
                if (!this.showItems.Contains(card.bindCard.id)) {
                    this.showItems.Add(card.bindCard.id);
                }
                if (giveReward) {
                    card.GiveReward();
                    this.addCount++;
                    AldeniaManager.instance.logSender.SendCollectInfo(card.bindCard.item, (int)DropReward.来自卡牌收集);
                    if (!getItems.Contains(card.bindIndex)) {
                        getItems.Add(card.bindIndex);
                    }
                    if (card.isVipItem) {
                        this.hasGetVipReward = true;
                    }
                    canBack = true;
                    m_labelInfo.gameObject.SetActive(!canBack);
                    // Reaching ten granted rewards tries to close, but OnClose still requires
                    // canBack and a visible close button.
                    if (this.addCount >= 10) {
                        OnClose();
                    }
                }
                if (!card.isVipItem) {
                    List<Item> list = new List<Item>();
                    list.Add(card.bindCard.item);
                    // Rate 1 and offset 0 keep the popup count equal to the item count.
                    LevelOverRewardUI.Show(list, () => {
                        int count = this.cards.Count;
                        for (int i = 0; i < count; i++) {
                            CardItemUI cardItem = this.cards[i];
                            if (cardItem == card || cardItem.isShowContent) {
                                continue;
                            }
                            // A VIP card stays hidden for a non-VIP player unless showVipAtEnd is
                            // set.
                            if (cardItem.isVipItem && !VIPManager.HasVip() && !showVipAtEnd) {
                                continue;
                            }
                            animationCount++;
                            cardItem.Show(result2 => {
                                if (!result2) {
                                    // A VIP player's first revealed VIP card is rebound to a fresh
                                    // random card and granted. Its old id is removed from
                                    // showItems first, and the new id is added below.
                                    if (cardItem.isVipItem && VIPManager.HasVip() && !hasGetVipReward) {
                                        this.showItems.Remove(cardItem.bindCard.id);
                                        CardItem randomCard = CardManager.GetRandomCard();
                                        cardItem.Bind(randomCard, true);
                                        cardItem.GiveReward(true);
                                        this.addCount++;
                                        AldeniaManager.instance.logSender.SendCollectInfo(cardItem.bindCard.item, (int)DropReward.来自卡牌收集);
                                        if (!getItems.Contains(cardItem.bindIndex)) {
                                            getItems.Add(cardItem.bindIndex);
                                        }
                                        this.hasGetVipReward = true;
                                        cardItem.ShowContent(true);
                                        if (this.addCount >= 10) {
                                            OnClose();
                                        }
                                    }
                                    else {
                                        cardItem.ShowContent(false);
                                    }
                                    if (!this.showItems.Contains(cardItem.bindCard.id)) {
                                        this.showItems.Add(cardItem.bindCard.id);
                                    }
                                    // Finished when every card shows its content, except that in
                                    // the 最后一张VIP卡牌 mode a VIP card hidden from a non-VIP player
                                    // is ignored.
                                    bool finish = true;
                                    int count1 = this.cards.Count;
                                    for (int k = 0; k < count1; k++) {
                                        if (!this.cards[k].isShowContent) {
                                            if (mType == CardType.最后一张VIP卡牌) {
                                                if (this.cards[k].isVipItem && !VIPManager.HasVip() && !showVipAtEnd) {
                                                    continue;
                                                }
                                            }
                                            finish = false;
                                            break;
                                        }
                                    }
                                    if (finish) {
                                        this.rlButton.SetActive(true);
                                        this.m_buttonClose.gameObject.SetActive(true);
                                        canBack = true;
                                        m_labelInfo.gameObject.SetActive(!canBack);
                                    }
                                    // If every card is already rewarded there is nothing left to
                                    // collect, so both buttons are hidden again.
                                    if (this.getItems.Count == this.cards.Count) {
                                        this.rlButton.SetActive(false);
                                        this.m_buttonClose.gameObject.SetActive(false);
                                    }
                                }
                                else {
                                    this.animationCount--;
                                }
                            }, timeToDelay);
                        }
                    }, false, 1f, 0f);
                }

                animationCount--;
            }
        }, 0f);
    }

    /// <summary>
    /// A VIP player receives vipRewardItem, or 1000 gold when it is null, and the VIP panel is
    /// hidden. A non-VIP player is offered the upgrade, and a successful purchase calls OnVIP again
    /// through onBuyVipResult.
    /// </summary>
    public void OnVIP() {
        ModelLeveLDebugLog.SendButtonLog(ModelLevelButtonID.VIP卡牌);
        LogSender.SaveIntentPayInfo(PayReason.玩法内购, (int)CommpaignEventNameID.卡牌收集VIP翻牌领取, VIPManager.getVipLevel() + 1, -1, PayPos.卡牌界面VIP);
        if (VIPManager.HasVip()) {
            if (vipRewardItem != null) {
                ItemManager.instance.AddItem(vipRewardItem.itemId, vipRewardItem.Count);
                UIManager.instance.showAlertTip("获取 " + vipRewardItem.Count + " " + vipRewardItem.name);
                addCount++;
            }
            else {
                ItemManager.instance.AddItem(ItemID.金币, 1000);
                UIManager.instance.showAlertTip("获取 1000 金币");
            }
            rlVIP.SetActive(false);

        } else {
            //判断是vip则直接领取奖励,判断非VIP提示弹框，弹升级vip框
            NoticeBuyVip(onBuyVipResult);
        }
    }
    private void NoticeBuyVip(CallBack_Void_BII callback) {


        // The charge config's money, truncated to int, is used only to build the price annotation
        // shown in the notice.
        chargeConfig chargeConf = PaymentManager.instance.getChargeConfig(ChargeType.VIP, (int)CommpaignEventNameID.卡牌收集VIP翻牌领取, VIPManager.getVipLevel());
        PayConfigItem payItem = new PayConfigItem();
        payItem.priceInMoney = (int)chargeConf.money;
        string payAnnotate = ModelLevelUIController.ModelLevelImpl.GetPayItemAnnotate(payItem);
        ModelLevelUIController.ModelLevelImpl.ShowNotice("你当前不是VIP，是否升级为VIP立即获取奖励?", payAnnotate, (result) => {
            if (result) {
                PaymentManager.instance.StartBuyItem(-1, 803, VIPManager.getVipLevel()+1, callback);
            }
        });
    }
    void onBuyVipResult(bool result, int param1, int parma2) {
        if (result) {
            OnVIP();
        }
    }
    /// <summary>
    /// Only when UseItem succeeds with the mCost price are the unrewarded cards granted and shown.
    /// VIP cards are skipped for non-VIP players. If UseItem fails, a purchase starts, and
    /// OnBuyResult retries this method once the purchase succeeds.
    /// </summary>
    public void CollectionAll() {
        ModelLeveLDebugLog.SendButtonLog(ModelLevelButtonID.领取全部按钮);
        LogSender.SaveIntentPayInfo(PayReason.玩法内购, (int)CommpaignEventNameID.卡牌收集领取按钮2, -1, -1, PayPos.卡牌界面领取全部);
        if (ItemManager.instance.UseItem(mCost.itemId, mCost.Count)) {
            int cardCount = cards.Count;
            CardItemUI card;
            string getItemStr = "";
            Item addItem;
            List<Item> debugItems = new List<Item>();
            for (int i = 0; i < cardCount; i++) {
                card = cards[i];
                if (!getItems.Contains(card.bindIndex)) {
                    if (card.isVipItem && !VIPManager.HasVip()) {
                        continue;
                    }
                    addItem = card.bindCard.item;
                    card.GiveReward();
                    card.ShowContent(true);
                    addCount++;
                    debugItems.Add(addItem);
                    getItemStr += addItem.name + " x " + addItem.Count + "\n";
                }
            }
            if (debugItems.Count > 0) {
                AldeniaManager.instance.logSender.SendCollectInfo(debugItems, (int)DropReward.来自卡牌收集);
            }
            if (!string.IsNullOrEmpty(getItemStr)) {
                UIManager.instance.showAlertTip("获得" + getItemStr);
            }
            rlButton.SetActive(false);
            m_buttonClose.gameObject.SetActive(true);
        }
        else {
            if (mCost.itemId == 2) {
                PaymentManager.instance.StartBuyItem(-1, 2, 10000, OnBuyResult);
            }
            else {
                PaymentManager.instance.StartBuyItem(-1, 1, 70, OnBuyResult);
            }
        }
    }
    private void OnBuyResult(bool reuslt, int param1, int param2) {
        if (reuslt) {
            CollectionAll();
        }
    }

    /// <summary>
    /// Every card is reset before the panel hides, so the next Show starts with all cards face
    /// down.
    /// </summary>
    public void OnClose() {
        if (!canBack) { return; }
        if (!m_buttonClose.gameObject.activeSelf) return;//卡牌集齐模式，卡牌不可以关闭
        int count = cards.Count;
        CardItemUI card;
        for (int i = 0; i < count; i++) {
            card = cards[i];
            card.Reset();
        }
        UI_ModelLevelResultPanel.instance.ShowAnimation();
        UIManager.instance.HidePanel(Name, false);
    }
}
