// Stand-in for the UnityEngine.Rendering namespace (engine stand-in): UIManager imports it; only this enum is in it.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
