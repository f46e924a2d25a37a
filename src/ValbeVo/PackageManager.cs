/*
 * Loads every gift package config into a dictionary keyed by itemID and serves lookups from it
 * through a lazily created singleton. init creates the OnGetPackage event before loading, so the
 * event exists even if loading yields nothing. If FileUtil later reports that the same config was
 * updated, LoadConfig clears and rebuilds the dictionary. getItemInWitchPackage maps an item's tag
 * to a fixed package id. RandomPush picks one package at random from those still worth offering.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ValbeVo
{
    /// <summary>
    /// 支付礼包数据配置表
    /// 一个礼包终身只可以购买解锁一次
    /// </summary>
    public class PackageManager
    {
        private const string c_pathFilename = "PackageAttr"; //礼包属性JSON文件名
        private Dictionary<int, GiftPackageConfig> m_dictPackage = new Dictionary<int, GiftPackageConfig>();
        /// <summary>
        /// Created on first access to instance, which also runs init.
        /// </summary>
        private static PackageManager s_instance;

        //获得礼包回调
        //参数1：itemID，
        //参数2：bool值，true=限时礼包，false=普通礼包
        public OnGetPacakageEvent OnGetPackage;

        /// <summary>
        /// Creation and init are not guarded against concurrent first access.
        /// </summary>
        public static PackageManager instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new PackageManager();
                    s_instance.init();
                }

                return s_instance;
            }
        }

        private void init()
        {
            OnGetPackage = new OnGetPacakageEvent();
            LoadConfig();
        }

        private void LoadConfig()
        {
            m_dictPackage.Clear();

            // The list is filled through ref. Each entry's init runs before it is stored.
            List<GiftPackageConfig> tempList = new List<GiftPackageConfig>();
            FileUtil.loadConfig(c_pathFilename, ref tempList, OnCfgUpdateResult, false);

            foreach(var item in tempList) 
            {
                item.init();
                // Dictionary.Add throws on a duplicate itemID, which stops the rest of the list
                // from loading.
                m_dictPackage.Add(item.itemID, item);
            }
        }

        //cfg下载完回调的方法
        private void OnCfgUpdateResult(string cfgName)
        {
            // Only the package config's own name triggers a reload, and any other config name is
            // ignored.
            if(cfgName.Equals(c_pathFilename))
            {
                LoadConfig();
            }
        }

        public GiftPackageConfig getPackageConfig(int packageItemId)
        {
            if (m_dictPackage.ContainsKey(packageItemId))
            {
                return m_dictPackage[packageItemId];
            }

            return null;
        }

        /// <summary>
        /// 查找物品在那个礼包中
        /// </summary>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public GiftPackageConfig getItemInWitchPackage(int itemID)
        {
            int packageID = -1;
            // Any tag other than the four below leaves packageID at -1 and returns null. A mapped
            // id with no loaded config also returns null.
            switch (ItemManager.instance.GetItem(itemID).tag)
            {
                case "role":
                    packageID = 122;
                    break;
                case "pet":
                    packageID = 123;
                    break;
                case "rider":
                    packageID = 130;
                    break;
                case "weapon":
                    packageID = 131;
                    break;
            }

            if (packageID != -1)
            {
                return getPackageConfig(packageID);
            }

            return null;
        }

        /// <summary>
        /// 随机推荐某礼包
        /// </summary>
        /// <returns></returns>
        public int RandomPush()
        {
            // Each candidate qualifies only when the player does not own it (Count <= 0), the
            // server check allows it, and its own extra condition holds. For 132 that condition is
            // the channel; for the rest it is that the matching category is not yet fully
            // collected.
            int itemId = 0;
            List<int> tempCanRandomPush = new List<int>();

            // 创世神礼包
            itemId = 132;
            if (ItemManager.instance.GetItem(itemId).Count  <= 0
                && ServerSpecialControlManager.instance.CheckGiftsCanShow(itemId))
            {
                // Pack 132 is never offered on the Renbezo_IOS channel.
                if (GameDataManager.getCurrentChannel() != GameChannel.Renbezo_IOS)
                    tempCanRandomPush.Add(itemId);
            }
            // 英雄礼包
            itemId = 122;

            if (ItemManager.instance.GetItem(itemId).Count <= 0
                && ServerSpecialControlManager.instance.CheckGiftsCanShow(itemId))
            {
                if (!RoleManager.instance.isAllRoleGot())
                    tempCanRandomPush.Add(itemId);
            }

            //宠物礼包
            itemId = 123;
            if (ItemManager.instance.GetItem(itemId).Count <= 0
                && ServerSpecialControlManager.instance.CheckGiftsCanShow(itemId))
            {
                if (!PetManager.instance.IsAllPetGot())
                    tempCanRandomPush.Add(itemId);
            }

            // 载具礼包
            itemId = 130;
            if (ItemManager.instance.GetItem(itemId).Count <= 0
                && ServerSpecialControlManager.instance.CheckGiftsCanShow(itemId))
            {
                if (!RiderManager.instance.isAllRiderGot())
                    tempCanRandomPush.Add(itemId);
            }

            // 武器礼包
            itemId = 131;
            if (ItemManager.instance.GetItem(itemId).Count <= 0
                && ServerSpecialControlManager.instance.CheckGiftsCanShow(itemId))
            {
                if (!WeaponManager.instance.isAllWeaponGot())
                    tempCanRandomPush.Add(itemId);
            }

            // 飞行装备礼包
            itemId = 134;
            if (ItemManager.instance.GetItem(itemId).Count <= 0
                && ServerSpecialControlManager.instance.CheckGiftsCanShow(itemId))
            {
                if (!FlyEquipmentManager.instance.IsAllGot())
                    tempCanRandomPush.Add(itemId);
            }

            // -1 signals that no package qualifies.
            if (tempCanRandomPush.Count <= 0)
            {
                return -1;
            }

            // Random.Range with int arguments excludes the maximum, so each candidate is equally
            // likely. For example, with [122, 130], index 0 or 1 is drawn.
            itemId = tempCanRandomPush[Random.Range(0, tempCanRandomPush.Count)];
            return itemId;
        }
    }
}
