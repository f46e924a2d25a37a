// Stand-in for UnityEngine.SocialPlatforms (engine stand-in): Pridavex.CoreSocial.API's built files import the
// namespace and use none of its types, so the namespace is all that stands here.
namespace UnityEngine.SocialPlatforms
{
    internal static class NamespaceMarker { }
}
