// Stand-in for PoolManager (namespace PathologicalGames). The game only imports the namespace
// (src/CameraFollow.cs) and calls none of its members, so the namespace is all that stands here.
namespace PathologicalGames
{
    internal static class NamespaceMarker { }
}
