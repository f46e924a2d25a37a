/*
 * Loads a target scene, with an optional loading scene shown first, and exposes the progress of
 * the asynchronous load. Each call moves the current name into the previous name. When a loading
 * scene is given, the target's async load only starts when the camera fade invokes the callback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DortanorSceneLoader : DortanorInstanceEasy<DortanorSceneLoader>
{
    string scenePreName = "";
    string sceneCurrName = "";
    string loadingSceneName = "";

    public string lastScene
    {
        get { return sceneCurrName; }
    }

    public string preScene
    {
        get { return scenePreName; }
    }

    public void LoadScene(string lastSceneNameVal)
    {
        LoadScene("", lastSceneNameVal);
    }

    float m_progress = 0;
    AsyncOperation oper;

    public void LoadScene(string loadingSceneNameVal , string lastSceneNameVal)
    {
        m_progress = 0;
        //卸载场景
        loadingSceneName = loadingSceneNameVal;
        scenePreName = sceneCurrName;
        sceneCurrName = lastSceneNameVal;

        // An empty loading scene name skips the loading scene and the fade and starts the async
        // load at once.
        if (loadingSceneName.Length > 0)
        {
            Application.LoadLevel(loadingSceneName);
            
            DortanorInstanceMono<DortanorCameraFade>.Instance.FadeInOut(StartloadSceneAsync);
        }
        else
        {
            StartloadSceneAsync();
        }
       
    }

    private void StartloadSceneAsync(DortanorCameraFadeType fadeType = DortanorCameraFadeType.In)
    {
        oper = Application.LoadLevelAsync(sceneCurrName);
    }


    public float progress
    {
        get
        {
            if (oper != null)
            {
                // Max stops the reported value from moving backward. Once the operation is done
                // the value is pinned to 1 and oper is cleared, so later reads return 1 until the
                // next LoadScene resets it to 0.
                m_progress = Mathf.Max(m_progress, oper.progress);
                if (oper.isDone)
                {
                    m_progress = 1;
                    oper = null;
                }
            }

            return m_progress;
        }
    }

}
