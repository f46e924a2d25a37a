/*
 * A lazily created singleton that loads companion configs from CompanionAttr keyed by item id, and
 * reloads them when that config updates. It manages three companion slots saved in player data
 * under companion_itemID_0 to companion_itemID_2, where -1 marks an empty slot. Saving compacts
 * the slots, and total fighting power is summed over the filled ones.
 */
using System.Collections.Generic;
using System;

public class CompanionManager
{


    private Dictionary<int, CompanionConfig> m_dicCompanion = new Dictionary<int, CompanionConfig>();

    const string c_stringFileName = "CompanionAttr";

    static private CompanionManager s_instance;
    static public CompanionManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new CompanionManager();
                s_instance.init();
            }
            return s_instance;
        }
    }
    private void init()
    {
        LoadConfig();
    }

    void LoadConfig()
    {
        m_dicCompanion.Clear();
        List<CompanionConfig> listItem = new List<CompanionConfig>();
        FileUtil.loadConfig(c_stringFileName, ref listItem, OnCfgUpdateResult);
        foreach (var item in listItem)
        {
            item.init();
            m_dicCompanion.Add(item.itemID, item);
        }
    }

    public void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName.Equals(c_stringFileName))
        {
            LoadConfig();
        }
    }

	//这里是得到该类一共几个东西
	public int getCount()
	{
		return m_dicCompanion.Count;
	}
	public CompanionConfig getCompanionByItemID(int itemID)
	{
		// Uses the indexer, so an item id missing from the table throws instead of returning null.
		return m_dicCompanion[itemID];
	}
	public CompanionConfig getCompanionByIndex(int index)
	{
		foreach (var item in m_dicCompanion) {
			if(item.Value.index == index){
				return item.Value;
			}
		}
		return null;
	}
	//这里对玩家的属性进行读取处理
	public List<int> getCurrentItemIDs()
	{
		string key = "companion_itemID_";
		List<int> list = new List<int> ();
		for (int i = 0; i < 3; i++) {
			list.Add(PlayerUtils.GetInt(key + i,-1));
		} 
		return list;
	}
	//把这个存入到自己的属性中
	public  void setCurrentItemIDs(List<int> list)
	{
		// Compacts before saving; the list must hold at least three entries because slots 0 to 2
		// are written.
		initList(list);
        string key = "companion_itemID_";
        for (int i = 0; i < 3; i++)
        {
            PlayerUtils.Save(key + i, list[i]);
        }
	}

	void initList(List<int> list)
	{
		// Moves filled entries ahead of -1 entries by swapping each empty slot with the next
		// filled one, and stops once only empties remain. Example: [-1, 5, -1] becomes [5, -1,
		// -1].
		int tag = -1;
		var b = false;
		for (int i = 0; i < list.Count; i++) {
			if(list[i] == tag){
				int j = i+1;
				for(;j < list.Count;j++){
					if(list[j] != tag){
						break;
					}
				}
				if(j < list.Count){
					int temp = list[i];
					list[i] = list[j];
					list[j] = temp;
				}else{
					b = true;
				}
			}
			if(b)
				break;
		}

	}

	//这个用来判断当前物体是否存在自己的属性中
	public bool isCurrentItemID(int itemID)
	{
		string key = "companion_itemID_";
		for (int i = 0; i < 3; i++) {
			if(itemID == PlayerUtils.GetInt(key + i,-1))
				return true;
		} 
		return false;
	}

    //获取支持者的战力
    //获取当前战力属性的各种值
	public int getCurrentFighting()
	{
		int result = 0;
		foreach (var itemID in getCurrentItemIDs()) {
			// Empty slots are skipped; each filled slot must name a configured companion.
			if(itemID != -1){
				result += instance.getCompanionByItemID(itemID).getFightingCurrent();
			}
		}
		return result;
	}

}
