/*
 * Holds one wheel prize row. Init splits items on commas into itemList for GetNewShowItemList.
 */
using UnityEngine;

public class BigWheelData {

    public int type;
    public int count;
    public float rate;
    public string items;
    public string[] itemList;
    public void Init()
    {
        itemList = items.Split(',');
    }
}
