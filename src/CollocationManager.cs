/*
 * A lazily created singleton that loads collocation bundles from the CollocationAttrs config and
 * indexes them by combined itemID. When FileUtil reports that config as updated through
 * OnCfgUpdateResult, the table is cleared and rebuilt.
 */
using System.Collections.Generic;

public class CollocationManager
{
    const string c_fileNameCollocation = "CollocationAttrs";
    static private CollocationManager s_instance;
    static public CollocationManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new CollocationManager();
                s_instance.init();
            }
            return s_instance;
        }
    }
	private Dictionary<int, CollocationConfig> m_dicColloction = new Dictionary<int, CollocationConfig>();

    private void init()
    {
        LoadConfig();
    }

    void LoadConfig()
    {
        m_dicColloction.Clear();
        List<CollocationConfig> listItem = new List<CollocationConfig>();
        FileUtil.loadConfig(c_fileNameCollocation, ref listItem, OnCfgUpdateResult);
        foreach (var item in listItem)
        {
            item.init();
            // Dictionary.Add throws on a repeated itemID, so each row needs a distinct combined
            // item.
            m_dicColloction.Add(item.itemID, item);
        }
    }

    void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName.Equals(c_fileNameCollocation))
        {
            LoadConfig();
        }
    }

	public CollocationConfig getCollocationByBuyItemID(int buyItemID)
	{
		// Scans linearly and returns the first bundle found whose A, B or C equals the id, or null
		// when none does.
		foreach (var item in m_dicColloction) {
			if(item.Value.itemIDA == buyItemID || item.Value.itemIDB == buyItemID || item.Value.itemIDC == buyItemID){
				return item.Value;
			}
		}
        return null;
	}

	public CollocationConfig getCollocationByItemID(int itemID)
	{
		if(m_dicColloction.ContainsKey(itemID)){
			return m_dicColloction[itemID];
		}else
			return null;
	}
}
