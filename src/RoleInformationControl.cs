/*
 * Holds fixed Chinese display strings in public static fields, so UI code reads the same text for
 * rewards, purchase results, shortages and the two role names.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RoleInformationControl{

    #region 文字

    public static string achieveDiamond = "恭喜获得30钻石";
    public static string freeofchargeWord = "免费领取";
    public static string okWord = "确定";
    public static string roleName1 = "战神熊大";
    public static string roleName2 = "铁掌大师";
    public static string stampWord = "抽奖券不足";
    public static string stampSuccessWord = "抽奖券兑换成功";
    public static string diamondWord = "钻石不足";
    public static string payWord = "购买成功";
    public static string achieveWord = "恭喜获得：";

    #endregion
}
