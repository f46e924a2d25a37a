/*
 * Keeps the loaded role configuration and answers questions about the player's roles: which role
 * is equipped, which are owned, their strength levels and the gameplay bonuses they grant.
 * Initialize loads the "roleAttrs" config into mRoleAttrs, keyed by item ID, and m_dicShowRole,
 * keyed by display index. The same loader runs again when that config is updated. Ownership and
 * levels come from ItemManager items, while the equipped role and strength levels persist through
 * PlayerUtils keys. The ownership loops assume role item IDs run consecutively from
 * ItemIDCustom.Role, one per loaded RoleAttr, and changes are announced through the UnityEvent
 * fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class RoleManager  {
    private Dictionary<int, RoleAttr> mRoleAttrs = new Dictionary<int, RoleAttr>();
    /// <summary>
    /// Display index to the role's Item, taken from ItemManager at the moment the config loads.
    /// </summary>
    private Dictionary<int, Item> m_dicShowRole = new Dictionary<int, Item>();
    private Dictionary<int, RotateTableItem> m_dicRTI = new Dictionary<int, RotateTableItem>();
    public int curRoleLevel = 1;
    /// <summary>
    /// Stored under the "EquipedRoleId" player key, with 100 when unset. Every assignment, even of
    /// the same value, saves it, mirrors it into GameDataManager and fires OnRoleEquipChangeEvent.
    /// </summary>
    public int curRoleID
    {
        get {
            return PlayerUtils.GetInt("EquipedRoleId", 100);
        }
        set
        {
            PlayerUtils.Save("EquipedRoleId", value);
            GameDataManager.setVal(G_DataType.EquipRoleId, value);
            if (null != OnRoleEquipChangeEvent)
                OnRoleEquipChangeEvent.Invoke();
        }
    }

    public int getCurRoleItemID() { return curRoleID; }
    public void setCurRoleItemID(int itemID) { curRoleID = itemID; }

    public Item getRolebyShowIndex(int index)
    {
        return m_dicShowRole[index];
    }

    /// <summary>
    /// Picks a random role among those allowed to show. Unowned roles come first, then any owned
    /// role other than the equipped one, and 100 when both lists are empty. Example: with A owned
    /// and equipped, B unowned and C owned, the result is B; if B were owned too, it would be C.
    /// </summary>
    public int getUnlockRoleID()
    {
        List<int> ls1 = new List<int>();
        List<int> ls2 = new List<int>();
        for (int i = (int)ItemIDCustom.Role; i < (int)ItemIDCustom.Role + mRoleAttrs.Count; i++)
        {
            Item Item = ItemManager.instance.GetItem(i);
            if (ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.角色,i))
            {
                if (Item.Count <= 0)
                {
                    ls1.Add(i);
                }
                else if (i != curRoleID)
                {
                    ls2.Add(i);
                }
            }
        }
        if (ls1.Count > 0)
        {
            return ls1[Random.Range(0, ls1.Count)];
        }
        else
        {
            if (ls2.Count == 0 && ls1.Count == 0)
                return 100;
            else
                return ls2[Random.Range(0, ls2.Count)];
        }
    }

    /// <summary>
    /// Example: the equipped role at level 3 gives 15.
    /// </summary>
    public int getRedPaperAbility()
    {
        int id = curRoleID;
        Item item = ItemManager.instance.GetItem(id);
        return item.Level * 5;
    }
    private static RoleManager _instance;
    private const string Role_Att_File_Name = "roleAttrs";
    private const string Role_Level_Attr_File_Name = "roleLevelAttrs";
    private const string Role_Skin_File_Name = "skinAttrs";
    /// <summary>
    /// Indexed by role level minus one in PlayerSingleRoundCoinAdd: level 1 gives 0, level 2 gives
    /// 0.3, and levels 3 to 5 give 0.5.
    /// </summary>
    private float[] CoinAdd = { 0f, 0.3f, 0.5f, 0.5f, 0.5f };
    /// <summary>
    /// Indexed by role ID minus 100; IDs past 104 give 0. ID 103 gives 0.3 and ID 104 gives 0.5.
    /// </summary>
    private float[] PropAdd = { 0f, 0f, 0f, 0.3f, 0.5f };
    [HideInInspector]
    public UnityEvent OnRoleUpgradeEvent = new UnityEvent();
    [HideInInspector]
    public UnityEvent OnRoleUnlockEvent = new UnityEvent();
    [HideInInspector]
    public UnityEvent OnRoleStrengthEvent = new UnityEvent();
    [HideInInspector]
    public UnityEvent OnRoleEquipChangeEvent = new UnityEvent();
    [HideInInspector]
    public UnityEvent OnRoleQuikUpgradeEvent = new UnityEvent();

    public void Initialize() {
        LoadRoleAttrCfg();
    }

    /// <summary>
    /// Both dictionaries are cleared only when the load returns entries, so an empty or failed load
    /// keeps the previous data and logs an error. OnCfgUpdateResult is handed to the loader so that
    /// a later config update reruns this method. Dictionary.Add throws on a repeated ID or
    /// showIndex.
    /// </summary>
    private void LoadRoleAttrCfg() {
        List<RoleAttr> RoleCfg = new List<RoleAttr>();
        FileUtil.loadConfig(Role_Att_File_Name, ref RoleCfg, OnCfgUpdateResult, false);

        if (RoleCfg != null && RoleCfg.Count > 0) {
            int count = RoleCfg.Count;
            mRoleAttrs.Clear();
            m_dicShowRole.Clear();
            RoleAttr roleAttr;
            for (int i = 0; i < count; i++) {
                roleAttr = RoleCfg[i];
                roleAttr.Init();
             
                m_dicShowRole.Add(roleAttr.showIndex, ItemManager.instance.GetItem(roleAttr.ID));
                mRoleAttrs.Add(roleAttr.ID, roleAttr);
            }
        }
        else
        {
            Debug.LogError("加载人物配置文件出错");
        }
    }

    /// <summary>
    /// Only the role attribute config triggers a reload; the skin config name is matched but does
    /// nothing.
    /// </summary>
    private void OnCfgUpdateResult(string cfgName) {
        if (cfgName == Role_Att_File_Name) {
            LoadRoleAttrCfg();
        } else if (cfgName == Role_Skin_File_Name) {
          
        }
    }


   public int getRoleCount()
    {
        return mRoleAttrs.Count;
    }

    public RoleAttr getRoleAttrsByItemID(int itemID)
    {
        if(mRoleAttrs.ContainsKey(itemID))
        {
            return mRoleAttrs[itemID];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Linear scan by showIndex that returns the first match in dictionary order, or null.
    /// </summary>
    public RoleAttr getRoleAttrsByItemIDByIndex(int index)
    {
        foreach (KeyValuePair<int, RoleAttr> temp in mRoleAttrs)
        {
            if (temp.Value.showIndex == index) return temp.Value;
        }
        return null;
    }
    /// <summary>
    /// Counts the roles whose allStar flag equals 1.
    /// </summary>
    public int getAllStarCount()
    {
        int ret = 0;
        foreach (KeyValuePair<int, RoleAttr> item in mRoleAttrs)
        {
            if (item.Value.allStar == 1) ret++;
        }
        return ret;
    }
    /// <summary>
    /// Created on first access; Initialize must still be called before any lookups find data.
    /// </summary>
    public static RoleManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RoleManager();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Refreshes curRoleID from BRAREDORInterface when that exists. This goes through the setter,
    /// so it also saves the ID and fires OnRoleEquipChangeEvent. Only role 101 gets 0.3.
    /// </summary>
    public float PlayerRideSharkTimeAdd()
    {
        if (ItemManager.instance == null)
            return 0f;

        if (BRAREDORInterface.instance != null)
            curRoleID = BRAREDORInterface.instance.GetSelectedRoleId();

        if (curRoleID == 101)
            return 0.3f; 
        else
            return 0f;
    }
    public float PlayerScoreAdd()
    {
        return 0f;
    }
    public float PlayerItemDropAdd()
    {
        int id = curRoleID;
        if (id == 103)
        {
            return 0.3f;
        }
        else
        {
            return 0f;
        }
    }
    /// <summary>
    /// Returns false whatever resurrectCount is.
    /// </summary>
    public bool PlayerResurrectAdd(int resurrectCount)
    {
        if (ItemManager.instance == null)
            return false;
        return false;
    }
    /// <summary>
    /// Like PlayerRideSharkTimeAdd, it may reassign curRoleID, and it also reassigns curRoleLevel
    /// from BRAREDORInterface. Without that interface, the stored curRoleLevel, 1 by default, is
    /// used. The level picks from CoinAdd, so level 2 gives 0.3.
    /// </summary>
    public float PlayerSingleRoundCoinAdd()
    {
        if (ItemManager.instance == null)
            return 0f;

        if (BRAREDORInterface.instance != null)
        {
            curRoleID = BRAREDORInterface.instance.GetSelectedRoleId();
            curRoleLevel = BRAREDORInterface.instance.GetRoleLevel(curRoleID);
        }

        return CoinAdd[curRoleLevel - 1];   
    }
    public float PlayerUserPropTimeAdd()
    {
        if (ItemManager.instance == null)
            return 0f;

        int id = instance.curRoleID;

        if (id - (int)ItemIDCustom.Role >= PropAdd.Length)
            return 0f;

        return PropAdd[id - (int)ItemIDCustom.Role];
    }
    /// <summary>
    /// IDs below ItemIDCustom.Role are treated as offsets from it, so 3 becomes ItemIDCustom.Role +
    /// 3. An unknown ID logs an error and returns null.
    /// </summary>
    public RoleAttr getRoleAttr(int id)
    {
        if (id < (int)ItemIDCustom.Role)
        {
            id += (int)ItemIDCustom.Role;
        }
        if (mRoleAttrs.ContainsKey(id))
        {
            return mRoleAttrs[id];
        }
        else
        {
            Debug.LogError("没有找到ID为 ： " + id + " 的人物属性");
            return null;
        }
    }
    public RoleAttr getRoleAttr()
    {
        return getRoleAttr(curRoleID);
    }
    /// <summary>
    /// Strength levels live under "Strength" plus the role ID as a comma list, "1,1,1" when unset,
    /// so each of the three attributes starts at level 1.
    /// </summary>
    public int[] getStrengthLevels(int RoleId)
    {
        return ValbeVo.FF.FFGameHelper.StringToInts(PlayerUtils.GetString("Strength" + RoleId, "1,1,1"), ',');
    }

    /// <summary>
    /// An attribute's maximum level is its strengthPayIds count plus one, so with 4 pay IDs the
    /// saved level becomes 5. Exactly three attributes are written.
    /// </summary>
    public void upgradeStrengthToMax(int RoleId)
    {
        List<RoleStrengthAttr> stregthAtt = instance.getRoleAttr(RoleId).StrengthAtts;
        string newLevel = "";
        int[] level = new int[3];
        for (int i = 0; i < 3; ++i)
        {
            level[i] = stregthAtt[i].strengthPayIds.Length + 1;
        }
        for (int i = 0; i < 2; ++i)
        {
            newLevel = newLevel + level[i].ToString() + ",";
        }
        newLevel = newLevel + level[2].ToString();

        PlayerUtils.Save("Strength" + RoleId, newLevel);
        OnRoleStrengthEvent.Invoke();
    }

    /// <summary>
    /// Reads the list, increments the chosen entry and rewrites the whole list in the same comma
    /// format. For example, "1,2,1" with index 2 becomes "1,2,2".
    /// </summary>
    public void upgradeStrengthLevel(int RoleId,int index)
    {
        int[] level = getStrengthLevels(RoleId);
        ++level[index];
        string newLevel = "";
        for (int i = 0; i < level.Length - 1; ++i)
        {
            newLevel = newLevel + level[i].ToString() + ",";
        }
        newLevel = newLevel + level[level.Length - 1].ToString();

        PlayerUtils.Save("Strength" + RoleId, newLevel);
        OnRoleStrengthEvent.Invoke();
    }

    /// <summary>
    /// Counts the attributes still below their maximum. Starting from 3, each attribute at or above
    /// its strengthPayIds count plus one takes one away. Example: levels 5,2,5 with 4 pay IDs each
    /// give 1.
    /// </summary>
    public int upgradableStrengthAtt(int RoleId)
    {
        int result = 3;
        int[] level = getStrengthLevels(RoleId);
        List<RoleStrengthAttr> stregthAtt = instance.getRoleAttr(RoleId).StrengthAtts;
        for (int i = 0; i < 3; ++i)
        {
            if (level[i] >= stregthAtt[i].strengthPayIds.Length + 1)
            {
                --result;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns a new list, so callers can change it without touching mRoleAttrs.
    /// </summary>
    public List<RoleAttr> GetRoleAttrs()
    {
        List<RoleAttr> attr = new List<RoleAttr>();
        IEnumerator<int> keys = mRoleAttrs.Keys.GetEnumerator();
        while (keys.MoveNext())
        {
            attr.Add(mRoleAttrs[keys.Current]);
        }
        return attr;
    }

    /// <summary>
    /// Always returns 0, so getNewSkinID does too.
    /// </summary>
    public int getSkinIDWithRoleID(int roleid)
    {
        return 0;
    }
    /// <summary>
    /// NoGet is returned only for an equipped ID of -1. Otherwise the role's item level is compared
    /// with its maximum level.
    /// </summary>
    public TypeItemState getItemState()
    {
        if (getCurRoleItemID() == -1)
        {
            return TypeItemState.NoGet;
        }
        RoleAttr roleattr = getRoleAttrsByItemID(getCurRoleItemID());
        if (roleattr.Iitem.Level < roleattr.getMaxLevel())
        {
            return TypeItemState.CanUp;
        }
        else
        {
            return TypeItemState.Max;
        }
    }

    public int getNewSkinID()
    {
        return getSkinIDWithRoleID(curRoleID);
    }

    /// <summary>
    /// Each call loads and instantiates a new copy of the Players/Player_gift prefab; the caller
    /// owns the returned object.
    /// </summary>
    public GameObject getRoleGiftModel()
    {
        return Object.Instantiate(Resources.Load("Players/Player_gift")) as GameObject;
    }

    /// <summary>
    /// Any count of item 122 short-circuits to true. Otherwise every role ID from ItemIDCustom.Role
    /// up to the loaded role count must have a count above zero.
    /// </summary>
    public bool isAllRoleGot()
    {
        int all = getRoleCount();
        if (ItemManager.instance.GetItem(122).Count > 0)
        {
            return true;
        }
        for (int i = 0; i < all; ++i)
        {
            if (ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Role + i)).Count <= 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same ownership check as isAllRoleGot, without the item 122 shortcut.
    /// </summary>
    public bool IsAllRoleGogInRolePackage()
    {
        int num_item = getRoleCount();
        for (int i = 0; i < num_item; ++i)
        {
            if (ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Role + i)).Count <= 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Starts from the role count and subtracts each owned role, so 6 roles with 4 owned return 2.
    /// </summary>
    public int unGotRoleNum()
    {
        int all = getRoleCount();
        int unGot = all;
        for (int i = 0; i < all; ++i)
        {
            if (ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Role + i)).Count > 0)
            {
                unGot--;
            }
        }

        return unGot;
    }

    /// <summary>
    /// Grants one of each unowned role and raises any role below its configured minLevel up to that
    /// level. Owned roles at or above minLevel are left as they are.
    /// </summary>
    public void UnlockAllRole()
    {
        int all_count = getRoleCount();
        Item roleit;
        for (int i = 0; i < all_count; ++i)
        {
            roleit = ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Role + i));
            if (roleit.Count <= 0)
            {
                ItemManager.instance.AddItem(roleit.itemId, 1);
            }
            RoleAttr rolead = getRoleAttr(roleit.itemId);
            if (roleit.Level < rolead.minLevel)
            {
                ItemManager.instance.UpgradeItemTo(roleit.itemId, rolead.minLevel);
            }
        }
    }

    /// <summary>
    /// Maps a role to a 1-based number from its configured roleId: a roleId of ItemIDCustom.Role +
    /// 2 gives 3. Short IDs are offset as in getRoleAttr, and an unknown ID throws from the
    /// dictionary indexer.
    /// </summary>
    public int getOldRoleID(int id)
    {
        if (id < (int)ItemIDCustom.Role) 
            id += (int)ItemIDCustom.Role;

        return mRoleAttrs[id].roleId - (int)ItemIDCustom.Role + 1;
    }

    /// <summary>
    /// Checks item IDs from 101 up to ItemIDCustom.Role plus the role count, and returns false once
    /// any unowned role is flagged allStar.
    /// </summary>
    public bool isAllStarPackage()
    {
        for (int i = 101; i < (int)ItemIDCustom.Role + getRoleCount(); ++i)
        {
            Item roleit = ItemManager.instance.GetItem(i);
            RoleAttr rolead = instance.getRoleAttr(roleit.itemId);

            if (roleit.Count <= 0 && rolead.allStar == 1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Collects the item IDs of the roles whose isGet returns false, in dictionary order.
    /// </summary>
    public List<int> getNotBuyList()
    {

        List<int> return_list = new List<int>();

        foreach (RoleAttr ra in mRoleAttrs.Values)
        {
            if (!ra.isGet())
            {
                return_list.Add(ra.Iitem.itemId);
            }
        }

        return return_list;
    }

    /// <summary>
    /// Reverse of getRoleId: finds the display index whose stored item has this ID. It logs an
    /// error and returns -1 when none does.
    /// </summary>
    internal int getRoleIndex(int RoleId)
    {
        foreach(KeyValuePair<int, Item>  pair in m_dicShowRole)
        {
            if (pair.Value.itemId == RoleId)
                return pair.Key;
        }
        Debug.LogError("wrong");
        return -1;
    }

    internal int getRoleId(int index)
    {
        return m_dicShowRole[index].itemId;
    }

    /// <summary>
    /// fightValue is a comma list with one entry per level, read at item level minus one, so level
    /// 1 uses the first entry. That entry must parse as an int.
    /// </summary>
    public int GetFightValue(int _Id)
    {
        RoleAttr _roleAttr = this.getRoleAttr(_Id);
        string[] _fullLvFightv = _roleAttr.fightValue.Split(',');
        Item _item = ItemManager.instance.GetItem(_Id);
        return int.Parse(_fullLvFightv[_item.Level - 1]);
    }

    /// <summary>
    /// True when the player owns at least one ItemIDCustom.Role6 item.
    /// </summary>
    public bool IsBuyMechaBear()
    {
        Item item = ItemManager.instance.GetItem(ItemIDCustom.Role6);
        if (item.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
