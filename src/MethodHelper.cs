/// <summary>
/// 通用方法
/// </summary>
public static class MethodHelper
{
    /// <summary>
    /// 物品的图片名，物品不存在时为空字符串
    /// </summary>
    public static string getItemSpriteName(int itemId)
    {
        Item item = ItemManager.instance.GetItem(itemId);
        if (item == null) return "";
        return item.spriteName;
    }
}
