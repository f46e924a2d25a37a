/*
 * Holds the wheel's prize rows, keyed by ID, in a dictionary reached through a static instance set
 * in Start.
 */
using System.Collections.Generic;
using UnityEngine;

//转盘物品结构
[System.Serializable]
public class RotateTableItemhyj
{
    public int ID;
    public int ItemID;
    public string Name;
    public int Count;
    public string Remarks;
    public float Weight;

    public void Init()
    {

    }
}

//转盘物品数据集
public class RotateTableDate : MonoBehaviour
{
    public static RotateTableDate instance;
    public Dictionary<int, RotateTableItemhyj> hyj_dictBackPack = new Dictionary<int, RotateTableItemhyj>();

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Clears the dictionary and refills it from the "RotateTableItem" config. Each row read into
    /// the list is keyed by its ID, so a repeated ID makes Dictionary.Add throw.
    /// </summary>
    public void LoadConfig()
    {
        hyj_dictBackPack.Clear();
        List<RotateTableItemhyj> rotateTableItems = new List<RotateTableItemhyj>();
        FileUtil.loadConfig<List<RotateTableItemhyj>>("RotateTableItem", ref rotateTableItems, OnCfgUpdateResult);
        Debug.LogError(rotateTableItems.Count);
        foreach (RotateTableItemhyj rti in rotateTableItems)
        {
            rti.Init();
            Debug.LogError(rti.ID);
            hyj_dictBackPack.Add(rti.ID, rti);
        }
    }

    void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName.Equals("RotateTableItem"))
        {

        }
    }
}
