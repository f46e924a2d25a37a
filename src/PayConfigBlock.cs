/*
 * Holds a list of pay IDs and answers, by linear scan, whether a given ID is in it; isInList does
 * not read the isBlockPayID flag.
 */
using UnityEngine;

public class PayConfigBlock : MonoBehaviour
{
    public int[] BlockPayIDList;
    public bool isBlockPayID = false;
    public static PayConfigBlock instance;
    public void Awake()
    {
        instance = this;
    }

    public bool isInList(int payID)
    {
        int length = BlockPayIDList.Length;
        for (int i = 0; i < length; i++)
        {
            if (payID == BlockPayIDList[i])
            {
                return true;
            }
        }

        return false;
    }
}
