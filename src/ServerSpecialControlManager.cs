/*
 * Keeps the server-sent lists of content ids to hide and answers whether a plot, character, pet,
 * weapon, rider, gift, sound section or other entry may be shown. Awake keeps one surviving
 * instance and loads the sound keys from a resource. Outside the editor, or when Is_UseServerData
 * is set, it also subscribes to the SDK package-list event, which calls Initialize. Initialize
 * takes the server string, or the saved copy when the server sends none, clears every list, parses
 * the string in Analysis, then caches gift flags and hide counts. IsCanShow, IsMusicCanShow,
 * CheckGiftsCanShow, GetDontShowCount and GetDontShowIndex only read that state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
public class ServerSpecialControlManager : MonoBehaviour {

    public List<int> m_PlotList = new List<int>();
    public List<int> m_RoleList = new List<int>();
    public List<int> m_PetList = new List<int>();
    public List<int> m_WeaponList = new List<int>();
    public List<int> m_GiftList = new List<int>();
    public List<int> m_RiderList = new List<int>();
    /// <summary>
    /// Maps a sound key from m_dictText to the section numbers hidden for it.
    /// </summary>
    public Dictionary<string, List<int>> shengYinList = new Dictionary<string, List<int>>();
    public List<int> m_OtherList = new List<int>();
    /// <summary>
    /// Maps each sound key to its '|'-separated values and is loaded in Awake. Its key array,
    /// captured as musickeys before each parse, is what sound entries index into.
    /// </summary>
    Dictionary<string, string[]> m_dictText = new Dictionary<string,string[]>();

    public static ServerSpecialControlManager instance;
    private string[] musickeys;
    /// <summary>
    /// Used by TestInitialize in place of the server string.
    /// </summary>
    public string m_testStr = "";
    [HowinInspectorLabel("编辑平台是否获取服务器数据")]
    public bool Is_UseServerData = true;
    public static bool Is_DifferentLastData = false;
    /// <summary>
    /// Stored in PlayerUtils under IS_SHOWHASBUY as 1 or 0, so it survives restarts. It is reset to
    /// false whenever a new server string differs from the saved one.
    /// </summary>
    public static bool s_Is_ShowGotObject
    {
        get { return  PlayerUtils.GetInt("IS_SHOWHASBUY", 0) == 1; }
        set { PlayerUtils.Save("IS_SHOWHASBUY", value ? 1 : 0); }
    }
    [ContextMenu("测试获得数据")]
    public void TestInitialize()
    {
        // Runs the same steps as Initialize from the inspector context menu, but takes m_testStr
        // instead of the server parameter.
        string str = m_testStr;
        string config = LoadLocalConfig();
        if (string.IsNullOrEmpty(str))
        {
            str = config;
        }
        else
        {
            if (str.CompareTo(config) != 0)//不等
            {
                s_Is_ShowGotObject = false;
            }
            PlayerUtils.Save("LocalServerSpecialControl", str);
        }
        m_PlotList.Clear();
        m_RoleList.Clear();
        m_PetList.Clear();
        m_WeaponList.Clear();
        m_GiftList.Clear();
        shengYinList.Clear();
        m_OtherList.Clear();
        m_RiderList.Clear();

        musickeys = m_dictText.Keys.ToArray();
        if (!string.IsNullOrEmpty(str))
        {
            Analysis(str);
        }
        CheckGiftsIsShow();
        CheckItemDontShowCount();
    }

    [ContextMenu("清楚保存的数据")]
    public void TestClearData()
    {
        // With the saved string empty, an Initialize without server data parses nothing, leaving
        // every list empty and everything shown.
        PlayerUtils.Save("LocalServerSpecialControl", "");
    }

    void Awake()
    {
        // A second copy destroys itself, so instance keeps pointing at the first, which
        // DontDestroyOnLoad keeps across scenes.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        // In the editor with Is_UseServerData off, the event is never subscribed and Initialize
        // runs only when called directly.
        if (!Application.isEditor || Is_UseServerData)
        {
            AldeniaSDK.OnGotPackageListData += OnGotPackageListData;
        }
        DontDestroyOnLoad(gameObject);
        // Each line reads key:values, so a:x|y gives key a with values x and y. Carriage returns
        // are stripped so that CRLF line endings do not end up in keys. A key repeated in the file
        // makes Dictionary.Add throw.
        string config = Resources.Load<TextAsset>("Audios/MusicData").text;
        string[] musicGroup = config.Split(new char[]{ '\n'});
        for(int i = 0; i < musicGroup.Length; i++)
        {           
            if(string.IsNullOrEmpty(musicGroup[i]))continue;
            string[] keys = musicGroup[i].Split(new char[]{ ':'});
            if (keys[1] != null && !String.IsNullOrEmpty(keys[1]))
            {
                string audioValue = keys[1].Replace("\r", "");
                m_dictText.Add(keys[0].Replace("\r", ""), audioValue.Split(new char[] { '|' }));
            }
            else
            {
                // A line with nothing after the colon still registers its key with null values, so
                // the key keeps its slot in musickeys.
                m_dictText.Add(keys[0].Replace("\r", ""), null);
            }
        }
    }
    public void OnGotPackageListData()
    {
        Initialize();
    }
    /// <summary>
    /// 重新计费改变了SignResult方法执行的时机，此文件中用到的ServerData.GetStringParam需要的ServerData.setParam方法会在回调之前执行
    /// 而此文件中需要在GotPackageListData方法中执行，二者会有冲突，所以换成监听回调
    /// </summary>
    public void Initialize()
    {
        // An empty server value falls back to the copy saved by an earlier run. A non-empty value
        // replaces that copy, and a changed value also clears s_Is_ShowGotObject.
        string str = ServerData.GetStringParam("SpecialControl", "");
        string config = LoadLocalConfig();
        if (string.IsNullOrEmpty(str))
        {
            str = config;
        }
        else
        {
            if (str.CompareTo(config) != 0)//不等
            {
                s_Is_ShowGotObject = false;
            }
            PlayerUtils.Save("LocalServerSpecialControl", str);
        }
        // Lists are cleared before parsing so that entries from an earlier call do not pile up.
        m_PlotList.Clear();
        m_RoleList.Clear();
        m_PetList.Clear();
        m_WeaponList.Clear();
        m_GiftList.Clear();
        shengYinList.Clear();
        m_OtherList.Clear();
        m_RiderList.Clear();

        // Captured before Analysis because sound entries are stored by position in this array.
        musickeys = m_dictText.Keys.ToArray();
        if (!string.IsNullOrEmpty(str))
        {
            Analysis(str);
        }
        // These must run after Analysis, since both read the freshly filled lists.
        CheckGiftsIsShow();
        CheckItemDontShowCount();
    }

    private void Analysis(string str)
    {
        // Entries are comma-separated type_id pairs, where type is the enum's integer, so "1_205"
        // adds 205 to the role list. A malformed number makes int.Parse throw, which stops the
        // parse at that entry and keeps the earlier ones.
        string[] strs = str.Split(new char[] { ',' });
        if (strs == null || strs.Length <= 0)
        {
            return;
        }
        for (int i = 0; i < strs.Length; i++)
        {
            string[] ids = strs[i].Split(new char[] { '_' });
            // A type number with no case below, such as 8, is parsed and then ignored.
            ServerSpecialControlType type = (ServerSpecialControlType)int.Parse(ids[0]);
            switch (type)
            {
                case ServerSpecialControlType.剧情:
                    m_PlotList.Add(int.Parse(ids[1]));
                    break;
                case ServerSpecialControlType.角色:
                    m_RoleList.Add(int.Parse(ids[1]));
                    break;
                case ServerSpecialControlType.宠物:
                    m_PetList.Add(int.Parse(ids[1]));
                    break;
                case ServerSpecialControlType.武器:
                    m_WeaponList.Add(int.Parse(ids[1]));
                    break;
                case ServerSpecialControlType.礼包:
                    m_GiftList.Add(int.Parse(ids[1]));
                    break;
                case ServerSpecialControlType.声音:
                    // Sound ids take the form index-section: "5_3-2" hides section 2 of the key at
                    // musickeys[3], and "5_3" hides section 0. An index past the end of musickeys
                    // is dropped.
                    string[] keys = ids[1].Split(new char[] { '-' });
                    int index = int.Parse(keys[0]);
                    int section = keys.Length > 1 ? int.Parse(keys[1]) : 0;

                    if (index < musickeys.Length)
                    {
                        if (!shengYinList.ContainsKey(musickeys[index]))
                        {
                            shengYinList.Add(musickeys[index], new List<int>());
                        }
                        shengYinList[musickeys[index]].Add(section);
                    }
                    break;
                case ServerSpecialControlType.其他:
                    m_OtherList.Add(int.Parse(ids[1]));
                    break; 
                case ServerSpecialControlType.坐骑:
                    m_RiderList.Add(int.Parse(ids[1]));
                    break;
            }
            // While neither has-bought flag is on, any listed role, pet, weapon or rider the
            // player already owns turns RoleUI.s_Is_ShowHasBuy on.
            if (!RoleUI.s_Is_ShowHasBuy && !s_Is_ShowGotObject)
            {
                switch (type)
                {
                    case ServerSpecialControlType.角色:
                    case ServerSpecialControlType.宠物:
                    case ServerSpecialControlType.武器:
                    case ServerSpecialControlType.坐骑:
                        int id = int.Parse(ids[1]);
                        if (ItemManager.instance.GetItem(id).Count > 0)
                        {
                            RoleUI.s_Is_ShowHasBuy = true;
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Returns false when id is in the list for type, and true otherwise, including when that list
    /// is empty or the type has no list. For roles, pets, weapons and riders, a listed id shows
    /// only when the player owns it and s_Is_ShowGotObject is on; for example, listed role 205 with
    /// a count of 1 gives true only if that flag is set.
    /// </summary>
    public bool IsCanShow(ServerSpecialControlType type, int id)
    {
        switch (type)
        {
            case ServerSpecialControlType.剧情:
                if (m_PlotList != null && m_PlotList.Count > 0)
                {
                    for (int i = 0; i < m_PlotList.Count; i++)
                    {
                        if (m_PlotList[i] == id)
                            return false;
                    }
                    return true;
                }
                break;
            case ServerSpecialControlType.角色:
                if (m_RoleList != null && m_RoleList.Count > 0)
                {
                    for (int i = 0; i < m_RoleList.Count; i++)
                    {
                        if (m_RoleList[i] == id)
                        {
                            if (ItemManager.instance.GetItem(id).Count > 0)
                            {
                                if (s_Is_ShowGotObject)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            return false;
                        }
                    }
                    return true;
                }
                break;
            case ServerSpecialControlType.宠物:
                if (m_PetList != null && m_PetList.Count > 0)
                {
                    for (int i = 0; i < m_PetList.Count; i++)
                    {
                        if (m_PetList[i] == id)
                        {
                            if (ItemManager.instance.GetItem(id).Count > 0)
                            {
                                if (s_Is_ShowGotObject)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            return false;
                        }
                    }
                    return true;
                }
                break;
            case ServerSpecialControlType.武器:
                if (m_WeaponList != null && m_WeaponList.Count > 0)
                {
                    for (int i = 0; i < m_WeaponList.Count; i++)
                    {
                        if (m_WeaponList[i] == id)
                        {
                            if (ItemManager.instance.GetItem(id).Count > 0)
                            {
                                if (s_Is_ShowGotObject)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            return false;
                        }
                    }
                    return true;
                }
                break;
            case ServerSpecialControlType.坐骑:
                if (m_RiderList != null && m_RiderList.Count > 0)
                {
                    for (int i = 0; i < m_RiderList.Count; i++)
                    {
                        if (m_RiderList[i] == id)
                        {
                            if (ItemManager.instance.GetItem(id).Count > 0)
                            {
                                if (s_Is_ShowGotObject)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            return false;
                        }
                    }
                    return true;
                }
                break;
            case ServerSpecialControlType.礼包:
                if (m_GiftList != null && m_GiftList.Count > 0)
                {
                    for (int i = 0; i < m_GiftList.Count; i++)
                    {
                        if (m_GiftList[i] == id)
                            return false;
                    }
                    return true;
                }
                break;
            case ServerSpecialControlType.其他:
                if (m_OtherList != null && m_OtherList.Count > 0)
                {
                    for (int i = 0; i < m_OtherList.Count; i++)
                    {
                        if (m_OtherList[i] == id)
                            return false;
                    }
                    return true;
                }
                break;
        }
        return true;
    }
    /// <summary>
    /// Returns false only when key has index among its hidden sections. An unknown key or an empty
    /// map gives true.
    /// </summary>
    public bool IsMusicCanShow(string key, int index = 0)
    {
        if (shengYinList != null && shengYinList.Count > 0)
        {
            if (shengYinList.ContainsKey(key))
            {
                for (int i = 0; i < shengYinList[key].Count; i++)
                {
                    if (shengYinList[key][i] == index)
                        return false;
                }
            }
            return true;
        }
        return true;
    }

    /// <summary>
    /// Reads the copy of the server string saved under LocalServerSpecialControl, or an empty
    /// string when none is saved.
    /// </summary>
    private string LoadLocalConfig()
    {
     return   PlayerUtils.GetString("LocalServerSpecialControl", "");
    }


    #region 检查礼包是否展示壁纸(服务器控制礼包是否为玩家隐藏)

    /// <summary>
    /// 是否展示 人物壁纸
    /// 是否展示 宠物壁纸
    /// 是否展示 武器壁纸
    /// 是否展示 坐骑壁纸
    /// 是否展示 全人物壁纸
    /// If true : 展示壁纸
    /// </summary>
    private bool Is_RoleGiftCanShow = true;
    /// <summary>
    /// Cached by CheckGiftsIsShow. These start true and are only ever set false there, so a gift
    /// hidden by one Initialize stays hidden for the life of this object.
    /// </summary>
    private bool Is_PetGiftCanShow = true;
    private bool Is_WeaponGiftCanShow = true;
    private bool Is_RiderGiftCanShow = true;
    private bool Is_MechaBearCanShow = true;
    private bool Is_LimitGiftCanShow = true;
    private bool Is_FlyGiftCanShow = true;

    /// <summary>
    /// 初始化 礼包壁纸展示情况
    /// </summary>
    private void CheckGiftsIsShow()
    {
        if (!IsCanShow(ServerSpecialControlType.礼包, (int)ItemIDCustom.RolePackage))
        {
            Is_RoleGiftCanShow = false;
        }
        if (!IsCanShow(ServerSpecialControlType.礼包, (int)ItemIDCustom.PetPackage))
        {
            Is_PetGiftCanShow = false;
        }
        if (!IsCanShow(ServerSpecialControlType.礼包, (int)ItemIDCustom.WeaponPackage))
        {
            Is_WeaponGiftCanShow = false;
        }
        if (!IsCanShow(ServerSpecialControlType.礼包, (int)ItemIDCustom.RiderPackage))
        {
            Is_RiderGiftCanShow = false;
        }
        // This check reads the role list with id -100, matching case -100 in CheckGiftsCanShow.
        if (!IsCanShow(ServerSpecialControlType.角色, -100))
        {
            Is_MechaBearCanShow = false;
        }
        if (!IsCanShow(ServerSpecialControlType.礼包, (int)ItemIDCustom.TimeLimitedPackage))
        {
            Is_LimitGiftCanShow = false;
        }
        if (!IsCanShow(ServerSpecialControlType.礼包, (int)ItemIDCustom.FlyEquipmentPackage))
        {
            Is_FlyGiftCanShow = false;
        }
    }
    /// <summary>
    /// 检查 礼包是否展示壁纸(服务器控制礼包是否为玩家隐藏)
    /// </summary>
    public bool CheckGiftsCanShow(int _giftId)
    {
        // Maps a gift id to its cached flag. Any id not listed returns false, so an unknown gift
        // counts as hidden.
        switch (_giftId)
        {
            case 122:
                return Is_RoleGiftCanShow;
            case 123:
                return Is_PetGiftCanShow;
            case 131:
                return Is_WeaponGiftCanShow;
            case 130:
                return Is_RiderGiftCanShow;
            case -100:
                return Is_MechaBearCanShow;
            case 132:
                return Is_LimitGiftCanShow;
            case 134:
                return Is_FlyGiftCanShow;
        }
        return false;
    }
    #endregion

    #region 检查物品获得不显示的数量

    private int m_RoleDontShowCount = 0;
    private int m_PetDontShowCount = 0;
    private int m_WeaponDontShowCount = 0;
    private int m_RiderDontShowCount = 0;


    /// <summary>
    /// Counts list entries as parsed, so an id sent twice is counted twice.
    /// </summary>
    private void CheckItemDontShowCount()
    {
        m_RoleDontShowCount = m_RoleList.Count;
        m_PetDontShowCount = m_PetList.Count;
        m_WeaponDontShowCount = m_WeaponList.Count;
        m_RiderDontShowCount = m_RiderList.Count;
    }

    //返回需要不显示的 人物/宠物/武器/坐骑的 数量
    public int GetDontShowCount( ServerSpecialControlType _type )
    {
        switch (_type)
        {
            case ServerSpecialControlType.角色:
                return m_RoleDontShowCount;
            case ServerSpecialControlType.宠物:
                return m_PetDontShowCount;
            case ServerSpecialControlType.武器:
                return m_WeaponDontShowCount;
            case ServerSpecialControlType.坐骑:
                return m_RiderDontShowCount;
            default:
                return 0;
        }
    } 

    /// <summary>
    /// Turns each listed id into the display index its manager reports, in list order. Other types
    /// give an empty list.
    /// </summary>
    public List<int> GetDontShowIndex(ServerSpecialControlType _type)
    {
        List<int> _list = new List<int>();
        switch (_type)
        {
            case ServerSpecialControlType.角色:
                if (m_RoleList != null && m_RoleList.Count > 0)
                {
                    int _countRole = m_RoleList.Count;
                    for (int i = 0; i < _countRole; i++)
                    {
                        _list.Add(RoleManager.instance.getRoleAttr(m_RoleList[i]).showIndex);
                    }
                }
                return _list;
            case ServerSpecialControlType.宠物:
                if (m_PetList != null && m_PetList.Count > 0)
                {
                    int _countPet = m_PetList.Count;
                    for (int i = 0; i < _countPet; i++)
                    {
                        _list.Add(PetManager.instance.GetPetIndex(m_PetList[i]));
                    }
                }
                return _list;
            case ServerSpecialControlType.武器:
                if (m_WeaponList != null && m_WeaponList.Count > 0)
                {
                    int _countWeapon = m_WeaponList.Count;
                    for (int i = 0; i < _countWeapon; i++)
                    {
                        _list.Add(WeaponManager.instance.getWeaponIndex(m_WeaponList[i]));
                    }
                }
                return _list;
            case ServerSpecialControlType.坐骑:
                if (m_RiderList != null && m_RiderList.Count > 0)
                {
                    int _countRider = m_RiderList.Count;
                    for (int i = 0; i < _countRider; i++)
                    {
                        _list.Add(RiderManager.instance.getRiderIndex(m_RiderList[i]));
                    }
                }
                return _list;
            default:
                return _list;
        }
    }


    #endregion 
}
/// <summary>
/// Numbered from 0, these values are the type numbers used in the server string: 0 is 剧情, 1 is 角色,
/// and so on up to 8.
/// </summary>
public enum ServerSpecialControlType
{
    剧情 = 0,
    角色,
    宠物,
    武器,
    礼包,
    声音,
    其他,
    坐骑,
    传送门动画
}
