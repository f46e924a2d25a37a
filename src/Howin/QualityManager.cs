using UnityEngine;

namespace Howin
{
    /// <summary>
    /// 画质：isLow 为低画质（少放特效），保存在 PlayerPrefs，默认高画质
    /// </summary>
    public static class QualityManager
    {
        private const string KEY = "quality_is_low";

        public static bool isLow = PlayerPrefs.GetInt(KEY, 0) == 1;
    }
}
