using UnityEngine;

/// <summary>
/// Each value matches the id the server uses for that video-ad trigger point, so values must not be
/// renumbered or reused.
/// </summary>
public enum IosVideoType
{
    视频礼包 = -1,              // server is -1.
    选人界面按钮 = -2,          // server is -2
    战斗准备界面 = -3,          // server is -3
    商店界面 = -4,              // server is -4
    选关界面乌龟按钮 = -5,      // server is -5
    复活界面 = -6,              // server is -6
    购买钻石金币确认框 = -7,    // server is -7
    宠物界面试用按钮 = -8,      // server is -8
    坐骑界面试用按钮 = -9,      // server is -9
    飞行器界面试用按钮 = -10,   // server is -10
    无计费点版本商店界面金币按钮 = -11,   // server is -11
    无计费点版本商店界面钻石按钮 = -12,   // server is -12
    无计费点版本购买钻石金币确认框 = -13, // server is -13
    免费获得30钻石按钮 = -14,           // server is -14
    人物碎片收集界面 = -15,           // server is -15
    大转盘界面 = -16,           // server is -16
    试玩一次 = -17,

}
