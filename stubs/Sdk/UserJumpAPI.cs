// Stand-in for the UserAgent SDK's privacy/service page API: the web pages need the network; the requests are kept.
using System.Collections.Generic;

namespace UserAgent
{
    public static class UserJumpAPI
    {
        public static readonly List<string> pagesAsked = new List<string>();

        public static void jumpUserprivacyPage()
        {
            pagesAsked.Add("privacy");
        }

        public static void jumpUserServerPage()
        {
            pagesAsked.Add("server");
        }
    }
}
