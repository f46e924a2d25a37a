using UnityEngine;

/// <summary>
/// 翻牌的一张牌：id和牌面上的奖励
/// </summary>
public class CardItem {
    public int id;
    public Item item;

    public CardItem(int id, Item item) {
        this.id = id;
        this.item = item;
    }
}
