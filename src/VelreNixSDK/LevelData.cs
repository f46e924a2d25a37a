
namespace VelreNixSDK
{
    /// <summary>
    /// 关卡数据的常量
    /// </summary>
    public static class LevelData
    {
        /// <summary>
        /// 特殊的关卡id
        /// </summary>
        public enum WorkingLevelId
        {
            /// <summary>
            /// 新手引导关（第一关）
            /// </summary>
            Novice = 1,
        }
    }
}
