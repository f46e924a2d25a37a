// Stand-in for UnityEngine.SceneManagement (engine stand-in): scenes are the start's scene list, loaded by the frame loop.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        public string name { get { return handle == -1 ? "DontDestroyOnLoad" : Engine.SceneName(Engine.LoadedScene); } }
        public int buildIndex { get { return handle == -1 ? -1 : Engine.LoadedScene; } }
        public bool isLoaded { get { return true; } }
        public bool IsValid() { return true; }
        public GameObject[] GetRootGameObjects()
        {
            bool kept = handle == -1;
            return Engine.Roots().Where(g => g.keepOnLoad == kept).ToArray();
        }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded(int index) { sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single); }
        public static Scene GetActiveScene() { return new Scene(Engine.CurrentSceneHandle); }
        public static int sceneCountInBuildSettings { get { return Enumerable.Range(0, 1000).TakeWhile(i => Engine.SceneName(i) != "").Count(); } }
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Application.LoadLevel(sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Application.LoadLevelAsync(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Application.LoadLevelAsync(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Application.LoadLevelAsync(sceneName); }
    }
}
