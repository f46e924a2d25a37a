///<summary>
/// 限时礼包倒计时
/// 应该保存两个状态 cd_inview 界面可见不可见  cd_beingopened cd被启动状态
/// 打开限时礼包的时候会记录系统日期时间  
/// 关闭页面的时候会记录关闭页面时间
///</summary>
using UnityEngine;
using UnityEngine.UI;
using System;

public class LimitTimeGiftTimeControl : MonoBehaviour
{
    /// <summary>
    /// Stored as text via PlayerUtils and parsed back with DateTime.Parse, both culture-dependent;
    /// a missing key falls back to the fixed default string.
    /// </summary>
    public static DateTime LastOpenPageTime
    {
        get
        {
            string tempTime = PlayerUtils.GetString("LIMITGIFT_OPENTIME", "11/21/2016 5:21:28 PM");
            return DateTime.Parse(tempTime);
        }
        set
        {
            string tempTime = value.ToString();
            PlayerUtils.Save("LIMITGIFT_OPENTIME",tempTime);
        }
    }

    public Text textCountTime;
    //倒计时状态管理
    public string CDTime = "";
    public bool Is_CDing = true;
    private TimeSpan m_CountTime;
    void Update()
    {
        UpdateCDCountDown();
    }
    public string m_CountTimeTAG="";//借用string 用于确定哪个界面倒计时结束 隐藏

    void UpdateCDCountDown()
    {
        if(Is_CDing)
        {
            // Remaining time is open time plus the CD duration minus now; e.g. opened at 10:00:00
            // with CDTime "0_30_0" and now 10:05:30 leaves 24:30.
            m_CountTime = LastOpenPageTime.Add(GetCDTime()) - System.DateTime.Now;
            // Only the minute, second and hundredth parts are shown, so hours are dropped: 1:02:03
            // remaining displays as 02:03.00".
            textCountTime.text = m_CountTime.Minutes.ToString("D2") + ":" + m_CountTime.Seconds.ToString("D2") + "."
            + (m_CountTime.Milliseconds / 10).ToString("D2") + "\"";
            if (m_CountTime.TotalSeconds <= 0)
            {
                // Clearing Is_CDing makes the expiry run once; the countdown stays stopped until
                // something sets Is_CDing again.
                Is_CDing = false;
                Hide();
            }
        }
    }
 
    TimeSpan GetCDTime()
    {
        if(string.IsNullOrEmpty(CDTime))
        {
            Debug.LogError("wrong");
        }
        // CDTime is read as hours_minutes_seconds, e.g. "0_30_0" for thirty minutes.
        string[] timeStr = CDTime.Split('_');
        TimeSpan tempts = new TimeSpan(int.Parse(timeStr[0]), int.Parse(timeStr[1]),int.Parse(timeStr[2]));
        return tempts;
    }

    void Hide()
    {
        this.textCountTime.gameObject.SetActive(false);
    }
}
