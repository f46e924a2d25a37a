/*
 * Grants the goods for a completed order from its JSON reply. MissionOrders reads a flat object
 * whose keys are order-item ids and whose values are quantities. For each pair it adds items
 * through ItemManager, tops a single item up to exactly one, marks a package, flying-equipment
 * entry or VIP message as dealt, or, for id 8, runs a quick upgrade over the item ids
 * DataController returns. Pairs whose key or value is not an integer are skipped.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;
using ValbeVo;

public class MissionOrderLogic : MonoBehaviour
{

    /// <summary>
    /// These hold the last looked-up role, pet and item; each use overwrites them, so they carry
    /// nothing from one pair to the next.
    /// </summary>
    private RoleAttr m_RoleAttr;
    private PetAttribute m_PetAttr;
    private Item m_Item;
    /// <summary>
    /// Reset for every pair and filled only by case 8.
    /// </summary>
    private List<int> m_ItemIdList = new List<int>();
    /// <summary>
    /// Mirrors the length of m_ItemIdList while case 8 walks it.
    /// </summary>
    private int m_Count = 0;

    /// <summary>
    /// 根据创建订单返回的数据进行发货
    /// </summary>
    /// <param name="data"></param>
    private void MissionOrders(string data)
    {
        // Anything that does not deserialize to a JSON object leaves _dic null, and nothing is
        // granted.
        Dictionary<string, object> _dic = Json.Deserialize(data) as Dictionary<string, object>;
        if (_dic == null) return;
        IEnumerator<string> _itr = _dic.Keys.GetEnumerator();
        while (_itr.MoveNext())
        {
            string _key = _itr.Current;
            // Values are turned to text before parsing, so a JSON number 3 and a string "3" both
            // give a count of 3, while 1.5 fails TryParse and the pair is skipped.
            string _value = _dic[_key].ToString();
            int _id = 0, _count = 0;    //id为任务单里面的子任务单指令id与数量
            if (!int.TryParse(_key, out _id)) continue;
            if (!int.TryParse(_value, out _count)) continue;
            m_ItemIdList = new List<int>();
            switch (_id)
            {
                // Cases 1 to 6 scale the quantity: key "1" with value 3 adds 5000 × 3 = 15000 of
                // item 2.
                case 1:
                    ItemManager.instance.AddItem(2, 5000 * _count);
                    break;
                case 2:
                    ItemManager.instance.AddItem(2, 50000 * _count);
                    break;
                case 3:
                    ItemManager.instance.AddItem(1, 20 * _count);
                    break;
                case 4:
                    ItemManager.instance.AddItem(1, 70 * _count);
                    break;
                case 5:
                    ItemManager.instance.AddItem(1, 180 * _count);
                    break;
                case 6:
                    ItemManager.instance.AddItem(1, 600 * _count);
                    break;
                // Adds 1 minus the current count, so the item ends at exactly one whatever it
                // held: a count of 0 gains 1, a count of 3 gains -2. The order quantity is
                // ignored.
                case 7:
                    m_Item = ItemManager.instance.GetItem(103);//金箍棒钥匙
                    ItemManager.instance.AddItem(103, 1 - m_Item.Count);
                    break;
                // Package cases always deal a quantity of 1, whatever the order count.
                case 11:
                    PackageManager.instance.getPackageConfig(130).dealSuccess(DealReason.DEAL_SUCCESSED, 1);
                    break;
                case 12:
                    PackageManager.instance.getPackageConfig(123).dealSuccess(DealReason.DEAL_SUCCESSED, 1);
                    break;
                case 8:
                    // The quantity goes to DataController, which decides the item ids. Each id is
                    // then routed by its item tag to the matching manager and raised to that
                    // entry's maximum level.
                    m_ItemIdList = DataController.instance.GetUpgradeItemId("QUICKUPGRADE", _count);
                    if (m_ItemIdList != null && m_ItemIdList.Count > 0)
                    {
                        m_Count = m_ItemIdList.Count;
                        int _Id = 0;
                        for (int j = 0; j < m_Count; j++)
                        {
                            _Id = m_ItemIdList[j];
                            Item item = ItemManager.instance.GetItem(_Id);
                            switch (item.tag)
                            {
                                case "role":
                                    Debug.LogError(" 补单人物");
                                    m_RoleAttr = RoleManager.instance.getRoleAttrsByItemID(_Id);
                                    m_RoleAttr.dealSuccess(DealReason.QUICKUPGRADE, m_RoleAttr.maxLevel);
                                    break;
                                case "pet":
                                    Debug.LogError(" 补单宠物");
                                    m_PetAttr = PetManager.instance.GetPetAttribute(_Id);
                                    m_PetAttr.m_Config.dealSuccess(DealReason.QUICKUPGRADE, m_PetAttr.m_Config.getMaxLevel());
                                    break;
                                case "rider":
                                    Debug.LogError(" 补单坐骑");
                                    Rider rider = RiderManager.instance.getRider(_Id);
                                    rider.dealSuccess(DealReason.QUICKUPGRADE, rider.maxLevel);
                                    break;
                                case "weapon":
                                    Debug.LogError(" 补单武器");
                                    Weapon weapon = WeaponManager.instance.getWeapon(_Id);
                                    weapon.dealSuccess(DealReason.QUICKUPGRADE, weapon.maxLevel);
                                    break;
                                case "flyequipment":
                                    Debug.LogError(" 补单飞行器");
                                    FlyEquipmentData _flyData = FlyEquipmentManager.instance.GetFlyEquipmentData(_Id);
                                    _flyData.dealSuccess(DealReason.QUICKUPGRADE, _flyData.maxLevel);//飞行器 通过快速进阶激活时需要赋值
                                    break;
                                default:
                                    Debug.LogError("tag不属于武器 飞行器 人物 宠物 坐骑");
                                    break;
                            }
                        }
                    }
                    break;
                case 13:
                    PackageManager.instance.getPackageConfig(131).dealSuccess(DealReason.DEAL_SUCCESSED, 1);
                    break;
                case 10:
                    PackageManager.instance.getPackageConfig(122).dealSuccess(DealReason.DEAL_SUCCESSED, 1);
                    break;
                // Same top-up to exactly one as case 7, here for item 106.
                case 17:
                    m_Item = ItemManager.instance.GetItem(106);//九尾狐的钥匙
                    ItemManager.instance.AddItem(106, 1 - m_Item.Count);
                    break;
                case 15:
                    PackageManager.instance.getPackageConfig(132).dealSuccess(DealReason.DEAL_SUCCESSED, 1);
                    break;
                case 18:
                    PackageManager.instance.getPackageConfig(134).dealSuccess(DealReason.DEAL_SUCCESSED, 1);
                    break;
                // Cases 19 and 20 activate fixed flying-equipment entries with a value of 1 and
                // ignore the quantity.
                case 19:
                    FlyEquipmentData _recommonData = FlyEquipmentManager.instance.GetFlyEquipmentData(2503);
                    _recommonData.dealSuccess(DealReason.DEAL_SUCCESSED, 1);
                    break;
                case 20:
                    FlyEquipmentData _recommonData1 = FlyEquipmentManager.instance.GetFlyEquipmentData(2505);
                    _recommonData1.dealSuccess(DealReason.DEAL_SUCCESSED, 1);
                    break;
                case 21:
                    VIPManager.getMessage(-1).dealSuccess(DealReason.DEAL_SUCCESSED, 1);
                    break;
                // Unknown ids are logged and skipped, and the loop moves on to the next pair.
                default:
                    Debug.LogError("补单不在计费点上");
                    break;
            }
        }
    }
}
