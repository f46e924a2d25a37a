using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 翻牌的牌池：标签为card的道具，每张牌奖励一个。牌的id就是道具id
/// </summary>
public static class CardManager {
    const string CARD_TAG = "card";
    static List<CardItem> cards = new List<CardItem>();

    public static void Initilize() {
        cards.Clear();
        List<Item> items = ItemManager.instance.getItemsByTag(CARD_TAG);
        for (int i = 0; i < items.Count; i++) {
            cards.Add(new CardItem(items[i].itemId, ItemManager.instance.CloneItem(items[i].itemId, 1)));
        }
    }

    /// <summary>
    /// 随机一张牌。牌池为空时返回null
    /// </summary>
    public static CardItem GetRandomCard() {
        if (cards.Count == 0) {
            return null;
        }
        return cards[Random.Range(0, cards.Count)];
    }

    /// <summary>
    /// 随机count张牌，先取id不在exceptIds里的（不重复），不够时再从整个牌池里随机补足
    /// </summary>
    public static List<CardItem> GetRandomCard(int count, List<int> exceptIds) {
        List<CardItem> pool = new List<CardItem>();
        for (int i = 0; i < cards.Count; i++) {
            if (!exceptIds.Contains(cards[i].id)) {
                pool.Add(cards[i]);
            }
        }
        List<CardItem> ret = new List<CardItem>();
        while (ret.Count < count && pool.Count > 0) {
            int index = Random.Range(0, pool.Count);
            ret.Add(pool[index]);
            pool.RemoveAt(index);
        }
        while (ret.Count < count && cards.Count > 0) {
            ret.Add(GetRandomCard());
        }
        return ret;
    }
}
