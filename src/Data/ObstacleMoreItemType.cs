namespace Data
{
    /// <summary>
    /// 障碍附加物体的类型
    /// </summary>
    public enum ObstacleMoreItemType
    {
        显示
    }
}
