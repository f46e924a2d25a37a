// Stand-in for UnityEngine.RenderSettings (engine stand-in): the scene's fog settings are kept; nothing is drawn.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogStartDistance { get; set; }
    }
}
