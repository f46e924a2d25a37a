/*
 * Restores permanent iOS purchases after a reinstall. The button shows an iOS alert explaining the
 * restore, and an answer of index "0" asks IOSPaymentManager to restore completed transactions.
 * Each reported product identifier maps to a grant: a VIP level-up, a whole range of role, pet,
 * rider, weapon or flyer items, or one single item. A PlayerPrefs flag blocks a second restore
 * once any restore callback has run.
 */
using UnityEngine;

/// <summary>
/// 信息恢复
/// </summary>
public class RecoverPlayerData : MonoBehaviour
{
    public void OnClickToRecoverPlayerData()
    {
        OnRestoreTransaction();
    }

    public void OnRestoreTransaction()
    {
        // Runs only on iOS; elsewhere the button does nothing.
        if(DataController.Is_IOS)
        {
            // Restore_Transcation becomes 1 once a restore callback has come back. Changing this
            // key string would ignore flags already saved.
            if (PlayerPrefs.GetInt("Restore_Transcation", 0) == 1)
            {
                UIManager.instance.showAlertTip("已经恢复过应用内购买，请勿重复恢复！");
                return;
            }
            IOSSDKManager.instance.ShowIOSAlertView("恢复功能说明", "当游戏卸载又重新安装时，\n点击”恢复“按钮，\n可以恢复该苹果账号上购买过的永久性物品\n(如角色、宠物、VIP等），\n但不包含钻石、金币等消耗性物品和游戏进度。", "恢复", "关闭", (index) =>
            {
                // The index arrives as a string, so the comparison is with "0", not the number 0.
                if (index.Equals("0"))
                {
                    IOSPaymentManager.instance.restoreCompletedTransactions((result, chargeId, productIdentifier) =>
                    {

                        // The flag is set before the product is checked, so even a callback with
                        // an empty identifier counts as the one allowed restore.
                        PlayerPrefs.SetInt("Restore_Transcation", 1);

                        if (!string.IsNullOrEmpty(productIdentifier))
                        {
                            if (productIdentifier.Equals("com.dorteza.xiongchumo4.vip"))
                            {
                                VIPManager.levelUp();
                                UIManager.instance.showAlertTip("VIP已恢复");
                            }

                            else if (productIdentifier.Equals("com.dorteza.xiongchumo4.rolegifts"))
                            {
                                Item _curItem;
                                // Role items use ids from 100 up to 100 plus the role count minus
                                // one. Each one with a count of zero or less is topped up to
                                // exactly 1; for example, count 0 adds 1 and count -2 adds 3.
                                for (int i = 100; i < (100 + RoleManager.instance.getRoleCount()); i++)//超级人物
                                {
                                    _curItem = ItemManager.instance.GetItem(i);

                                    if (_curItem.Count <= 0)
                                    {
                                        ItemManager.instance.AddItem(i, 1 - _curItem.Count);
                                    }
                                }
                                UIManager.instance.showAlertTip("超级人物大礼包已恢复");
                            }

                            else if (productIdentifier.Equals("com.dorteza.xiongchumo4.petgifts"))
                            {
                                Item _curItem;
                                // Pets get the same top-up over ids starting at 31, the base
                                // OnTrialManager also subtracts for pet trials.
                                for (int i = 31; i < (31 + PetManager.SharedPetManager().PetCount); i++)//宠物
                                {
                                    _curItem = ItemManager.instance.GetItem(i);

                                    if (ItemManager.instance.GetItem(i).Count <= 0)
                                    {
                                        ItemManager.instance.AddItem(i, 1 - _curItem.Count);
                                    }
                                }
                                UIManager.instance.showAlertTip("宠物礼包已恢复");
                            }

                            else if (productIdentifier.Equals("com.dorteza.xiongchumo4.ridergifts"))
                            {
                                Item _curItem;
                                // Riders start at 930, matching the rider base in OnTrialManager.
                                for (int i = 930; i < (930 + RiderManager.instance.getRiderCount()); i++)//坐骑
                                {
                                    _curItem = ItemManager.instance.GetItem(i);

                                    if (ItemManager.instance.GetItem(i).Count <= 0)
                                    {
                                        ItemManager.instance.AddItem(i, 1 - _curItem.Count);
                                    }
                                }
                                UIManager.instance.showAlertTip("坐骑大礼包已恢复");
                            }

                            else if (productIdentifier.Equals("com.dorteza.xiongchumo4.equipgifts"))
                            {
                                Item _curItem;
                                // Weapons start at 1100.
                                for (int i = 1100; i < (1100 + WeaponManager.instance.getWeaponCount()); i++)//武器
                                {
                                    _curItem = ItemManager.instance.GetItem(i);

                                    if (ItemManager.instance.GetItem(i).Count <= 0)
                                    {
                                        ItemManager.instance.AddItem(i, 1 - _curItem.Count);
                                    }
                                }
                                UIManager.instance.showAlertTip("武器大礼包已恢复");
                            }

                            else if (productIdentifier.Equals("com.dorteza.xiongchumo4.flaygifts"))
                            {
                                Item _curItem;
                                // Flyers start at 2500, matching the flyer base in OnTrialManager.
                                for (int i = 2500; i < (2500 + FlyEquipmentManager.instance.FlyEquipmentCount); i++)//飞行器
                                {
                                    _curItem = ItemManager.instance.GetItem(i);

                                    if (ItemManager.instance.GetItem(i).Count <= 0)
                                    {
                                        ItemManager.instance.AddItem(i, 1 - _curItem.Count);
                                    }
                                }
                                UIManager.instance.showAlertTip("冲天大礼包已恢复");
                            }

                            else if (productIdentifier.Equals("com.dorteza.xiongchumo4.gtq"))
                            {
                                // Single item 103: adding 1 - Count sets its count to exactly 1
                                // whatever it was; for example, 3 becomes 1.
                                Item _curItem = ItemManager.instance.GetItem(103);
                                ItemManager.instance.AddItem(_curItem.itemId, 1 - _curItem.Count);
                                UIManager.instance.showAlertTip("光头强已恢复");
                            }
                        }
                    });
                }
            });
        }
    }
}
