namespace VelreNixSDK
{
    /// <summary>
    /// 滑动方向，值 1 到 4，即 BRAREDORInterface.HandleSwipe 转发的值
    /// </summary>
    public enum Direction
    {
        UP = 1,
        DOWN,
        LEFT,
        RIGHT
    }
}
