// Stand-in for UnityEngine.SceneManagement: the game's files import the namespace and call none of its members, so the
// namespace is all that stands here (scenes load through Application.LoadLevel).
namespace UnityEngine.SceneManagement
{
    internal static class NamespaceMarker { }
}
