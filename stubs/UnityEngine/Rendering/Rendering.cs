// Stand-in for the UnityEngine.Rendering namespace (engine stand-in): UIManager imports it and uses nothing of it.
namespace UnityEngine.Rendering
{
    internal static class NamespaceMarker { }
}
