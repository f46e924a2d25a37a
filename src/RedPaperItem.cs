/*
 * Red paper reward row: the reward item, amount, distance goal and pay id.
 */
using UnityEngine;

public class RedPaperItem 
{

    public int ID = 1;
    public int rewardID = 1;
    public int rewardNumber = 1;
    public int goal = 1;
    public int payID = 0;

    public void init()
    {

    }
   

}
