using UnityEngine;

namespace BoonieBearPot
{
    /// <summary>
    /// 关卡当前的玩法：普通跑酷、打怪（射击模式）
    /// </summary>
    public enum LevelType
    {
        Normal = 0,
        Enemy = 1,
    }
}
