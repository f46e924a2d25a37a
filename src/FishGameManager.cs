/*
 * Keeps a list of spline-driven fish and sends chosen ones away by calling StartAward on them,
 * selected either by creation type or by distance ahead of a position.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishGameManager : MonoBehaviour
{
		public static FishGameManager instance;

		private List<FishSplineControl> fishList = new List<FishSplineControl> ();


		void Awake ()
		{
				instance = this;		
		}

		public void AddFish (FishSplineControl fish)
		{
				fishList.Add (fish);
		}

		public void RemoveFish (FishSplineControl fish)
		{
				// Removes only the first matching entry and logs an error if none matches.
				for (int i = 0; i < fishList.Count; i++) {
						if (fishList [i] == fish) {
								fishList.RemoveAt (i);
								return;
						}
				}
				HowinLog.Error ("没有找到需要删除的鱼！");
		}

		//奖励场景关闭
		public void AllFishLeave (FishCreatType creatType)
		{
				for (int i = 0; i < fishList.Count; i++) {
						if (fishList [i] != null) {
								if (fishList [i].creatType == creatType) {
										fishList [i].StartAward ();
								}
						} 
				}
		}

		public void AllFishLeave (Vector3 pos, float dis)
		{
				for (int i = 0; i < fishList.Count; i++) {
						if (fishList [i] != null) {
								// A negative dis selects every fish; otherwise, with pos.z 10 and
								// dis 140, fish with z below 150 leave.
								if (dis < 0 || fishList [i].transform.position.z < pos.z + dis) {
										fishList [i].StartAward ();
								}
						} 
				}
		} 


}
