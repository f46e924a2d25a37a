/*
 * Plain data holder for one store entry with no methods; price is kept as a string, while count
 * and disount are integers.
 */
using UnityEngine;

public class StoreItemModel
{
    public int ID;

    public string bigspriteName; //大图片数据
    public string smallspriteName;

    public string price;

    public string title;

    public string description;
    //强化按钮图片名称
    public string buttonspriteName;

    //商店界面用：道具id、数量、图标、描述和折扣
    public int itemId;
    public int count;
    public string iconName;
    public string desc;
    public int disount;
}
