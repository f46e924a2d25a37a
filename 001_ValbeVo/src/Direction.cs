namespace VelreNixSDK
{
    /// <summary>
    /// 滑动方向，值与 SwipeDir 的 Up/Down/Left/Right 相同
    /// </summary>
    public enum Direction
    {
        UP,
        DOWN,
        LEFT,
        RIGHT
    }
}
