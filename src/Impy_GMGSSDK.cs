/*
 * Implements the SDK's callback interface with placeholder answers: the notification callbacks
 * only write their argument to the error log, and the query callbacks return fixed values.
 */
using System.Collections.Generic;
using Impy;
using UnityEngine;

public class Impy_GMGSSDK : SDKCallback
{
    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        Debug.LogError("OnGotServerData:" + data);
    }

    public void UseUIMode(int modeId)
    {
        Debug.LogError("UseUIMode:" + modeId);
    }

    public void OnMailCountChanged(int count)
    {
        Debug.LogError("onMailCountChanged:" + count);
    }

    public int GetGameLevel(bool isMax)
    {
        // Returns 1 whether isMax is true or false.
        return 1;
    }

    public int GetMaxScore()
    {
        return 0;
    }

    public string GetUserData()
    {
        // A fixed comma-separated string is returned; no saved player data is read.
        return "100_1_5,101_1_3,102_1_1,103_0_0,104_0_0";
    }


    public void JumpPage(string data)
    {
        Debug.LogError("JumpPage(有需求的时候才需要实现该接口):" + data);
    }

    public void ShowTips(string tip)
    {
        Debug.LogError("ShowTips:" + tip);
    }
}
