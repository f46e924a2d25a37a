/// <summary>
/// 当前炮弹配置：种类、一次发几颗、速度、发射间隔
/// </summary>
public class ShotConfigVO
{
    public ShotType type = ShotType.空;
    public ShotClass shotClass = ShotClass.空;
    public int count = 1;
    public float speed = 10f;
    public float sendTime = 0.5f;
}
