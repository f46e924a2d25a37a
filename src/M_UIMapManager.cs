/*
 * Keeps the ordered list of maps across scene loads and remembers which one is shown. ShowPre and
 * ShowNext step through the list and wrap at both ends. ShowMap() picks the map whose fromLevel
 * range holds the player's unlocked level count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIMapManager : MonoBehaviour {

	public static UIMapManager instance;

    /// <summary>
    /// 关卡地图场景设置
    /// </summary>
	public List<MapInfo> maps;

    

    int curMapIndex;

	public bool isMaxLevel(MapInfo mi)
	{
		// Reference comparison with the last list entry.
		return mi == maps [maps.Count - 1];
	}

    void Awake()
	{
		DontDestroyOnLoad (gameObject);
		instance = this;
	}

	public void ShowPre()
	{
        if (curMapIndex == 0)
        {
            curMapIndex = 0;
            ShowMap(maps.Count - 1);
        }
        else
            ShowMap(curMapIndex - 1);
	}

	public void ShowNext()
	{
        if (curMapIndex >= maps.Count - 1)
        {
            curMapIndex = maps.Count - 1;
            ShowMap(0);
        }
            
		else
            ShowMap(curMapIndex + 1);
	}

	public void ShowMap(int mapIndex)
	{
        
		// Asking for the current index skips Hide and just re-runs Show, which refreshes the
		// panel.
		if (mapIndex != curMapIndex)
			LevelMapUI.Hide ();
		LevelMapUI.Show (maps [mapIndex]);

		curMapIndex = mapIndex;
	}

    /// <summary>
    /// Map i covers counts from its fromLevel up to the next map's fromLevel. Example: fromLevel 0,
    /// 20, 40 with count 25 picks index 1, and count 50 reaches the last iteration and picks 2.
    /// </summary>
    public void ShowMap()
    {
        int levelCount = ItemManager.instance.GetItem(ConstDefineManager.levelIDItem).Count;
        int maxIndex = maps.Count;
        int mapIndex = 0;
        for (int i = 0; i < maxIndex; i++)
        {
            if (i == maxIndex - 1)
            {
                mapIndex = i;
            }
            else
            {
                if (levelCount >= maps[i].fromLevel && levelCount < maps[i+1].fromLevel)
                {
                    mapIndex = i;
                    break;
                }
            }
        }
        ShowMap(mapIndex);
    }

 
}
[System.Serializable]
public class MapInfo
{
	public string Name;

	public int fromLevel;

    

}
