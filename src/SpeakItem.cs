/*
 * Holds one speech entry: header icon, message text, timing, display IDs, speaker name and a break
 * flag.
 */
using System;

public class SpeakItem {
    public int ID = 0;

    /// <summary>
    /// 头像
    /// </summary>
    public string headIcon = "xx";
    /// <summary>
    /// 内容
    /// </summary>
    public string messeage = "";

    public float time = 0;

    public int showItemID = 0;
    public int appearWay = 0;


    public void init()
    {
    }

    public string strBreak = "N";

    /// <summary>
    /// Only the exact, case-sensitive string "Y" counts as a break.
    /// </summary>
    public bool isBreak() { return strBreak.Equals("Y"); }

    public string name = "";
}
