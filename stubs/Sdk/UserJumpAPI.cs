// Stand-in for the UserAgent SDK's privacy/service page API: the web pages need the network.

namespace UserAgent
{
    public static class UserJumpAPI
    {
        public static void jumpUserprivacyPage()
        {
        }

        public static void jumpUserServerPage()
        {
        }
    }
}
