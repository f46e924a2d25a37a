/*
 * Config record holding a red paper distance interval and its price.
 */
using UnityEngine;

public class RedPaperDistance
{
    public int ID;
    public int minInterval;
    public int maxInterval;
    public int price;

    public void init()
    {

    }
}
