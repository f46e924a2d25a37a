/*
 * Tracks whether the lottery or save-partner unlock animation is running, derives button
 * visibility from the count of item A_L1150, and keeps one-way flags through PlayerUtils under
 * string keys. Awake publishes the shared instance. Other code locks the level button and hides
 * the tip dialog while either animation flag is set. Setting a Finish property to true clears the
 * matching flag and stores its key.
 */
using UnityEngine;

public class LevelStepManager : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, so the most recently woken component wins.
	/// </summary>
	public static LevelStepManager instance = null;

	public GameObject fingerPre;

	public bool isDoLotteryAniNow = false;

	public bool isDoSavepatnerAniNow = false;
	public bool isShowFingerInPetUI = false;

	public void Awake()
	{
		instance = this;
	}

	public void RefreshData()
	{ 
		// Only the in-memory flags are reset; stored finish keys are untouched.
		isDoLotteryAniNow = false;
		isDoSavepatnerAniNow = false;
	}

	public bool LockLevelBtn()
	{
		if(isDoSavepatnerAniNow||isDoLotteryAniNow)
			return true;
		else
			return false;
	}

	public bool HideTipDialog()
	{
		return LockLevelBtn();
	}
	
	/// <summary>
	/// Setting parent keeps world scale, so localScale is reset to 1 after placing the clone at
	/// pParent's local position inside pParent's own parent.
	/// </summary>
	public GameObject CreateFinger(Transform pParent)
	{
		GameObject obj = GameObject.Instantiate(fingerPre);
		obj.transform.parent = pParent.parent;
		obj.transform.localPosition = pParent.localPosition;
		obj.transform.localScale = new Vector3(1,1,1);
		return obj;
	}
	
	public bool IsLotteryBtnShow
	{
		get{
			int num = ItemManager.instance.GetItem(ItemID.A_L1150).Count;
			// At a count of 4 this shows the lottery button but not the save-partner one; both
			// show from 5.
			if(num >= 4)
				return true;
			else
				return false;
		}
	}
	
	public bool IsSavePartnerBtnShow
	{
		get{
			int num = ItemManager.instance.GetItem(ItemID.A_L1150).Count;
			if(num >= 5)
				return true;
			else
				return false;
		}
	}

	public bool IsShowShopBtn
	{
		get{
				return false;
		}
	}

	public bool IsShowLotteryBtn
	{
		get{
				return false;
		}
	}

	public int ShowAniIndex
	{
		get{
				return -1;
		}
	}

	
	public bool IsDoUnlockLotteryAni
	{
		get{
			return false;
		}
	}
	
	public bool IsFinishUnlockLotteryBtnAni
	{
		set{
			// Assigning false does nothing, so a stored finish flag cannot be cleared here.
			if(value)
			{
				isDoLotteryAniNow = false;
				PlayerUtils.Save("IsFinishUnlockLotteryBtnAni",1);
			}
		}
		get{
			return PlayerUtils.GetInt("IsFinishUnlockLotteryBtnAni",0)==1;
		}
	}
	

	
	
	
	public bool isDoUnlickSavePartnerAni
	{
		get{
			int num = ItemManager.instance.GetItem(ItemID.A_L1150).Count;
			// Requires exactly 5, so at 6 the animation is not requested even if never finished.
			if(num == 5 && !IsFinishUnlockSavePartnerBtnAni )
				return true;
			else
				return false;
		}
	}
	
	public bool IsFinishUnlockSavePartnerBtnAni
	{
		set{
			if(value)
			{
				isDoSavepatnerAniNow = false;
				PlayerUtils.Save("IsFinishUnlockSavePartnerBtnAni",1);
			}
		}
		get{
			return PlayerUtils.GetInt("IsFinishUnlockSavePartnerBtnAni",0)==1;
		}
	}
	
	
	
	
	public bool IsShowPetModel
	{
		get{
			return false;
		}
	}
	
	public bool IsGetHorsePet
	{
		get{
			if(ItemManager.instance.GetItem(ItemID.PET_61036).Count == 0)
				return false;
			else
				return true;
		}
	}

	public bool IsGiveHorsePetEggFree
	{
		set{
			if(value)
				PlayerUtils.Save("IsGiveHorsePetEggFree",1);
		}
		get{
			return PlayerUtils.GetInt("IsGiveHorsePetEggFree",0) == 1;
		}
	}

	public bool IsShowPetModelUI
	{
		get{
			// The getter ignores the stored key and returns true.
			return true;
		}
		set{
			if(value)
				PlayerUtils.Save("IsShowPetModelUI",1);
		}
	}
	public bool GiveFreePetById(int id)
	{
		PetConfig pConfig = PetManager.instance.getPetAttributeByItemID(id).m_Config;
		int initLevel = pConfig.m_InitLevel;
		// Grants the pet at its init level only when none is owned; the result then reports
		// whether pConfig.Iitem.Count is exactly 1.
		if(ItemManager.instance.GetItem(id).Count == 0)
			pConfig.dealSuccess(DealReason.Common,initLevel);
		if(pConfig.Iitem.Count == 1){
			return true;
		}else{
			return false;
		}
	}

	public void Test()
	{
		System.Diagnostics.Debug.WriteLine("ssss");
	}
}
