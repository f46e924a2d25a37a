namespace Data
{
    /// <summary>
    /// 障碍附加物体的状态
    /// </summary>
    public enum ObstacleMoreState
    {
        初始化
    }
}
