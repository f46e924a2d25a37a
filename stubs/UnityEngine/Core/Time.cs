// Stand-in for UnityEngine.Time (engine stand-in): the clock of the stand-in's frame loop, in fixed steps.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float unscaledDeltaTime { get { return Engine.FrameStep; } }
        public static float time { get { return Engine.time; } }
        public static float unscaledTime { get { return Engine.unscaledTime; } }
        public static float realtimeSinceStartup { get { return Engine.unscaledTime; } }
    }
}
