/*
 * Describes one paid gift package loaded from config and implements IPayData, so a payment flow
 * can query its pay ids and level range and call it back on success. getGiftItemID turns the comma
 * list GiftItemID into item ids, and isGet reports whether the player owns every one of them. On a
 * BUY callback, dealSuccess grants the contents and one unit of the package item itself, shows a
 * tip listing them, and raises PackageManager.instance.OnGetPackage. Package 132 is granted from
 * GiftContent pairs; every other package is granted from the GiftItemID list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValbeVo.FF;

namespace ValbeVo
{
    /// <summary>
    /// 礼包属性（花钱买，不是广告免费领禮包）
    /// </summary>
    public class GiftPackageConfig : IPayData
    {
        /// <summary>
        /// 在Item表中的主键
        /// </summary>
        public int itemID;

        /// <summary>
        /// 礼包里面的物品itemId集合
        /// 格式：2001,2002
        /// </summary>
        public string GiftItemID;

        /// <summary>
        /// 解锁支付表索引id
        /// </summary>
        public int unlockPayID;

        /// <summary>
        /// 显示在支付界面哪个礼包标签里
        /// </summary>
        public string packageTag;

        /// <summary>
        /// 试用时间
        /// </summary>
        public int TryTime;

        /// <summary>
        /// 礼包Iepm文本描述
        /// </summary>
        public string GiftContent;

        /// <summary>
        /// Cache behind Iitem.
        /// </summary>
        private Item _item;

        public void init()
        {
        }

        /// <summary>
        /// 获取礼包里的物品Id集合
        /// </summary>
        /// <returns></returns>
        public List<int> getGiftItemID()
        {
            // Entries that fail Int32.TryParse are skipped. For example, "2001,x,2002" yields
            // [2001, 2002]. Surrounding spaces are accepted by the default number style. Null or
            // empty input gives an empty list.
            List<int> ret = new List<int>();
            if (string.IsNullOrEmpty(GiftItemID))
            {
                return ret;
            }

            string[] ids = GiftItemID.Split(',');
            foreach (string id in ids)
            {
                int id_num;
                if (Int32.TryParse(id, out id_num))
                {
                    ret.Add(id_num);
                }
            }

            return ret;
        }

        public Item Iitem
        {
            get { 
                // A null lookup is not cached, so the next access queries ItemManager again.
                if(_item == null)
                {
                    _item = ItemManager.instance.GetItem(itemID);
                }
                return _item; 
            }
        }

        /// <summary>
        /// 支付回调
        /// </summary>
        /// <param name="reason"></param>
        public void dealSuccess(DealReason reason, int toLevel)
        {
            switch (reason)
            {
                case DealReason.BUY:
                {
                    // This package reads GiftContent as "id_count" pairs. For example, "2001_5"
                    // adds 5 of item 2001 and appends that item's name followed by 5 to the tip. A
                    // pair without '_' or with non-numeric parts throws.
                    if (itemID == 132)
                    {
                        string content = "恭喜您解锁";
                        foreach (string item in GiftContent.Split(','))
                        {
                            // 2002_3
                            string[] arr = item.Split('_');
                            Item temItem = ItemManager.instance.GetItem(int.Parse(arr[0]));
                            ItemManager.instance.AddItem(temItem.itemId, int.Parse(arr[1]));
                            content += "\n " + temItem.name + int.Parse(arr[1]);
                        }

                        ItemManager.instance.AddItem(itemID, 1);
                        UIManager.instance.showAlertTip(content);

                        PackageManager.instance.OnGetPackage.Invoke(itemID, TryTime > 0);
                    }
                    else
                    {
                        List<int> ids = getGiftItemID();
                        string content = "恭喜您解锁";
                        foreach (int item in ids)
                        {
                            Item temItem = ItemManager.instance.GetItem(item);
                            // Permanent grants pass 1 - Count as the amount: Count 0 gives 1, and
                            // Count 1 gives 0. Trial grants go through the time-limited helper
                            // with TryTime.
                            if (TryTime <= 0)
                                ItemManager.instance.AddItem(item, 1 - temItem.Count);
                            else
                                FFGameHelper.AddItemWithTimeLimitedRole(ItemManager.instance, temItem, TryTime);

                            // The name is followed by the hours only for trials. For example,
                            // TryTime 24 appends "24小时".
                            content += "\n " + temItem.name + (TryTime <= 0 ? "" : TryTime + "小时");
                        }

                        ItemManager.instance.AddItem(itemID, 1);
                        UIManager.instance.showAlertTip(content);

                        // The second argument is true exactly when TryTime > 0, which matches the
                        // event's time-limited flag.
                        PackageManager.instance.OnGetPackage.Invoke(itemID, TryTime > 0);
                    }
                }
                    break;
                default:
                    Debug.LogError("packageconfig 支付出现异常");
                    break;
            }
        }

        /// <summary>
        /// The level range is fixed at 1..2 for every package.
        /// </summary>
        public int getMaxLevel()
        {
            return 2;
        }

        public int getMinLevel()
        {
            return 1;
        }

        public int getPayConfigIDUnlock()
        {
            return unlockPayID;
        }

        /// <summary>
        /// 礼包只有一个计费点，升级也用它
        /// </summary>
        public int getPayConfigIDUpgradeByLevel(int level)
        {
            return unlockPayID;
        }

        public int getPayConfigIDQuickUpgrade()
        {
            return unlockPayID;
        }

        /// <summary>
        /// Returns true when no listed item has Count &lt;= 0, so an empty list also yields true.
        /// </summary>
        public bool isGet()
        {
            List<int> items = getGiftItemID();
            foreach (int item in items)
            {
                if (ItemManager.instance.GetItem(item).Count <= 0)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
