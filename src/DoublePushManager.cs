/*
 * Parses push-gift boxes from a DataController string. On each position check, it rolls which
 * boxes qualify and shows the first one as a DoublePushGiftUI. Show counts per position are kept
 * in PlayerUtils under DoubelPushBox_ keys; each show raises them and RefreshPushCount resets
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoubelPushBox
{
    public int type;
    public PushUIDesPos pos = PushUIDesPos.None;
    /// <summary>
    /// rate is a percent chance, compared with a 0 to 99 roll. showCount caps how often boxes show
    /// at a position.
    /// </summary>
    public int rate;
    public int showCount;
}

public class DoublePushManager : MonoBehaviour {

    public static DoublePushManager instance;

    public List<DoubelPushBox> items = new List<DoubelPushBox>();

    public List<DoubelPushBox> showItems = new List<DoubelPushBox>();

    public void Awake()
    {
        instance = this;
    }


    public void InitData()
    {
        items.Clear();
        // An empty string leaves items empty, so no box can qualify.
        if (DataController.instance.GetDoublePushDate() == string.Empty)
        {
            return;
        }
        
        string[] boxs = DataController.instance.GetDoublePushDate().Split(',');
        //boxstring =   type_pos_rate_showCount,type_pos_rate_showCount
        Debug.Log("param-GetDoublePushDate--------------:"+ DataController.instance.GetDoublePushDate());
        for (int i = 0; i < boxs.Length;i++)
        {
            // Each entry needs four numeric parts.
            string[] datapar = boxs[i].Split('_');

            DoubelPushBox box = new DoubelPushBox();
            box.type = int.Parse(datapar[0]);
            box.pos = (PushUIDesPos)(int.Parse(datapar[1]));
            box.rate = int.Parse(datapar[2]);
            box.showCount = int.Parse(datapar[3]);
            
            items.Add(box);
        }
    }

    public void IsShowPushUIByPos(int pos)
    {
        //每次检测初始化数据
        InitData();

        showItems.Clear();

        DoubelPushBox tempData = null;
        for (int i = 0; i < items.Count; i++)
        {
            tempData = items[i];
            if ((int)items[i].pos == pos)
            {
                // This is a break, not a continue: once the cap is reached or a roll fails, later
                // boxes at this position are skipped too.
                if (GetPushCountByPos(pos) >= tempData.showCount)
                {
                    break;
                }

                // With rate 30, rolls 0 to 29 pass.
                float rateTemp = UnityEngine.Random.Range(0, 100);
                if (rateTemp >= tempData.rate)
                {
                    break;
                }

                showItems.Add(tempData);
                
            }
        }
        //显示
        if (DataController.instance.IsChargedPlayer() || AldeniaManager.instance.aldeniaSDK.isOperators())
            return;
        // Charged players, and sessions where aldeniaSDK.isOperators() is true, return before this
        // line, so nothing is shown or counted for them even though showItems was filled.
        StartCoroutine(ShowPushUIs());
    }



    private IEnumerator ShowPushUIs()
    {
        if (showItems.Count > 0)
        {
            // Waits one frame. Only the first qualifying box is shown and counted.
            yield return 1;
            PayPosCustom payPos = SmallChargeManager.instance.GetUIPos(showItems[0].pos);
            DoublePushGiftUI.Show(showItems[0].type, payPos);
            AddPushCountByPos((int)showItems[0].pos);

        }
    }

    /// <summary>
    /// 添加新物体后设置次数
    /// </summary>
    /// <param name="pos"></param>
    public void AddPushCountByPos(int pos)
    {
        // Raises the stored show count for this position by one, starting from 0 when nothing is
        // saved.
        int tempData = PlayerUtils.GetInt("DoubelPushBox_"+pos,0);
        PlayerUtils.Save("DoubelPushBox_" + pos, tempData + 1);
    }


    /// <param name="pos"></param>
    /// <returns>获得对应位置的显示次数</returns>
    public int GetPushCountByPos(int pos)
    {
        return PlayerUtils.GetInt("DoubelPushBox_" + pos, 0);
    }

    /// <summary>
    /// 每日初始化显示次数
    /// </summary>
    public void RefreshPushCount()
    {
        // Resets positions 1 to 10, which covers every PushUIDesPos value except None.
        for (int i = 1; i <= (int)PushUIDesPos.FlyEquipmentUI;i++)
        {
            PlayerUtils.Save("DoubelPushBox_" + i, 0);
        }
    }



    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
