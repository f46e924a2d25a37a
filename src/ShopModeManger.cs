/*
 * Tracks the shop missions currently on offer as a comma-separated id list in player storage,
 * defaulting to 1,2,3; resetShopMission puts a random id not already in the list into one slot and
 * writes the list back.
 */
using UnityEngine;
using ValbeVo.FF;

public class ShopModeManger : MonoBehaviour
{

    private static ShopModeManger _instance;
    public static ShopModeManger instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ShopModeManger();
            }
            return _instance;
        }
    }

	private string curShopMissions
	{
		get
		{
			return PlayerUtils.GetString("shopMissionIds", "1,2,3");
		}
		set
		{
			PlayerUtils.Save("shopMissionIds", value);
		}
	}
	
	public int[] getCurShopMissions()
	{
		return curShopMissions.StringToInts(',');
	}
	
	public int getShopMission(int index)
	{
		return getCurShopMissions()[index];
	}
	
	public int resetShopMission (int Index)
	{
		int[] sms = getCurShopMissions ();
		int Id;
		do 
		{
			// Integer Range excludes its upper bound, so ids run from 0 to ShopMissionCount minus
			// 1.
			Id = Random.Range(0,ShopMissionManager.ShopMissionCount);
		}while (isInArray(Id, sms));
		sms [Index] = Id;
		
		curShopMissions = sms.intsToString (',');
		
		return Id;		
	}
	
	private bool isInArray(int n1, int[] nn) {
		for (int i = 0; i < nn.Length; i++) {
			if (n1 == nn[i])
				return true;
		}		
		return false;		
	}

}
