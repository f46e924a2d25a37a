/// <summary>
/// Holds an item id and count; Init must run before item is used, filling its sprite name and name
/// from ItemManager.
/// </summary>
public class SevendayItem
{
    public SevendayItem()
    {
    }

    public int itemId;

    public int count;

    public Item item;
    public void Init()
    {
        item = new Item();
        item.Count = count;
        item.itemId = itemId;
        item.spriteName = ItemManager.instance.GetItem(itemId).spriteName;
        item.name = ItemManager.instance.GetItem(itemId).name;
    }
}
