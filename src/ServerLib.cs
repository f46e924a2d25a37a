/*
 * Defines numeric SDK identifiers, with None as zero, and a listener interface whose two methods
 * each take a charge id and answer through a callback.
 */
using System;

#region SDK

public enum SDKType
{
    None = 0,
    Qihoo = 1,       // 360
    Baidu = 2,       // 百度
    QQ = 3,          // 应宝
    PPS = 4,         // PPS
    AnZhi = 5,       // 安智
    Momo = 6,        // 陌陌
    LeTV = 7,        // 乐视
    Lenvov = 8,      // Lenvov 联想
}

public interface OnStartPayListener
{
    bool OnStart(int chargeId, Action<bool, bool> callback);
    bool OnShowGift(int chargeId, string title, string message, Action<bool> callback);
}

#endregion
