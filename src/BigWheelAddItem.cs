/*
 * Holds one bonus-reward entry. Init splits item on '_' into itemId and count, so both parts must
 * be numeric.
 */
using UnityEngine;

public class BigWheelAddItem {

    public int index;
    public string item;
    public string des;
    public int itemId;
    public int count;
    public void Init()
    {
        string[] tempData = item.Split('_');
        itemId = int.Parse(tempData[0]);
        count = int.Parse(tempData[1]);
    }
}
