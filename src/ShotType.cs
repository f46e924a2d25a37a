/// <summary>
/// 捕鱼炮弹的种类；高四位是 ShotClass（0x21 属于飞镖）
/// </summary>
public enum ShotType
{
    空 = 0,
    导弹 = 0x10,
    飞镖 = 0x20,
    激光 = 0x30,
}
