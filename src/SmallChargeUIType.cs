/// <summary>
/// Which panel a small-charge push opens (the PushUIId of its config).
/// </summary>
public enum SmallChargeUIType
{
    强化材料 = 1,
    角色礼包 = 2,
    宠物礼包 = 3,
    飞行器礼包 = 4,
    武器礼包 = 5,
    机甲熊熊 = 6,
    天空战机 = 7,
    七天登录礼包 = 8,
    视频礼包 = 9,
}
