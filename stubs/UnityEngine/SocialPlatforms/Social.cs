// Stand-in for UnityEngine.Social (engine stand-in): holds the active social platform that a plug-in sets.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
    }
}
