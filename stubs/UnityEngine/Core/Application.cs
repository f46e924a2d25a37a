// Stand-in for UnityEngine.Application (engine stand-in): an Android player with no network; levels load from the start's scene list.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";
        public static string dataPath { get { return persistentDataPath; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static void Quit() { Engine.QuitRequested = true; }

        public static string loadedLevelName { get { return Engine.SceneName(Engine.LoadedScene); } }
        public static void LoadLevel(int index) { Engine.LoadScene(index); }
        public static void LoadLevel(string name) { Engine.LoadScene(Engine.SceneIndex(name)); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadSceneAsync(index); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadSceneAsync(Engine.SceneIndex(name)); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsEditor = 7,
        IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20, BlackBerryPlayer = 22
    }
}
