/*
 * Unlocks two characters through watched ads and keeps each one's progress under the PlayerUtils
 * keys gongfuBearTime and birthdayBearTime. A value below advertisingNum counts ads watched,
 * advertisingNum means ready to claim, and advertisingNum + 1 means claimed. Show opens the panel
 * and Init picks the displayed character. The next button swaps characters with a two-stage card
 * flip run by Update and RotatePicture. The free button plays an ad and saves progress, then
 * freeofchargeTextControl sets the button text, grants the reward on claim and refreshes the
 * progress markers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LightBearUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Show dereferences it right after ShowPanel, so this object must have awoken by
    /// then.
    /// </summary>
    public static LightBearUI instance;
    public Button
        returnButton,           //返回按钮公用
        nextButton,             //切换角色按钮
        freeofchargeButton;     //免费按钮

    public Text
        freeofchargeText,       //免费按钮上的文字
        roleName,               //角色名字文字
        residueDegree;          //剩余程度文字
    /// <summary>
    /// advertisingNum is the number of ads needed per character, so with 9 the stored progress runs
    /// 0 to 9 and 10 marks a claimed character. oneAdvertisNum is the step added in the marsBear
    /// branch of the free button.
    /// </summary>
    public static int
        advertisingNum = 9,     //广告总次数
        oneAdvertisNum = 1;     //每次播放广告后累计值

    /// <summary>
    /// Index 0 is the warBear picture and index 1 the tirger picture. Each one's first child must
    /// hold at least advertisingNum marker children, because the refresh loops call GetChild on
    /// each index.
    /// </summary>
    public GameObject[]
        LightBearObj;           //免费角色的两个对象

    public Camera
        roleShowCamera;         //相机

    private RoleNameEnum
        roleNameNum;            //角色名字枚举

    public string
        name = "LightBearInterface1";

    /// <summary>
    /// isPicture1Rotate drives the first half of the flip, where the outgoing picture turns to 90
    /// degrees. isPicture2Rotate drives the second half, where the incoming picture turns from -90
    /// back to 0.
    /// </summary>
    public bool
        isPicture1Rotate = false,   //图片1开始旋转
        isPicture2Rotate = false;   //图片2开始旋转
    public GameObject LightBearShowObj;

    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel(UIPanelNames.LightBearUI, 0);
        instance.Init();
    }

    void Init()
    {
        LightInterfaceChangeControl();
    }

    //光熊界面的改变控制
    void LightInterfaceChangeControl()
    {
		// The next button is offered only while neither character has been claimed. Once one is
		// claimed, the switch in OnNextButtonClick could not move to it anyway.
		if (PlayerUtils.GetInt( PlayerUtilsKeyControl.gongfuBearTime,0)!= advertisingNum+1 && PlayerUtils.GetInt( PlayerUtilsKeyControl.birthdayBearTime,0) != advertisingNum + 1)     //判断广告是否播满十次
        {
            nextButton.gameObject.SetActive(true);
        }
        else
        {
            nextButton.gameObject.SetActive(false);
        }

		// The war bear is shown unless it is claimed, and tirger is shown only when the war bear
		// is claimed and tirger is not. If both are claimed, neither branch runs and roleNameNum
		// keeps its previous value.
		if (PlayerUtils.GetInt( PlayerUtilsKeyControl.gongfuBearTime,0) != advertisingNum + 1)
        {
            LightBearObj[0].SetActive(true);
            LightBearObj[1].SetActive(false);
            roleNameNum = RoleNameEnum.warBear;
			// Remaining ads are advertisingNum minus stored progress, e.g. 9 - 3 gives "6".
			// freeofchargeTextControl later compares this text against "0".
			residueDegree.text = (advertisingNum - PlayerUtils.GetInt(PlayerUtilsKeyControl.gongfuBearTime,0)).ToString();
            freeofchargeTextControl();
            roleName.text = RoleInformationControl.roleName1;
        }
		else if ( PlayerUtils.GetInt( PlayerUtilsKeyControl.birthdayBearTime,0) != advertisingNum + 1)
        {
             LightBearObj[1].SetActive(true);
             LightBearObj[0].SetActive(false);
            roleNameNum = RoleNameEnum.tirger;
			residueDegree.text = (advertisingNum - PlayerUtils.GetInt( PlayerUtilsKeyControl.birthdayBearTime,0)).ToString();
            freeofchargeTextControl();
            roleName.text = RoleInformationControl.roleName2;
        }

		// A character whose progress equals advertisingNum is ready to claim, so the button reads
		// okWord and its model is built, with playerID 5 for warBear and 2 for tirger.
		if ( PlayerUtils.GetInt( PlayerUtilsKeyControl.gongfuBearTime,0)==advertisingNum &&roleNameNum== RoleNameEnum.warBear )
        {
            freeofchargeText.text = RoleInformationControl.okWord;
            Destroy(LightBearShowObj);
            LightBearObj[1].SetActive(false);
            LightBearObj[0].SetActive(true);
            CreatePlayer(5);
        }
		else if ( PlayerUtils.GetInt( PlayerUtilsKeyControl.birthdayBearTime,0)==advertisingNum && roleNameNum == RoleNameEnum.tirger)
        {
            freeofchargeText.text = RoleInformationControl.okWord;
            Destroy(LightBearShowObj);
            LightBearObj[0].SetActive(false);
            LightBearObj[1].SetActive(true);
            CreatePlayer(2);
        }  
        else
        {
            freeofchargeText.text = RoleInformationControl.freeofchargeWord;
        }
    }

    //创建角色
    void CreatePlayer(int playerID)
    {
        // The model is loaded by offsetting the LightBear id by playerID. The result is kept in
        // LightBearShowObj so a later Destroy removes it.
        ModelInfoItem m_Item = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.LightBear).loadModle((int)ItemIDCustom.LightBear + playerID, false);
        LightBearShowObj = m_Item.modelObj;
        // The animation argument is built from playerID, e.g. 5 gives "105_0_0_6".
        // DontRequireReceiver keeps the call silent if nothing on the model handles it.
        LightBearShowObj.SendMessage("playSelectRoleAni", (playerID + 100) + "_0_0_" + (playerID + 1), SendMessageOptions.DontRequireReceiver);
        LightBearShowObj.transform.localEulerAngles = new Vector3(0, 180, 0);
    }

    //切换按钮
    public void OnNextButtonClick()
    {
		// Text and model are set for the character being switched to, the opposite of roleNameNum.
		// If that character is ready to claim, its model is rebuilt; otherwise the current model
		// is only destroyed.
		if (PlayerUtils.GetInt( PlayerUtilsKeyControl.gongfuBearTime,0)==advertisingNum && roleNameNum==RoleNameEnum.tirger)
        {
            freeofchargeText.text = RoleInformationControl.okWord;
            Destroy(LightBearShowObj);
            CreatePlayer(5);
        }
		else if ( PlayerUtils.GetInt( PlayerUtilsKeyControl.birthdayBearTime,0)==advertisingNum&&roleNameNum==RoleNameEnum.warBear )
        {
            freeofchargeText.text = RoleInformationControl.okWord;
            Destroy(LightBearShowObj);
            CreatePlayer(2);
        }
        else
        {
            Destroy(LightBearShowObj);
            freeofchargeText.text = RoleInformationControl.freeofchargeWord;
        }

        // The switch happens only if the target character is not claimed. Stopping the opposite
        // coroutine by name keeps a single flip setup pending.
        switch (roleNameNum)
        {
			case RoleNameEnum.warBear:
				if ( PlayerUtils.GetInt( PlayerUtilsKeyControl.birthdayBearTime,0)!=advertisingNum+1)
				{
					roleNameNum = RoleNameEnum.tirger;
					StopCoroutine("WaiteTimeDestroy1");
					StartCoroutine("WaiteTimeDestroy");
					residueDegree.text = (advertisingNum - PlayerUtils.GetInt( PlayerUtilsKeyControl.birthdayBearTime,0)).ToString();
					roleName.text = RoleInformationControl.roleName2;
				}
					
                break;
            case RoleNameEnum.tirger:
				if ( PlayerUtils.GetInt( PlayerUtilsKeyControl.gongfuBearTime,0) != advertisingNum + 1)
				{
					roleNameNum = RoleNameEnum.warBear;
					StopCoroutine("WaiteTimeDestroy");
					StartCoroutine("WaiteTimeDestroy1");
					residueDegree.text = (advertisingNum - PlayerUtils.GetInt( PlayerUtilsKeyControl.gongfuBearTime,0)).ToString();
					roleName.text = RoleInformationControl.roleName1;
				}
					
                break;
        }
    }

    //等待时间删除方法
    IEnumerator WaiteTimeDestroy()
    {
        // Waiting zero seconds still defers the rest to a later frame. It then resets the tirger
        // picture and sets isPicture1Rotate, which makes Update start the flip.
        yield return new WaitForSeconds(0);
        LightBearObj[1].transform.localRotation= Quaternion.Euler(new Vector3(0, 0, 0));
        LightBearObj[1].SetActive(true);
        isPicture1Rotate = true;
    }

    IEnumerator WaiteTimeDestroy1()
    {
        // Mirror of WaiteTimeDestroy for the warBear picture. It also sets isPicture1Rotate, since
        // the first flip stage is shared and Update picks the direction from roleNameNum.
        yield return new WaitForSeconds(0);
        LightBearObj[0].transform.localRotation= Quaternion.Euler(new Vector3(0, 0, 0));
        LightBearObj[0].SetActive(true);
        isPicture1Rotate = true;
    }

    /// <summary>
    /// The picture of the other character is the outgoing one: with warBear current,
    /// LightBearObj[1] turns away and LightBearObj[0] turns in.
    /// </summary>
    void Update()
    {
        if (roleNameNum == RoleNameEnum.warBear)
        {
            RotatePicture(LightBearObj[1], LightBearObj[0]);
        }
        else
        {
            RotatePicture(LightBearObj[0], LightBearObj[1]);
        }
    }

    /// <summary>
    /// Runs one frame of the flip. obj turns toward 90 degrees until edge-on, then it is hidden,
    /// and obj1 is shown at -90 and turned back to 0.
    /// </summary>
    void RotatePicture(GameObject obj, GameObject obj1)
    {
        if (isPicture1Rotate)
        {
            obj.SetActive(true);
            obj1.SetActive(false);
            // Lerping by Time.deltaTime * 10 closes only part of the gap each frame, so each stage
            // ends through Unity's approximate quaternion equality.
            if (obj.transform.localRotation != Quaternion.Euler(new Vector3(0, 90, 0)))                
                obj.transform.localRotation = Quaternion.Lerp(obj.transform.localRotation, Quaternion.Euler(new Vector3(0, 90, 0)), Time.deltaTime * 10);
            else
            {
                isPicture1Rotate = false;
                obj.SetActive(false);
                obj1.SetActive(true);
                isPicture2Rotate = true;
                obj1.transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));     
            }
        }
        else if (isPicture2Rotate)
        {
            if (obj1.transform.localRotation != Quaternion.Euler(new Vector3(0, 0, 0)))
                obj1.transform.localRotation = Quaternion.Lerp(obj1.transform.localRotation, Quaternion.Euler(new Vector3(0, 0, 0)), Time.deltaTime * 10);
            else
                isPicture2Rotate = false;
        }
    }

    //免费按钮
    public void OnFreeOfChargeButtonClick()
    {
        // Each case counts an ad only while progress is below advertisingNum. Pressing at exactly
        // advertisingNum, the okWord state, moves progress to advertisingNum + 1, which
        // freeofchargeTextControl then treats as a claim.
        switch (roleNameNum)
        {
            case RoleNameEnum.warBear:                  //战夫播放广告
				if ( PlayerUtils.GetInt( PlayerUtilsKeyControl.gongfuBearTime,0) < advertisingNum)
                {
                    GMGSDKAssist.AndroidPlayVideoHyj(-15, (int)ItemID.LightBear_100, 1);
					// The saved progress is read back from the LightBear_100 item count rather
					// than incremented here, and the remaining text uses that same count.
					PlayerUtils.Save(PlayerUtilsKeyControl.gongfuBearTime, ItemManager.instance.GetItem(ItemID.LightBear_100).Count);
					residueDegree.text = (advertisingNum - ItemManager.instance.GetItem(ItemID.LightBear_100).Count).ToString();
					Debug.LogError(ItemManager.instance.GetItem(ItemID.LightBear_100).Count);
                }
				else if (PlayerUtils.GetInt(PlayerUtilsKeyControl.gongfuBearTime,0) == advertisingNum)
                {
                    PlayerUtils.Save(PlayerUtilsKeyControl.gongfuBearTime, advertisingNum + 1);
                }
                break;
            case RoleNameEnum.tirger:                   //扣克播放广告
				if (PlayerUtils.GetInt(PlayerUtilsKeyControl.birthdayBearTime,0) < advertisingNum)
                {
					GMGSDKAssist.AndroidPlayVideoHyj(-15, (int)ItemID.LightBear_101, 1);
					PlayerUtils.Save(PlayerUtilsKeyControl.birthdayBearTime, ItemManager.instance.GetItem(ItemID.LightBear_101).Count);
					residueDegree.text = (advertisingNum - ItemManager.instance.GetItem(ItemID.LightBear_101).Count).ToString();				
					Debug.LogError(ItemManager.instance.GetItem(ItemID.LightBear_101).Count);
                }
				else if ( PlayerUtils.GetInt( PlayerUtilsKeyControl.birthdayBearTime,0)== advertisingNum)
                {
                    PlayerUtils.Save(PlayerUtilsKeyControl.birthdayBearTime, advertisingNum + 1);
                }
                break;
            case RoleNameEnum.marsBear:                 //西奎播放广告
				if (PlayerUtils.GetInt(PlayerUtilsKeyControl.marsBearTime,0) < advertisingNum)
                {
					// Unlike the two cases above, marsBear progress is advanced directly by
					// oneAdvertisNum, with no video call.
					PlayerUtils.Save(PlayerUtilsKeyControl.marsBearTime, PlayerUtils.GetInt(PlayerUtilsKeyControl.marsBearTime,0) + oneAdvertisNum);
                    residueDegree.text = (advertisingNum - PlayerUtils.GetInt(PlayerUtilsKeyControl.marsBearTime,0)).ToString();
                }
				else if (PlayerUtils.GetInt(PlayerUtilsKeyControl.marsBearTime,0) == advertisingNum)
                {
                    PlayerUtils.Save(PlayerUtilsKeyControl.marsBearTime, advertisingNum + 1);
                }
                break;
        }
        freeofchargeTextControl();
    }

    //返回按钮
    public void OnReturnButtonClick()
    {
        // Both pictures are turned face-on so a flip cut short by leaving does not carry over to
        // the next opening.
        for (int i = 0; i < 2; i++)
        {
			LightBearObj [i].transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
        }
        RoleUI.instance.ShowPhySys();
        Destroy(LightBearShowObj);
        UIManager.instance.HidePanel(UIPanelNames.LightBearUI, false);
				// Once both characters are claimed, RoleUI's LightBearOne object is hidden.
				if ( PlayerUtils.GetInt( PlayerUtilsKeyControl.birthdayBearTime,0) == advertisingNum + 1&&PlayerUtils.GetInt(PlayerUtilsKeyControl.gongfuBearTime,0)==advertisingNum+1)
				{
					RoleUI.instance.LightBearOne.gameObject.SetActive (false);
				}
    }

    void freeofchargeTextControl()
    {
			// A claim needs both the okWord text and progress of advertisingNum + 1 for the
			// current character, so it fires only on the press after progress reaches
			// advertisingNum.
			if(freeofchargeText.text==RoleInformationControl.okWord &&
				(PlayerUtils.GetInt( PlayerUtilsKeyControl.birthdayBearTime,0) == advertisingNum + 1 && roleNameNum == RoleNameEnum.tirger
				||PlayerUtils.GetInt( PlayerUtilsKeyControl.gongfuBearTime,0) == advertisingNum + 1 && roleNameNum == RoleNameEnum.warBear))
        {
            if (roleNameNum == RoleNameEnum.warBear)
            {
                // A war bear claim grants 120 diamonds and Role6, and a tirger claim grants 100
                // diamonds and Role3. The panel is then hidden and the Init logic rerun so the
                // next unclaimed character is set up.
                ItemManager.instance.AddItem(ItemID.Diamond, 120);
                GameHelper.dealPay(RoleManager.instance.getRoleAttrsByItemID((int)ItemIDCustom.Role6), DealReason.Pvp);
            }
            else if (roleNameNum == RoleNameEnum.tirger)
            {
                ItemManager.instance.AddItem(ItemID.Diamond, 100);
                GameHelper.dealPay(RoleManager.instance.getRoleAttrsByItemID((int)ItemIDCustom.Role3), DealReason.Pvp);
            }
            OnReturnButtonClick();
            LightInterfaceChangeControl();
            Destroy(LightBearShowObj);
        }
		else if (residueDegree.text == "0")
        {
            freeofchargeText.text = RoleInformationControl.okWord;
			if ( PlayerUtils.GetInt( PlayerUtilsKeyControl.birthdayBearTime,0) == advertisingNum && roleNameNum==RoleNameEnum.tirger)
                CreatePlayer(2);
			else  if ( PlayerUtils.GetInt( PlayerUtilsKeyControl.gongfuBearTime,0) == advertisingNum&& roleNameNum==RoleNameEnum.warBear)
                CreatePlayer(5);
        }
        else
        {
            freeofchargeText.text = RoleInformationControl.freeofchargeWord;
        }

		// Marker i is shown when i is below the item count. For example, a count of 4 lights
		// markers 0 to 3 and hides 4 to 8 when advertisingNum is 9.
		for (int i = 0; i < advertisingNum; ++i)
		{
			if (i < ItemManager.instance.GetItem(ItemID.LightBear_101).Count)
				LightBearObj [1].transform.GetChild (0).GetChild (i).gameObject.SetActive (true);
			else
				LightBearObj [1].transform.GetChild (0).GetChild (i).gameObject.SetActive (false);	
		}

		for (int i = 0; i < advertisingNum; ++i)
		{
			if (i < ItemManager.instance.GetItem(ItemID.LightBear_100).Count)
				LightBearObj [0].transform.GetChild (0).GetChild (i).gameObject.SetActive (true);
			else
				LightBearObj [0].transform.GetChild (0).GetChild (i).gameObject.SetActive (false);	
		}
    }
		
	/// <summary>
	/// Refreshes the remaining text and both marker rows from the item counts alone, without
	/// touching stored progress, the button text or the model.
	/// </summary>
	public void AdvertisingControl()
	{
		if (roleNameNum == RoleNameEnum.warBear)
		{
			residueDegree.text = (advertisingNum - ItemManager.instance.GetItem(ItemID.LightBear_100).Count).ToString();		
		}
		else if (roleNameNum == RoleNameEnum.tirger)
		{	
			residueDegree.text = (advertisingNum - ItemManager.instance.GetItem(ItemID.LightBear_101).Count).ToString();	
		}

		for (int i = 0; i < advertisingNum; ++i)
		{
			if (i < ItemManager.instance.GetItem(ItemID.LightBear_101).Count)
				LightBearObj [1].transform.GetChild (0).GetChild (i).gameObject.SetActive (true);
			else
				LightBearObj [1].transform.GetChild (0).GetChild (i).gameObject.SetActive (false);	
		}

		for (int i = 0; i < advertisingNum; ++i)
		{
			if (i < ItemManager.instance.GetItem(ItemID.LightBear_100).Count)
				LightBearObj [0].transform.GetChild (0).GetChild (i).gameObject.SetActive (true);
			else
				LightBearObj [0].transform.GetChild (0).GetChild (i).gameObject.SetActive (false);	
		}
	}
}
